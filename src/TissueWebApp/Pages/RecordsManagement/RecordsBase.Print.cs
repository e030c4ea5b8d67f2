using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Helper;
using Syncfusion.Blazor.SplitButtons;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    /// <summary>
    /// The print items of the opened record, each shown with the "Pdf wird erzeugt" dialog and
    /// downloaded by the browser: the record PDF ("Gesamtakte") is the record's HTML as the opened
    /// record shows it (template type 2) through HtmlToPdfHelper, the virology order comes from
    /// PdfHelper2. In the PDF drop-down, Id 99 is the record PDF; the others are PdfGeneration
    /// rows, made from their linked HTML template or by the PdfHelper2 method they name. The
    /// release protocol, the field/value comparison and the label are described nowhere (README).
    /// </summary>
    public partial class RecordsBase
    {
        /// <summary>The template type of the opened record's summary (GetRecordPreview(2)).</summary>
        private const int RecordPdfTemplateType = 2;

        [Inject] protected IJSRuntime PrintJS { get; set; }

        protected async Task PrintItem(string itemId)
        {
            if (itemId == "PrintRecord")
                await MakePdf("Akte", () => Task.FromResult(new HtmlToPdfHelper(HttpContextAccessor).ConvertRecordToPdf(RecordPdfTemplateType, SelectedRecord.RecordNumber)));
            else if (itemId == "VirologyPDF")
                await MakePdf("Virologie", () => new PdfHelper2(HttpContextAccessor, SelectedRecord).printVirologyOrderPDF());
        }

        protected async Task PdfItemSelected(MenuEventArgs args)
        {
            var config = pdfGenConfigs.FirstOrDefault(c => c.PdfDocumentType.ToString() == args.Item.Id);
            if (args.Item.Id == "99")
                await PrintItem("PrintRecord");
            else if (config?.RecordHtmlTemplateId != null)
            {
                int? templateType = new EntityManagement<RecordHtmlTemplate>(HttpContextAccessor).RetrieveAll().FirstOrDefault(t => t.Id == config.RecordHtmlTemplateId)?.TemplateType;
                if (templateType != null)
                    await MakePdf(config.DocumentName, () => Task.FromResult(new HtmlToPdfHelper(HttpContextAccessor).ConvertRecordToPdf(templateType.Value, SelectedRecord.RecordNumber)));
            }
            else if (config != null && typeof(PdfHelper2).GetMethod(config.MethodeName) is { } method && method.ReturnType == typeof(Task<MemoryStream>))
                await MakePdf(config.DocumentName, () => (Task<MemoryStream>)method.Invoke(new PdfHelper2(HttpContextAccessor, SelectedRecord), null));
        }

        /// <summary>Shows the dialog, makes the PDF and hands it to the browser; no PDF (no data) gives no download.</summary>
        private async Task MakePdf(string documentName, Func<Task<MemoryStream>> make)
        {
            if (SelectedRecord == null)
                return;
            showAppeasement = true;
            StateHasChanged();
            await Task.Yield();
            try
            {
                using var pdf = await make();
                if (pdf != null)
                    await HtmlToPdfHelper.DownloadAsync(PrintJS, SelectedRecord.RecordLabel + "_" + documentName + ".pdf", pdf);
            }
            finally
            {
                showAppeasement = false;
                StateHasChanged();
            }
        }
    }
}
