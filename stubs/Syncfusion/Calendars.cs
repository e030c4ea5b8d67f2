// Stand-in for Syncfusion Blazor (not available here): date pickers as plain HTML
// <input type="date"> / <input type="datetime-local">.
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Inputs;

namespace Syncfusion.Blazor.Calendars
{
    /// <summary>Raised when a date range was changed.</summary>
    public class RangePickerEventArgs<T>
    {
        public T StartDate { get; set; }
        public T EndDate { get; set; }
    }

    internal static class DateText
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>The input's value text ("yyyy-MM-dd" or "yyyy-MM-ddTHH:mm").</summary>
        public static string Format(object value, bool withTime)
        {
            string f = withTime ? "yyyy-MM-ddTHH:mm" : "yyyy-MM-dd";
            return value switch
            {
                DateTime d => d.ToString(f, Inv),
                DateTimeOffset d => d.DateTime.ToString(f, Inv),
                DateOnly d => d.ToString("yyyy-MM-dd", Inv),
                _ => "",
            };
        }

        /// <summary>The input's value text as T (DateTime, DateOnly, DateTimeOffset or their nullables).</summary>
        public static T Parse<T>(string text)
        {
            if (string.IsNullOrEmpty(text)) return default;
            if (!DateTime.TryParse(text, Inv, DateTimeStyles.None, out var d)) return default;
            var core = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            object result = core == typeof(DateOnly) ? DateOnly.FromDateTime(d)
                : core == typeof(DateTimeOffset) ? new DateTimeOffset(d)
                : core == typeof(string) ? text
                : d;
            return result is T t ? t : default;
        }

