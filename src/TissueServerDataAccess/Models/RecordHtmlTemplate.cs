/*
 * Holds an optional template string per record type, given both as an optional int id and an
 * optional string, with an optional template type.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class RecordHtmlTemplate
{
    public int Id { get; set; }

    public int? RecordTypeId { get; set; }

    public string? RecordType { get; set; }

    public int? TemplateType { get; set; }

    public string? Template { get; set; }
}
