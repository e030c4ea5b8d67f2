// Stand-in for Syncfusion Blazor (not available here): SfDropDownList as a plain HTML <select>.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Inputs;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Raised by DropDownListEvents.ValueChange.</summary>
    public class ChangeEventArgs<TValue, TItem>
    {
        /// <summary>
        /// Only Value is filled in this stub, while Syncfusion's change arguments also carry the
        /// chosen and previous items and whether the user made the change.
        /// </summary>
        public TValue Value { get; set; }
    }

    /// <summary>Raised by DropDownListEvents.OnOpen when the list gets the focus.</summary>
    public class BeforeOpenEventArgs
    {
    }

    internal interface IDropDownHost : IChildHost
    {
    }

    internal interface IDropDownEvents
    {
        Task RaiseValueChange(object value);
        Task RaiseOpen();
    }

    /// <summary>
    /// A &lt;select&gt; listing DataSource: the option text is the item's Text field and the value its
    /// Value field (DropDownListFieldSettings); plain items (strings, numbers) are their own text and value,
    /// whatever the field settings name.
    /// </summary>
    public class SfDropDownList<TValue, TItem> : ComponentBase, IDropDownHost
    {
        private DropDownListFieldSettings _fields;
        private readonly List<IDropDownEvents> _events = new();
        private bool _attached;

        [Parameter] public string ID { get; set; }
        [Parameter] public string Placeholder { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public IEnumerable<TItem> DataSource { get; set; }
        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
        [Parameter] public FloatLabelType FloatLabelType { get; set; } = FloatLabelType.Never;
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        protected override void OnInitialized() => _attached = true;

        void IChildHost.Register(object child)
        {
            bool added = false;
            if (child is DropDownListFieldSettings f && !ReferenceEquals(f, _fields)) { _fields = f; added = true; }
            if (child is IDropDownEvents e && !_events.Contains(e)) { _events.Add(e); added = true; }
            if (added && _attached) StateHasChanged();
        }

        void IChildHost.Unregister(object child)
        {
            if (ReferenceEquals(child, _fields)) _fields = null;
            if (child is IDropDownEvents e) _events.Remove(e);
        }

        private static bool Plain(TItem item) => item is string || item is ValueType;

        private object ItemValue(TItem item) =>
            string.IsNullOrEmpty(_fields?.Value) || Plain(item) ? item : Util.GetPath(item, _fields.Value);

        private string ItemText(TItem item) =>
            Util.Str(string.IsNullOrEmpty(_fields?.Text) || Plain(item) ? ItemValue(item) : Util.GetPath(item, _fields.Text));

        private bool IsCurrent(TItem item)
        {
            var v = ItemValue(item);
            return Equals(v, Value) || (v != null && Value != null && v.ToString() == Value.ToString());
        }

        private async Task Changed(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            var items = (DataSource ?? Enumerable.Empty<TItem>()).ToList();
            TValue value = default;
            if (int.TryParse(e.Value?.ToString(), out var index) && index >= 0 && index < items.Count)
            {
                // Options carry their list index as value. Picking the placeholder, or an item
                // whose value does not convert to TValue, therefore reports default(TValue).
                if (Util.TryConvert(ItemValue(items[index]), typeof(TValue), out var converted)) value = (TValue)converted;
            }
            Value = value;
            await ValueChanged.InvokeAsync(value);
            foreach (var ev in _events.ToList()) await ev.RaiseValueChange(value);
            await Util.InvokeCaptured(AdditionalAttributes, "onchange", e);
        }

        private async Task Opened()
        {
            // This runs on every focus of the select and passes empty arguments, whereas
            // Syncfusion raises OnOpen only when its popup list opens and lets the handler cancel
            // that.
            foreach (var ev in _events.ToList()) await ev.RaiseOpen();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<IDropDownHost>>(0);
            b.AddComponentParameter(1, "Value", (IDropDownHost)this);
            b.AddComponentParameter(2, "IsFixed", true);
            b.AddComponentParameter(3, "ChildContent", (RenderFragment)(c =>
            {
                c.AddContent(0, ChildContent);
                c.OpenComponent<Deferred>(1);
                c.AddComponentParameter(2, "ChildContent", (RenderFragment)RenderSelect);
                c.CloseComponent();
            }));
            b.CloseComponent();
        }

        private void RenderSelect(RenderTreeBuilder b)
        {
            var items = (DataSource ?? Enumerable.Empty<TItem>()).ToList();
            int current = items.FindIndex(IsCurrent);
            b.OpenElement(0, "span");
            b.AddAttribute(1, "class", "sf-dropdownlist");
            if (!string.IsNullOrEmpty(Width)) b.AddAttribute(2, "style", $"width:{Util.Size(Width)}");
            b.AddContent(3, r => RenderLabel(r));
            b.OpenElement(4, "select");
            b.AddMultipleAttributes(5, Util.Attrs(AdditionalAttributes, "onchange", "class"));
            b.AddAttribute(6, "class", Util.Css(AdditionalAttributes, "sf-input"));
            if (!string.IsNullOrEmpty(ID)) b.AddAttribute(7, "id", ID);
            b.AddAttribute(8, "disabled", !Enabled);
            b.AddAttribute(9, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, Changed));
            b.AddAttribute(10, "onfocus", EventCallback.Factory.Create(this, Opened));
            if (current < 0)
            {
                b.OpenElement(11, "option");
                b.AddAttribute(12, "value", "");
                b.AddAttribute(13, "selected", true);
                b.AddContent(14, Placeholder ?? "");
                b.CloseElement();
            }
            for (int i = 0; i < items.Count; i++)
            {
                b.OpenElement(15, "option");
                b.AddAttribute(16, "value", i.ToString(System.Globalization.CultureInfo.InvariantCulture));
                b.AddAttribute(17, "selected", i == current);
                b.AddContent(18, ItemText(items[i]));
                b.CloseElement();
            }
            b.CloseElement();
            b.CloseElement();
        }

        private void RenderLabel(RenderTreeBuilder b)
        {
            if (FloatLabelType == FloatLabelType.Never || string.IsNullOrEmpty(Placeholder)) return;
            b.OpenElement(0, "label");
            b.AddAttribute(1, "class", "sf-float-label");
            if (!string.IsNullOrEmpty(ID)) b.AddAttribute(2, "for", ID);
            b.AddContent(3, Placeholder);
            b.CloseElement();
        }
    }

    /// <summary>Names the item properties used as option text and value.</summary>
    public class DropDownListFieldSettings : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IDropDownHost Host { get; set; }

        [Parameter] public string Text { get; set; }
        [Parameter] public string Value { get; set; }

        protected override void OnParametersSet() => _registration.Update(Host, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    /// <summary>The list's events. Its type arguments may differ from the list's; the value is then
    /// passed on when it converts to TValue.</summary>
    public class DropDownListEvents<TValue, TItem> : ComponentBase, IDropDownEvents, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IDropDownHost Host { get; set; }

        [Parameter] public EventCallback<ChangeEventArgs<TValue, TItem>> ValueChange { get; set; }
        [Parameter] public EventCallback<BeforeOpenEventArgs> OnOpen { get; set; }

        Task IDropDownEvents.RaiseValueChange(object value)
        {
            TValue typed = default;
            if (value is TValue v) typed = v;
            else if (value != null && Util.TryConvert(value, typeof(TValue), out var c) && c is TValue cv) typed = cv;
            return Util.Raise(ValueChange, new ChangeEventArgs<TValue, TItem> { Value = typed });
        }

        Task IDropDownEvents.RaiseOpen() => Util.Raise(OnOpen, new BeforeOpenEventArgs());

        protected override void OnParametersSet() => _registration.Update(Host, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }
}