        public static void Label(RenderTreeBuilder b, FloatLabelType type, string text)
        {
            if (type == FloatLabelType.Never || string.IsNullOrEmpty(text)) return;
            b.OpenElement(0, "label");
            b.AddAttribute(1, "class", "sf-float-label");
            b.AddContent(2, text);
            b.CloseElement();
        }
    }

    /// <summary>A date input. A change sets Value, raises ValueChanged and OnChange; captured attributes
    /// (onfocusout, ...) go onto the input.</summary>
    public class SfDatePicker<TValue> : ComponentBase
    {
        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
        [Parameter] public string Placeholder { get; set; }
        [Parameter] public string Format { get; set; }
        /// <summary>
        /// InputFormats and ValidateOnInput are accepted but ignored in this stub, while Syncfusion
        /// uses InputFormats to parse dates typed into the input.
        /// </summary>
        [Parameter] public string[] InputFormats { get; set; }
        [Parameter] public FloatLabelType FloatLabelType { get; set; } = FloatLabelType.Never;
        [Parameter] public bool ValidateOnInput { get; set; }
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public EventCallback<ChangeEventArgs> OnChange { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        private async Task Changed(ChangeEventArgs e)
        {
            Value = DateText.Parse<TValue>(e.Value?.ToString());
            await ValueChanged.InvokeAsync(Value);
            await Util.Raise(OnChange, new ChangeEventArgs { Value = Value });
            await Util.InvokeCaptured(AdditionalAttributes, "onchange", e);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "span");
            b.AddAttribute(1, "class", "sf-datepicker");
            b.AddContent(2, r => DateText.Label(r, FloatLabelType, Placeholder));
            b.OpenElement(3, "input");
            b.AddAttribute(4, "type", "date");
            b.AddMultipleAttributes(5, Util.Attrs(AdditionalAttributes, "onchange", "class"));
            b.AddAttribute(6, "class", Util.Css(AdditionalAttributes, "sf-input"));
            b.AddAttribute(7, "placeholder", Placeholder);
            // Format only becomes the tooltip here and the browser's date input shows its own
            // format, unlike Syncfusion, where Format sets how the date is displayed.
            b.AddAttribute(8, "title", Format);
            b.AddAttribute(9, "value", DateText.Format(Value, false));
            b.AddAttribute(10, "disabled", !Enabled);
            b.AddAttribute(11, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, Changed));
            b.CloseElement();
            b.CloseElement();
        }
    }

    internal interface IRangeHost
    {
        void SetEvents(object events);
    }

    /// <summary>Two date inputs (start, end); a change raises DateRangePickerEvents.ValueChange.</summary>
    public class SfDateRangePicker<TValue> : ComponentBase, IRangeHost
    {
        private DateRangePickerEvents<TValue> _events;
        /// <summary>
        /// Start and end live only in these private fields, since this stub has none of
        /// Syncfusion's StartDate and EndDate parameters, so a parent can neither set nor bind
        /// them.
        /// </summary>
        private TValue _start, _end;

        [Parameter] public bool ShowClearButton { get; set; }
        [Parameter] public string Placeholder { get; set; }
        [Parameter] public string Format { get; set; }
        [Parameter] public FloatLabelType FloatLabelType { get; set; } = FloatLabelType.Never;
        [Parameter] public RenderFragment ChildContent { get; set; }

        void IRangeHost.SetEvents(object events) => _events = events as DateRangePickerEvents<TValue>;

        private Task Raise() => _events == null ? Task.CompletedTask
            : Util.Raise(_events.ValueChange, new RangePickerEventArgs<TValue> { StartDate = _start, EndDate = _end });

        private Task SetStart(ChangeEventArgs e) { _start = DateText.Parse<TValue>(e.Value?.ToString()); return Raise(); }
        private Task SetEnd(ChangeEventArgs e) { _end = DateText.Parse<TValue>(e.Value?.ToString()); return Raise(); }
        private Task Clear() { _start = default; _end = default; return Raise(); }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<IRangeHost>>(0);
            b.AddComponentParameter(1, "Value", (IRangeHost)this);
            b.AddComponentParameter(2, "IsFixed", true);
            b.AddComponentParameter(3, "ChildContent", ChildContent);
            b.CloseComponent();
            b.OpenElement(4, "span");
            b.AddAttribute(5, "class", "sf-daterangepicker");
            b.AddAttribute(6, "title", Format);
            b.AddContent(7, r => DateText.Label(r, FloatLabelType, Placeholder));
            b.OpenElement(8, "input");
            b.AddAttribute(9, "type", "date");
            b.AddAttribute(10, "class", "sf-input sf-range-start");
            b.AddAttribute(11, "aria-label", "Start");
            b.AddAttribute(12, "value", DateText.Format(_start, false));
            b.AddAttribute(13, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, SetStart));
            b.CloseElement();
            b.OpenElement(14, "input");
            b.AddAttribute(15, "type", "date");
            b.AddAttribute(16, "class", "sf-input sf-range-end");
            b.AddAttribute(17, "aria-label", "End");
            b.AddAttribute(18, "value", DateText.Format(_end, false));
            b.AddAttribute(19, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, SetEnd));
            b.CloseElement();
            if (ShowClearButton)
            {
                b.OpenElement(20, "button");
                b.AddAttribute(21, "type", "button");
                b.AddAttribute(22, "class", "sf-clear");
                b.AddAttribute(23, "aria-label", "Clear");
                b.AddAttribute(24, "onclick", EventCallback.Factory.Create(this, Clear));
                b.AddContent(25, "×");
                b.CloseElement();
            }
            b.CloseElement();
        }
    }

    public class DateRangePickerEvents<TValue> : ComponentBase
    {
        [CascadingParameter] internal IRangeHost Host { get; set; }

        [Parameter] public EventCallback<RangePickerEventArgs<TValue>> ValueChange { get; set; }

        protected override void OnParametersSet() => Host?.SetEvents(this);
    }

    /// <summary>A date-and-time input keeping its own value (the project only declares a field of this type).</summary>
    public class SfDateTimePicker<TValue> : ComponentBase
    {
        /// <summary>
        /// The chosen value stays in this field because this stub has no Value or ValueChanged
        /// parameters, unlike Syncfusion's SfDateTimePicker, which takes and binds Value.
        /// </summary>
        private TValue _value;

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "input");
            b.AddAttribute(1, "type", "datetime-local");
            b.AddAttribute(2, "class", "sf-input sf-datetimepicker");
            b.AddAttribute(3, "value", DateText.Format(_value, true));
            b.AddAttribute(4, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => { _value = DateText.Parse<TValue>(e.Value?.ToString()); }));
            b.CloseElement();
        }
    }
}
