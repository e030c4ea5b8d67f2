/*
 * Holds optional HTML template text for a named panel, optionally tied to a form type number.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class FormHtmlTemplate
{
    public int Id { get; set; }

    public int? Formtype { get; set; }

    public string? PanelName { get; set; }

    public string? Template { get; set; }
}
