using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using Syncfusion.Pdf;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Helper
{
    /// <summary>
    /// Turns a record's HTML into a PDF for the print items of the allocation page and the records
    /// page: the record's HTML template (RecordHtmlTemplates) filled by DataPreviewRenderer and
    /// converted by the HTML-to-PDF converter; the browser downloads the result.
    /// </summary>
    public class HtmlToPdfHelper
    {
        private readonly IHttpContextAccessor _accessor;

        public HtmlToPdfHelper(IHttpContextAccessor accessor)
        {
            _accessor = accessor;
        }

        public MemoryStream ConvertHtmlToPdf(string html)
        {
            MemoryStream stream = new MemoryStream();
            HtmlTextConverter.Convert(html).Save(stream);
            stream.Position = 0;
            return stream;
        }

        /// <summary>The record's template of the type as a PDF; null when its record type has none.</summary>
        public MemoryStream ConvertRecordToPdf(int templateType, long recordNumber)
        {
            string html = new DataPreviewRenderer(_accessor).GetRenderedOutput(templateType, recordNumber);
            return string.IsNullOrEmpty(html) ? null : ConvertHtmlToPdf(html);
        }

        /// <summary>Hands the PDF to the browser as a download (wwwroot/js/pdf.js).</summary>
        public static async Task DownloadAsync(IJSRuntime js, string fileName, MemoryStream pdf)
        {
            using var streamRef = new DotNetStreamReference(pdf);
            await js.InvokeVoidAsync("pdfDownload", fileName, streamRef);
        }
    }
}
