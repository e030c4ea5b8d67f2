// Stand-in for Syncfusion Blazor (not available here): SfSpinner as a plain HTML <div role="status">.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Spinner
{
    /// <summary>A busy indicator shown while Visible.</summary>
    public class SfSpinner : ComponentBase
    {
        [Parameter] public bool Visible { get; set; }
        [Parameter] public EventCallback<bool> VisibleChanged { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (!Visible) return;
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "sf-spinner");
            b.AddAttribute(2, "role", "status");
            b.AddAttribute(3, "aria-busy", "true");
            b.AddContent(4, "…");
            b.CloseElement();
        }
    }
}
