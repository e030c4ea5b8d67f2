namespace PelleNia.Tissue.TissueServer.TissueWebApp.Helper
{
    /// <summary>
    /// Turns a record's HTML into a PDF for the print items of the allocation page; its members come
    /// with the print items.
    /// </summary>
    public class HtmlToPdfHelper
    {
    }
}
