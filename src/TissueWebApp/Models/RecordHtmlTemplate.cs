/*
 * Holds optional HTML template text for a record type given by an optional id and name, with an
 * optional template type number.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class RecordHtmlTemplate
{
    public int Id { get; set; }

    public int? RecordTypeId { get; set; }

    public string? RecordType { get; set; }

    public int? TemplateType { get; set; }

    public string? Template { get; set; }
}
