// Stand-in for Syncfusion Blazor (not available here): SfCard as a plain HTML <div> with header and
// content <div>s.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Cards
{
    /// <summary>A card: a &lt;div&gt; holding its content; captured attributes (style, ...) go onto it.</summary>
    public class SfCard : ComponentBase
    {
        [Parameter] public string CssClass { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddMultipleAttributes(1, Util.Attrs(AdditionalAttributes, "class"));
            // The div gets the class sf-card here instead of Syncfusion's e-card, so theme styles
            // written for e-card do not apply.
            b.AddAttribute(2, "class", Util.Css(AdditionalAttributes, "sf-card", CssClass));
            b.AddContent(3, ChildContent);
            b.CloseElement();
        }
    }

    public class CardContent : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public bool EnableSeparator { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", EnableSeparator ? "sf-card-content sf-card-separator" : "sf-card-content");
            b.AddContent(2, ChildContent);
            b.CloseElement();
        }
    }

    public class CardHeader : ComponentBase
    {
        [Parameter] public string Title { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "sf-card-header");
            b.AddContent(2, Title);
            b.CloseElement();
        }
    }
}
