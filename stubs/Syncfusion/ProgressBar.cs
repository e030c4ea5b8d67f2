// Stand-in for Syncfusion Blazor (not available here): SfProgressBar as a plain HTML <progress>.
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.ProgressBar
{
    public enum ProgressType
    {
        Linear,
    }

    /// <summary>A &lt;progress&gt; from Minimum to Maximum (no value while indeterminate), with the
    /// percentage as text when ShowProgressValue is set.</summary>
    public class SfProgressBar : ComponentBase
    {
        private bool _attached;

        /// <summary>
        /// Type, TrackThickness and ProgressThickness are never read in this stub, which always
        /// draws one native progress element; Syncfusion's SfProgressBar uses them for the bar's
        /// shape and line widths.
        /// </summary>
        [Parameter] public ProgressType Type { get; set; }
        [Parameter] public bool IsIndeterminate { get; set; }
        [Parameter] public bool ShowProgressValue { get; set; }
        [Parameter] public double Value { get; set; }
        [Parameter] public double Minimum { get; set; }
        [Parameter] public double Maximum { get; set; } = 100;
        [Parameter] public double TrackThickness { get; set; }
        [Parameter] public double ProgressThickness { get; set; }

        protected override void OnInitialized() => _attached = true;

        /// <summary>Renders again with the current Value.</summary>
        public Task RefreshAsync()
        {
            if (_attached) StateHasChanged();
            return Task.CompletedTask;
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            var inv = CultureInfo.InvariantCulture;
            double range = Maximum - Minimum;
            double done = range > 0 ? Math.Clamp(Value - Minimum, 0, range) : 0;
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "sf-progressbar");
            b.OpenElement(2, "progress");
            b.AddAttribute(3, "max", (range > 0 ? range : 1).ToString(inv));
            if (!IsIndeterminate) b.AddAttribute(4, "value", done.ToString(inv));
            b.CloseElement();
            if (ShowProgressValue)
            {
                b.OpenElement(5, "span");
                b.AddAttribute(6, "class", "sf-progress-value");
                b.AddContent(7, range > 0 ? $"{Math.Round(done * 100 / range)}%" : "0%");
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
