// Stand-in for Syncfusion Blazor (not available here): SfButton as a plain HTML <button> and
// SfCheckBox as a plain HTML checkbox <input>.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.Buttons
{
    /// <summary>Raised by SfCheckBox.ValueChange.</summary>
    public class ChangeEventArgs<T>
    {
    }

    /// <summary>A button. OnClick and a captured "onclick" both fire; other captured attributes
    /// (id, style, ...) go onto the button.</summary>
    public class SfButton : ComponentBase
    {
        [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public EventCallback<bool> DisabledChanged { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        private async Task Clicked(MouseEventArgs e)
        {
            await Util.Raise(OnClick, e);
            await Util.InvokeCaptured(AdditionalAttributes, "onclick", e);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "button");
            b.AddAttribute(1, "type", "button");
            b.AddMultipleAttributes(2, Util.Attrs(AdditionalAttributes, "onclick", "class"));
            // The button gets the class sf-button here instead of Syncfusion's e-btn, so theme
            // styles written for e-btn do not apply.
            b.AddAttribute(3, "class", Util.Css(AdditionalAttributes, "sf-button", CssClass));
            b.AddAttribute(4, "disabled", Disabled);
            b.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Clicked));
            b.AddContent(6, ChildContent);
            b.CloseElement();
        }
    }

    /// <summary>A checkbox with a label. A change flips Checked, then raises CheckedChanged,
    /// ValueChange and a captured "onchange" (with the new state as value).</summary>
    public class SfCheckBox<TChecked> : ComponentBase
    {
        [Parameter] public TChecked Checked { get; set; }
        [Parameter] public EventCallback<TChecked> CheckedChanged { get; set; }
        [Parameter] public Expression<Func<TChecked>> CheckedExpression { get; set; }
        [Parameter] public string Label { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public string ID { get; set; }
        [Parameter] public EventCallback<ChangeEventArgs<TChecked>> ValueChange { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        private bool IsChecked => Checked is true;

        private async Task Changed(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            bool on = e.Value is true || (e.Value is string s && (s == "on" || s == "true"));
            if (Util.TryConvert(on, typeof(TChecked), out var converted) && converted is TChecked value) Checked = value;
            await CheckedChanged.InvokeAsync(Checked);
            // ValueChange gets an empty args object in this stub, unlike Syncfusion, whose
            // ChangeEventArgs carries the new Checked state for the handler to read.
            await Util.Raise(ValueChange, new ChangeEventArgs<TChecked>());
            await Util.InvokeCaptured(AdditionalAttributes, "onchange", new Microsoft.AspNetCore.Components.ChangeEventArgs { Value = on });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "label");
            b.AddAttribute(1, "class", string.IsNullOrEmpty(CssClass) ? "sf-checkbox" : "sf-checkbox " + CssClass);
            b.OpenElement(2, "input");
            b.AddAttribute(3, "type", "checkbox");
            b.AddMultipleAttributes(4, Util.Attrs(AdditionalAttributes, "onchange"));
            if (!string.IsNullOrEmpty(ID)) b.AddAttribute(5, "id", ID);
            b.AddAttribute(6, "checked", IsChecked);
            b.AddAttribute(7, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, Changed));
            b.CloseElement();
            if (!string.IsNullOrEmpty(Label))
            {
                b.OpenElement(8, "span");
                b.AddContent(9, Label);
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
