/*
 * Renders the root route as a page holding only an inline style block and the browser tab title,
 * with no visible body content.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Services;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using System.Security.Claims;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages
{
    [Route("/")]
    public class Index : IndexBase
    {
        [Inject]
        private NavigationManager? Navigation { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The selector .body matches elements with the CSS class "body", not the body element
            // itself, so the Arial font applies only where that class is set.
            builder.AddMarkupContent(0, "<style>\r\n    .body{\r\n    font-family: Arial, sans-serif !important;\r\n    }\r\n</style>\r\n");
            builder.OpenComponent<PageTitle>(1);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(3, "Zalreto Spectrum")));
            builder.CloseComponent();
        }
    }
}
