// Stand-in for Syncfusion Blazor (not available here): SfTextBox, SfNumericTextBox and SfUploader as
// plain HTML <input>/<textarea>/<InputFile>.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Inputs
{
    public enum FloatLabelType
    {
        Always,
        Auto,
        Never,
    }

    /// <summary>Input kind of SfTextBox; 0 (no name) is plain text.</summary>
    public enum InputType
    {
        Password = 1,
    }

    /// <summary>Raised by SfTextBox when its value was changed (on change).</summary>
    public class ChangedEventArgs
    {
        public string Value { get; set; }
    }

    /// <summary>Raised by NumericTextBoxEvents.ValueChange.</summary>
    public class ChangeEventArgs<T>
    {
    }

    /// <summary>Raised by UploaderEvents.ValueChange with the files chosen.</summary>
    public class UploadChangeEventArgs
    {
        /// <summary>
        /// Holds plain IBrowserFile entries in this stub. In Syncfusion the list holds UploadFiles
        /// objects that wrap the file information.
        /// </summary>
        public IReadOnlyList<IBrowserFile> Files { get; set; }
    }

    internal static class FloatLabelHelper
    {
        /// <summary>A &lt;label&gt; with the placeholder text, unless the float label is off.</summary>
        public static void Render(RenderTreeBuilder b, FloatLabelType type, string text, string forId)
        {
            if (type == FloatLabelType.Never || string.IsNullOrEmpty(text)) return;
            b.OpenElement(0, "label");
            b.AddAttribute(1, "class", "sf-float-label");
            if (!string.IsNullOrEmpty(forId)) b.AddAttribute(2, "for", forId);
            b.AddContent(3, text);
            b.CloseElement();
        }
    }

    /// <summary>A text input (or textarea). Value follows every keystroke; ValueChange fires on change.
    /// Captured attributes (oninput, onkeydown, title, style, ...) go onto the input.</summary>
    public class SfTextBox : ComponentBase
    {
        private string value;

        /// <summary>A value set from the page's code shows in the box at once.</summary>
        [Parameter] public string Value { get => value; set { if (this.value == value) return; this.value = value; StateHasChanged(); } }
        [Parameter] public EventCallback<string> ValueChanged { get; set; }
        [Parameter] public Expression<Func<string>> ValueExpression { get; set; }
        [Parameter] public string Placeholder { get; set; }
        [Parameter] public string ID { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public FloatLabelType FloatLabelType { get; set; } = FloatLabelType.Never;
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public bool Readonly { get; set; }
        [Parameter] public bool Multiline { get; set; }
        [Parameter] public bool ShowClearButton { get; set; }
        /// <summary>
        /// ValidateOnInput is never read in this stub. This stub sends ValueChanged on every
        /// keystroke, whereas Syncfusion updates the bound value on change unless ValidateOnInput
        /// is set.
        /// </summary>
        [Parameter] public bool ValidateOnInput { get; set; }
        [Parameter] public InputType Type { get; set; }
        [Parameter] public EventCallback<ChangedEventArgs> ValueChange { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        private async Task OnInput(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            Value = e.Value?.ToString();
            await ValueChanged.InvokeAsync(Value);
            await Util.InvokeCaptured(AdditionalAttributes, "oninput", e);
        }

        private async Task OnChange(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            Value = e.Value?.ToString();
            await Util.Raise(ValueChange, new ChangedEventArgs { Value = Value });
            await Util.InvokeCaptured(AdditionalAttributes, "onchange", e);
        }

        private async Task Clear()
        {
            Value = "";
            await ValueChanged.InvokeAsync(Value);
            await Util.Raise(ValueChange, new ChangedEventArgs { Value = Value });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "span");
            b.AddAttribute(1, "class", string.IsNullOrEmpty(CssClass) ? "sf-textbox" : "sf-textbox " + CssClass);
            if (!string.IsNullOrEmpty(Width)) b.AddAttribute(2, "style", $"width:{Util.Size(Width)}");
            b.AddContent(3, r => FloatLabelHelper.Render(r, FloatLabelType, Placeholder, ID));
            b.OpenElement(4, Multiline ? "textarea" : "input");
            if (!Multiline) b.AddAttribute(5, "type", Type == InputType.Password ? "password" : "text");
            b.AddMultipleAttributes(6, Util.Attrs(AdditionalAttributes, "oninput", "onchange", "class"));
            b.AddAttribute(7, "class", Util.Css(AdditionalAttributes, "sf-input e-input"));
            if (!string.IsNullOrEmpty(ID)) b.AddAttribute(8, "id", ID);
            b.AddAttribute(9, "placeholder", Placeholder);
            b.AddAttribute(10, "value", Value);
            b.AddAttribute(11, "disabled", !Enabled);
            b.AddAttribute(12, "readonly", Readonly);
            b.AddAttribute(13, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, OnInput));
            b.AddAttribute(14, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, OnChange));
            b.CloseElement();
            if (ShowClearButton && Enabled && !Readonly && !string.IsNullOrEmpty(Value))
            {
                b.OpenElement(15, "button");
                b.AddAttribute(16, "type", "button");
                b.AddAttribute(17, "class", "sf-clear");
                b.AddAttribute(18, "aria-label", "Clear");
                b.AddAttribute(19, "onclick", EventCallback.Factory.Create(this, Clear));
                b.AddContent(20, "×");
                b.CloseElement();
            }
            b.CloseElement();
        }
    }

    internal interface INumericHost
    {
        void SetEvents(object events);
    }

    /// <summary>A number input. Value changes on change, kept within Min/Max when StrictMode is set.</summary>
    public class SfNumericTextBox<TValue> : ComponentBase, INumericHost
    {
        private NumericTextBoxEvents<TValue> _events;

        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
        [Parameter] public string Placeholder { get; set; }
        [Parameter] public string ID { get; set; }
        [Parameter] public FloatLabelType FloatLabelType { get; set; } = FloatLabelType.Never;
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public TValue Min { get; set; }
        [Parameter] public TValue Max { get; set; }
        [Parameter] public TValue Step { get; set; }
        /// <summary>
        /// Defaults to false in this stub. Syncfusion's SfNumericTextBox defaults StrictMode to
        /// true, so there an out-of-range entry is clamped to Min or Max unless strict mode is
        /// turned off.
        /// </summary>
        [Parameter] public bool StrictMode { get; set; }
        [Parameter] public EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> OnChange { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private readonly HashSet<string> _given = new(StringComparer.OrdinalIgnoreCase);

        public override Task SetParametersAsync(ParameterView parameters)
        {
            foreach (var p in parameters) _given.Add(p.Name);
            return base.SetParametersAsync(parameters);
        }

        void INumericHost.SetEvents(object events) => _events = events as NumericTextBoxEvents<TValue>;

        private static string Text(object v) =>
            v == null ? null : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);

        private async Task Changed(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            if (!Util.TryConvert(e.Value?.ToString(), typeof(TValue), out var converted)) return;
            var value = (TValue)converted;
            if (StrictMode && value != null)
            {
                var cmp = Comparer<TValue>.Default;
                if (_given.Contains(nameof(Min)) && Min != null && cmp.Compare(value, Min) < 0) value = Min;
                if (_given.Contains(nameof(Max)) && Max != null && cmp.Compare(value, Max) > 0) value = Max;
            }
            Value = value;
            await ValueChanged.InvokeAsync(value);
            await Util.Raise(OnChange, new Microsoft.AspNetCore.Components.ChangeEventArgs { Value = value });
            // The arguments are raised empty here. Syncfusion's ChangeEventArgs<T> carries the new
            // Value and the PreviousValue.
            if (_events != null) await Util.Raise(_events.ValueChange, new ChangeEventArgs<TValue>());
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<INumericHost>>(0);
            b.AddComponentParameter(1, "Value", (INumericHost)this);
            b.AddComponentParameter(2, "IsFixed", true);
            b.AddComponentParameter(3, "ChildContent", ChildContent);
            b.CloseComponent();
            b.OpenElement(4, "span");
            b.AddAttribute(5, "class", "sf-numeric");
            b.AddContent(6, r => FloatLabelHelper.Render(r, FloatLabelType, Placeholder, ID));
            b.OpenElement(7, "input");
            b.AddAttribute(8, "type", "number");
            b.AddAttribute(9, "class", "sf-input");
            if (!string.IsNullOrEmpty(ID)) b.AddAttribute(10, "id", ID);
            b.AddAttribute(11, "placeholder", Placeholder);
            if (_given.Contains(nameof(Min))) b.AddAttribute(12, "min", Text(Min));
            if (_given.Contains(nameof(Max))) b.AddAttribute(13, "max", Text(Max));
            // With no Step given, this stub renders step "any", so the browser allows any decimal.
            // Syncfusion's numeric box uses a step of 1 by default.
            b.AddAttribute(14, "step", _given.Contains(nameof(Step)) ? Text(Step) : "any");
            b.AddAttribute(15, "value", Text(Value));
            b.AddAttribute(16, "disabled", !Enabled);
            b.AddAttribute(17, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, Changed));
            b.CloseElement();
            b.CloseElement();
        }
    }

    public class NumericTextBoxEvents<TValue> : ComponentBase
    {
        [CascadingParameter] internal INumericHost Host { get; set; }

        [Parameter] public EventCallback<ChangeEventArgs<TValue>> ValueChange { get; set; }

        protected override void OnParametersSet() => Host?.SetEvents(this);
    }

    internal interface IUploaderHost
    {
        void SetEvents(UploaderEvents events);
    }

    /// <summary>A file input; the chosen files are handed to UploaderEvents.ValueChange.</summary>
    public class SfUploader : ComponentBase, IUploaderHost
    {
        private UploaderEvents _events;

        [Parameter] public bool AllowMultiple { get; set; }
        [Parameter] public string AllowedExtensions { get; set; }
        /// <summary>
        /// AutoUpload is never read in this stub, and no file is sent anywhere. Choosing files only
        /// raises ValueChange. Syncfusion starts uploading to the configured save URL as soon as
        /// files are chosen when AutoUpload is true.
        /// </summary>
        [Parameter] public bool AutoUpload { get; set; } = true;
        [Parameter] public RenderFragment ChildContent { get; set; }

        void IUploaderHost.SetEvents(UploaderEvents events) => _events = events;

        private async Task Changed(InputFileChangeEventArgs e)
        {
            var files = AllowMultiple ? e.GetMultipleFiles(100) : new[] { e.File };
            if (_events != null) await Util.Raise(_events.ValueChange, new UploadChangeEventArgs { Files = files });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<IUploaderHost>>(0);
            b.AddComponentParameter(1, "Value", (IUploaderHost)this);
            b.AddComponentParameter(2, "IsFixed", true);
            b.AddComponentParameter(3, "ChildContent", ChildContent);
            b.CloseComponent();
            b.OpenElement(4, "span");
            b.AddAttribute(5, "class", "sf-uploader");
            b.OpenComponent<InputFile>(6);
            b.AddComponentParameter(7, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, Changed));
            var attrs = new Dictionary<string, object>();
            if (AllowMultiple) attrs["multiple"] = true;
            if (!string.IsNullOrEmpty(AllowedExtensions)) attrs["accept"] = AllowedExtensions.Replace(" ", "");
            b.AddComponentParameter(8, "AdditionalAttributes", attrs);
            b.CloseComponent();
            b.CloseElement();
        }
    }

    public class UploaderEvents : ComponentBase
    {
        [CascadingParameter] internal IUploaderHost Host { get; set; }

        [Parameter] public EventCallback<UploadChangeEventArgs> ValueChange { get; set; }

        protected override void OnParametersSet() => Host?.SetEvents(this);
    }
}
