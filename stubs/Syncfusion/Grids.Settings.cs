// Stand-in for Syncfusion Blazor (not available here): the grid's child components (columns,
// settings, templates, events). They render nothing and hand their parameters to the enclosing SfGrid.
using System.Collections;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>What a grid offers its child components.</summary>
    internal interface IGridHost : IChildHost
    {
    }

    internal interface IGridColumn
    {
        ColumnModel Model { get; }
    }

    /// <summary>A column as the grid uses it, filled from GridColumn or GridForeignColumn.</summary>
    internal sealed class ColumnModel
    {
        public string Field;
        public string HeaderText;
        public TextAlign TextAlign;
        public string Width;
        public bool IsPrimaryKey;
        public bool IsIdentity;
        public bool Visible = true;
        public string Format;
        public ColumnType Type;
        public EditType EditType;
        public bool AllowFiltering = true;
        public bool AllowSearching = true;
        public bool AllowEditing = true;
        /// <summary>
        /// Of these rules the grid here checks only Required. Syncfusion also enforces its other
        /// rules, such as lengths, ranges and patterns.
        /// </summary>
        public ValidationRules ValidationRules;
        public IDictionary<string, object> CustomAttributes;
        public RenderFragment<object> Template;
        public RenderFragment<object> EditTemplate;
        public RenderFragment<object> FilterTemplate;
        public RenderFragment<object> FilterItemTemplate;
        public bool IsForeign;
        public IEnumerable ForeignData;
        public string ForeignKeyField;
        public string ForeignKeyValue;

        public string Header => HeaderText ?? Field ?? "";

        public string AlignClass => TextAlign switch
        {
            TextAlign.Right => "sf-align-right",
            TextAlign.Center => "sf-align-center",
            TextAlign.Justify => "sf-align-justify",
            _ => "sf-align-left",
        };

        public object Raw(object row) => Util.GetPath(row, Field);

        /// <summary>The foreign item whose key equals the given value.</summary>
        public object ForeignItem(object key)
        {
            if (ForeignData == null || key == null) return null;
            var keyField = ForeignKeyField ?? Field;
            foreach (var item in ForeignData)
            {
                var k = Util.GetPath(item, keyField);
                if (Equals(k, key) || (k != null && k.ToString() == key.ToString())) return item;
            }
            return null;
        }

        /// <summary>The text shown in the cell (foreign text for foreign columns).</summary>
        public string Text(object row)
        {
            var value = Raw(row);
            if (IsForeign && !string.IsNullOrEmpty(ForeignKeyValue))
            {
                var item = ForeignItem(value);
                if (item != null) return Util.Str(Util.GetPath(item, ForeignKeyValue));
            }
            var format = Format;
            if (string.IsNullOrEmpty(format) && Type == ColumnType.Date) format = "d";
            return Util.Display(value, format);
        }
    }

    public class GridColumns : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }

    public class GridColumn : ComponentBase, IGridColumn, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IGridHost Grid { get; set; }
        ColumnModel IGridColumn.Model => _model;
        private readonly ColumnModel _model = new();

        [Parameter] public string Field { get; set; }
        [Parameter] public string HeaderText { get; set; }
        [Parameter] public TextAlign TextAlign { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public bool IsPrimaryKey { get; set; }
        [Parameter] public bool IsIdentity { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public string Format { get; set; }
        [Parameter] public ColumnType Type { get; set; }
        [Parameter] public EditType EditType { get; set; }
        [Parameter] public bool AllowFiltering { get; set; } = true;
        [Parameter] public bool AllowSearching { get; set; } = true;
        [Parameter] public bool AllowEditing { get; set; } = true;
        /// <summary>
        /// This is never copied into the column model, so a column's own filter settings change
        /// nothing here, unlike Syncfusion, where they set that column's filter type and operator.
        /// </summary>
        [Parameter] public FilterSettings FilterSettings { get; set; }
        [Parameter] public ValidationRules ValidationRules { get; set; }
        [Parameter] public IDictionary<string, object> CustomAttributes { get; set; }
        [Parameter] public RenderFragment<object> Template { get; set; }
        [Parameter] public RenderFragment<object> EditTemplate { get; set; }
        [Parameter] public RenderFragment<object> FilterTemplate { get; set; }
        [Parameter] public RenderFragment<object> FilterItemTemplate { get; set; }

        protected override void OnParametersSet()
        {
            var m = _model;
            m.Field = Field; m.HeaderText = HeaderText; m.TextAlign = TextAlign; m.Width = Width;
            m.IsPrimaryKey = IsPrimaryKey; m.IsIdentity = IsIdentity; m.Visible = Visible; m.Format = Format;
            m.Type = Type; m.EditType = EditType; m.AllowFiltering = AllowFiltering; m.AllowSearching = AllowSearching;
            m.AllowEditing = AllowEditing; m.ValidationRules = ValidationRules; m.CustomAttributes = CustomAttributes;
            m.Template = Template; m.EditTemplate = EditTemplate; m.FilterTemplate = FilterTemplate;
            m.FilterItemTemplate = FilterItemTemplate;
            _registration.Update(Grid, this);
        }

        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    /// <summary>A column whose value is a key into another list; the cell shows that item's ForeignKeyValue.</summary>
    public class GridForeignColumn<TValue> : ComponentBase, IGridColumn, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IGridHost Grid { get; set; }
        ColumnModel IGridColumn.Model => _model;
        private readonly ColumnModel _model = new() { IsForeign = true };

        [Parameter] public string Field { get; set; }
        [Parameter] public string HeaderText { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public string ForeignKeyValue { get; set; }
        [Parameter] public string ForeignKeyField { get; set; }
        [Parameter] public TextAlign TextAlign { get; set; }
        [Parameter] public ValidationRules ValidationRules { get; set; }
        [Parameter] public EditType EditType { get; set; }
        [Parameter] public IEnumerable<TValue> ForeignDataSource { get; set; }
        [Parameter] public IEnumerable<TValue> DataSource { get; set; }
        [Parameter] public RenderFragment<object> Template { get; set; }
        [Parameter] public RenderFragment<object> EditTemplate { get; set; }
        [Parameter] public RenderFragment<object> FilterTemplate { get; set; }
        [Parameter] public RenderFragment<object> FilterItemTemplate { get; set; }

        protected override void OnParametersSet()
        {
            var m = _model;
            m.Field = Field; m.HeaderText = HeaderText; m.Width = Width; m.ForeignKeyValue = ForeignKeyValue;
            m.ForeignKeyField = ForeignKeyField; m.TextAlign = TextAlign; m.ValidationRules = ValidationRules;
            m.EditType = EditType; m.ForeignData = (IEnumerable)ForeignDataSource ?? DataSource;
            m.Template = Template; m.EditTemplate = EditTemplate; m.FilterTemplate = FilterTemplate;
            m.FilterItemTemplate = FilterItemTemplate;
            _registration.Update(Grid, this);
        }

        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    /// <summary>Editing switches and templates. Like the other settings components it registers with
    /// the grid and renders nothing.</summary>
    public class GridEditSettings : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IGridHost Grid { get; set; }

        [Parameter] public bool AllowAdding { get; set; }
        [Parameter] public bool AllowEditing { get; set; }
        [Parameter] public bool AllowDeleting { get; set; }
        [Parameter] public bool ShowDeleteConfirmDialog { get; set; }
        /// <summary>
        /// The grid here never reads this, whereas Syncfusion uses it to ask before unsaved batch
        /// changes are dropped.
        /// </summary>
        [Parameter] public bool ShowConfirmDialog { get; set; }
        [Parameter] public EditMode Mode { get; set; }
        [Parameter] public DialogSettings Dialog { get; set; }
        /// <summary>Header of the edit dialog; its context is the row being edited.</summary>
        [Parameter] public RenderFragment<object> HeaderTemplate { get; set; }
        /// <summary>Edit form; its context is the row being edited (a copy until saved).</summary>
        [Parameter] public RenderFragment<object> Template { get; set; }

        protected override void OnParametersSet() => _registration.Update(Grid, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    public class GridFilterSettings : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IGridHost Grid { get; set; }

        /// <summary>
        /// The grid here stores this but never reads it. Every filterable column always gets a text
        /// box, plus a tick list when an item template is given, whereas Syncfusion switches
        /// between filter bar, menu, checkbox and Excel-like filters by this type.
        /// </summary>
        [Parameter] public FilterType Type { get; set; }

        protected override void OnParametersSet() => _registration.Update(Grid, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    public class GridPageSettings : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IGridHost Grid { get; set; }

        [Parameter] public int PageSize { get; set; } = 12;

        protected override void OnParametersSet() => _registration.Update(Grid, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    public class GridSearchSettings : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IGridHost Grid { get; set; }

        /// <summary>Fields searched; empty means every visible column.</summary>
        [Parameter] public string[] Fields { get; set; }
        [Parameter] public Syncfusion.Blazor.Operator Operator { get; set; }
        [Parameter] public bool IgnoreCase { get; set; } = true;

        protected override void OnParametersSet() => _registration.Update(Grid, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    /// <summary>May appear more than once in a grid: the values each one sets are merged in order.</summary>
    public class GridSelectionSettings : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IGridHost Grid { get; set; }
        internal readonly HashSet<string> Given = new(StringComparer.OrdinalIgnoreCase);

        [Parameter] public SelectionMode Mode { get; set; }
        /// <summary>
        /// Never read: the grid here keeps one clicked row, or a tick list when CheckboxOnly is
        /// set, whatever the type. Syncfusion's SelectionType.Multiple lets several rows be
        /// selected by click.
        /// </summary>
        [Parameter] public SelectionType Type { get; set; }
        [Parameter] public CellSelectionMode CellSelectionMode { get; set; }
        [Parameter] public bool EnableToggle { get; set; }
        /// <summary>
        /// Never read here, unlike Syncfusion, where it keeps selected rows across paging and
        /// filtering.
        /// </summary>
        [Parameter] public bool PersistSelection { get; set; }
        [Parameter] public bool CheckboxOnly { get; set; }

        public override Task SetParametersAsync(ParameterView parameters)
        {
            foreach (var p in parameters) Given.Add(p.Name);
            return base.SetParametersAsync(parameters);
        }

        protected override void OnParametersSet() => _registration.Update(Grid, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    public class GridSortSettings : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IGridHost Grid { get; set; }

        /// <summary>Whether a third header click removes the sort.</summary>
        [Parameter] public bool AllowUnsort { get; set; } = true;
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void OnParametersSet() => _registration.Update(Grid, this);
        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    public class GridSortColumns : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }

    /// <summary>An initial sort of the grid.</summary>
    public class GridSortColumn : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IGridHost Grid { get; set; }

        [Parameter] public string Field { get; set; }
        [Parameter] public SortDirection Direction { get; set; }

        protected override void OnParametersSet() => _registration.Update(Grid, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    /// <summary>Rows are grouped by Columns (field names), each group opened by a caption row.</summary>
    public class GridGroupSettings : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IGridHost Grid { get; set; }

        [Parameter] public string[] Columns { get; set; }
        /// <summary>
        /// None of these three flags is read. No area for dragging headers into groups is shown and
        /// groups come only from Columns, unlike Syncfusion.
        /// </summary>
        [Parameter] public bool ShowDropArea { get; set; }
        [Parameter] public bool PersistGroupState { get; set; }
        [Parameter] public bool EnableLazyLoading { get; set; }
        /// <summary>Caption of a group; the context is a CaptionTemplateContext.</summary>
        [Parameter] public RenderFragment<object> CaptionTemplate { get; set; }

        protected override void OnParametersSet() => _registration.Update(Grid, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    public class GridTemplates : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IGridHost Grid { get; set; }

        /// <summary>Replaces the grid's toolbar; the context is the grid.</summary>
        [Parameter] public RenderFragment<object> ToolbarTemplate { get; set; }
        /// <summary>Content of a row's detail area, opened by the row's expander; the context is the row.</summary>
        [Parameter] public RenderFragment<object> DetailTemplate { get; set; }
        [Parameter] public RenderFragment<EmptyRecordTemplateContext> EmptyRecordTemplate { get; set; }

        protected override void OnParametersSet() => _registration.Update(Grid, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    public class GridTextWrapSettings : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IGridHost Grid { get; set; }

        /// <summary>
        /// The mode is not read. Any GridTextWrapSettings child turns on wrapping for the whole
        /// grid, whereas Syncfusion can wrap only the header or only the content.
        /// </summary>
        [Parameter] public WrapMode WrapMode { get; set; }

        protected override void OnParametersSet() => _registration.Update(Grid, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    /// <summary>The grid's event callbacks. Ignored when TValue differs from the grid's.</summary>
    public class GridEvents<TValue> : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IGridHost Grid { get; set; }

        [Parameter] public EventCallback<ActionEventArgs<TValue>> OnActionBegin { get; set; }
        [Parameter] public EventCallback<ActionEventArgs<TValue>> OnActionComplete { get; set; }
        [Parameter] public EventCallback<RecordClickEventArgs<TValue>> OnRecordClick { get; set; }
        [Parameter] public EventCallback<RecordDoubleClickEventArgs<TValue>> OnRecordDoubleClick { get; set; }
        [Parameter] public EventCallback<RowSelectEventArgs<TValue>> RowSelected { get; set; }
        [Parameter] public EventCallback<RowDeselectEventArgs<TValue>> RowDeselected { get; set; }
        [Parameter] public EventCallback<RowDataBoundEventArgs<TValue>> RowDataBound { get; set; }
        /// <summary>
        /// The grid here raises this once per visible cell with empty arguments and drops whatever
        /// the handler sets. Syncfusion passes the row data, column and cell, so a handler can
        /// style each cell.
        /// </summary>
        [Parameter] public EventCallback<QueryCellInfoEventArgs<TValue>> QueryCellInfo { get; set; }
        [Parameter] public EventCallback<BeforeDataBoundArgs<TValue>> OnDataBound { get; set; }
        [Parameter] public EventCallback<object> DataBound { get; set; }
        [Parameter] public EventCallback<FilteredEventArgs> Filtered { get; set; }
        [Parameter] public EventCallback<FilteringEventArgs> Filtering { get; set; }
        [Parameter] public EventCallback<SortingEventArgs> Sorting { get; set; }
        [Parameter] public EventCallback<GroupedEventArgs> Grouped { get; set; }
        [Parameter] public EventCallback<FailureEventArgs> OnActionFailure { get; set; }
        [Parameter] public EventCallback<ResizeArgs> OnResizeStart { get; set; }
        [Parameter] public EventCallback<ResizeArgs> ResizeStopped { get; set; }
        [Parameter] public EventCallback<Syncfusion.Blazor.Navigations.ClickEventArgs> OnToolbarClick { get; set; }
        [Parameter] public EventCallback<CellEditArgs<TValue>> OnCellEdit { get; set; }
        [Parameter] public EventCallback<BeforeBatchAddArgs<TValue>> OnBatchAdd { get; set; }
        [Parameter] public EventCallback<BeforeBatchSaveArgs<TValue>> OnBatchSave { get; set; }
        [Parameter] public EventCallback<BeforeBatchDeleteArgs<TValue>> OnBatchDelete { get; set; }
        [Parameter] public EventCallback<EditCanceledEventArgs<TValue>> EditCanceled { get; set; }
        [Parameter] public EventCallback<CellDeselectEventArgs<TValue>> CellDeselected { get; set; }
        [Parameter] public EventCallback<DetailsExpandedEventArgs<TValue>> DetailsExpanded { get; set; }
        [Parameter] public EventCallback<DetailsExpandingEventArgs<TValue>> DetailsExpanding { get; set; }
        [Parameter] public EventCallback<DetailsCollapsedEventArgs<TValue>> DetailsCollapsed { get; set; }

        protected override void OnParametersSet() => _registration.Update(Grid, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }
}
