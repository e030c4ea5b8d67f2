/*
 * Renders a single fixed heading. The class carries no route attribute, so it appears only where
 * another component places it.
 */
#nullable disable
using Microsoft.AspNetCore.Components;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    public class RecordsPageEm2 : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The heading is inserted once as constant raw HTML.
            __builder.AddMarkupContent(0, "<h3>RecordsPageEm2</h3>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private NavigationManager Navigation { get; set; }
    }
}
#pragma warning restore 1591
