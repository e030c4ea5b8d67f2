// Stand-in for Syncfusion Blazor (not available here): SfDashboardLayout as a plain HTML <div> of
// panel <div>s (each with header and content); panel positions are kept as data attributes.
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Layouts
{
    internal interface IDashboardHost
    {
        void Add(DashboardLayoutPanel panel);
        void Remove(DashboardLayoutPanel panel);
    }

    /// <summary>Holds its panels in order. MovePanel/ResizePanel change a panel's row, column and size.</summary>
    public class SfDashboardLayout : ComponentBase, IDashboardHost
    {
        [Parameter] public int Columns { get; set; } = 1;
        [Parameter] public bool AllowResizing { get; set; }
        [Parameter] public bool AllowDragging { get; set; }
        [Parameter] public bool AllowFloating { get; set; }
        [Parameter] public double[] CellSpacing { get; set; }
        [Parameter] public string ID { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        /// <summary>The panels, in the order they were added.</summary>
        public List<DashboardLayoutPanel> Panels { get; } = new();

        /// <summary>Width of one column, in percent of the layout's width.</summary>
        public double ColumnWidth => 100.0 / Math.Max(1, Columns);

        void IDashboardHost.Add(DashboardLayoutPanel panel)
        {
            if (!Panels.Contains(panel)) Panels.Add(panel);
        }

        void IDashboardHost.Remove(DashboardLayoutPanel panel) => Panels.Remove(panel);

        private DashboardLayoutPanel Find(string id) => Panels.FirstOrDefault(p => p.ID == id);

        public Task MovePanel(string id, double row, double col, bool floating = false)
        {
            // Row and column are rounded to whole cells, and the floating argument is ignored. An
            // unknown id does nothing. Unlike Syncfusion, moving a panel here never pushes aside
            // panels it overlaps.
            Find(id)?.MoveTo((int)Math.Round(row), (int)Math.Round(col));
            return Task.CompletedTask;
        }

        public Task ResizePanel(string id, int sizeX, int sizeY)
        {
            Find(id)?.ResizeTo(sizeX, sizeY);
            return Task.CompletedTask;
        }

        public Task<DashboardLayoutPanel> GetPanelObject(string id) => Task.FromResult(Find(id));

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "sf-dashboard");
            if (!string.IsNullOrEmpty(ID)) b.AddAttribute(2, "id", ID);
            // Panels are only tagged with data attributes for row, column and size. Unlike
            // Syncfusion, this stub does no grid positioning, dragging, resizing, floating or cell
            // spacing, so those parameters have no visible effect.
            b.AddAttribute(3, "data-columns", Columns.ToString(CultureInfo.InvariantCulture));
            b.OpenComponent<CascadingValue<IDashboardHost>>(4);
            b.AddComponentParameter(5, "Value", (IDashboardHost)this);
            b.AddComponentParameter(6, "IsFixed", true);
            b.AddComponentParameter(7, "ChildContent", ChildContent);
            b.CloseComponent();
            b.CloseElement();
        }
    }

    public class DashboardLayoutPanels : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }

    /// <summary>A panel: a &lt;div&gt; with its HeaderTemplate and ContentTemplate.</summary>
    public class DashboardLayoutPanel : ComponentBase, IDisposable
    {
        private int? _row, _column, _sizeX, _sizeY;
        private bool _attached;

        [CascadingParameter] internal IDashboardHost Layout { get; set; }

        [Parameter] public string Id { get; set; }
        [Parameter] public int Column { get; set; }
        [Parameter] public int Row { get; set; }
        [Parameter] public int SizeX { get; set; } = 1;
        [Parameter] public int SizeY { get; set; } = 1;
        [Parameter] public RenderFragment HeaderTemplate { get; set; }
        [Parameter] public RenderFragment ContentTemplate { get; set; }

        /// <summary>The panel's id.</summary>
        public string ID => Id;

        /// <summary>Where the panel is: End.Left is its column, End.Top its row.</summary>
        public PanelTransition Transition => new PanelTransition(new PanelPoint(_column ?? Column, _row ?? Row));

        public sealed class PanelTransition
        {
            internal PanelTransition(PanelPoint end) => End = end;
            public PanelPoint End { get; }
        }

        public sealed class PanelPoint
        {
            internal PanelPoint(double left, double top) { Left = left; Top = top; }
            public double Left { get; }
            public double Top { get; }
        }

        internal void MoveTo(int row, int column)
        {
            _row = row; _column = column;
            if (_attached) StateHasChanged();
        }

        internal void ResizeTo(int sizeX, int sizeY)
        {
            _sizeX = sizeX; _sizeY = sizeY;
            if (_attached) StateHasChanged();
        }

        protected override void OnInitialized() => _attached = true;

        protected override void OnParametersSet() => Layout?.Add(this);

        void IDisposable.Dispose() => Layout?.Remove(this);

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            var inv = CultureInfo.InvariantCulture;
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "sf-panel");
            if (!string.IsNullOrEmpty(Id)) b.AddAttribute(2, "id", Id);
            b.AddAttribute(3, "data-row", (_row ?? Row).ToString(inv));
            b.AddAttribute(4, "data-col", (_column ?? Column).ToString(inv));
            b.AddAttribute(5, "data-sizex", (_sizeX ?? SizeX).ToString(inv));
            b.AddAttribute(6, "data-sizey", (_sizeY ?? SizeY).ToString(inv));
            if (HeaderTemplate != null)
            {
                b.OpenElement(7, "div");
                b.AddAttribute(8, "class", "sf-panel-header");
                b.AddContent(9, HeaderTemplate);
                b.CloseElement();
            }
            b.OpenElement(10, "div");
            b.AddAttribute(11, "class", "sf-panel-content");
            b.AddContent(12, ContentTemplate);
            b.CloseElement();
            b.CloseElement();
        }
    }
}
