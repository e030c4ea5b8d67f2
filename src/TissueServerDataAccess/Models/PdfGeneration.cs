/*
 * Configures a PDF document type per record type: a name, an assembly and method given as strings,
 * the required form content, an optional RecordHtmlTemplate id and a toolbar flag.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class PdfGeneration
{
    public int PdfDocumentType { get; set; }

    public string DocumentName { get; set; } = null!;

    public int RecordType { get; set; }

    public string AssemblyName { get; set; } = null!;

    public string MethodeName { get; set; } = null!;

    public string RequiredFormContent { get; set; } = null!;

    public int? RecordHtmlTemplateId { get; set; }

    public bool ToolbarItem { get; set; }
}
