using Microsoft.AspNetCore.Components;
using PelleNia.Tissue.TissueServer.TissueWebApp.Helper;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Matching
{
    /// <summary>
    /// The print items of the allocations tab. The graft form is the allocated graft's record HTML
    /// (the template the page previews it with) made into a PDF by HtmlToPdfHelper; the release
    /// and manufacturer protocols are described nowhere in the code (README "Left out").
    /// </summary>
    public partial class MathingMainPage2
    {
        private async Task PrintTransplantatForm()
        {
            if (selectedTransplantAlloc == null)
                return;
            showAppeasement = true;
            StateHasChanged();
            await Task.Yield();
            try
            {
                h2p = new HtmlToPdfHelper(HttpContextAccessor);
                using var pdf = h2p.ConvertRecordToPdf(98, selectedTransplantAlloc.RecordNumber);
                if (pdf != null)
                    await HtmlToPdfHelper.DownloadAsync(JS, selectedTransplantAlloc.RecordLabel + "_Transplantatbogen.pdf", pdf);
            }
            finally
            {
                showAppeasement = false;
                StateHasChanged();
            }
        }
    }
}
