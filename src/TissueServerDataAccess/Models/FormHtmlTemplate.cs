/*
 * Holds an HTML template string per form type and panel name; every column but Id may be null.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class FormHtmlTemplate
{
    public int Id { get; set; }

    public int? Formtype { get; set; }

    public string? PanelName { get; set; }

    public string? Template { get; set; }
}
