// Stand-in for Syncfusion Blazor (not available here): SfGrid as a plain HTML <table> with toolbar,
// search, per-column text filter, sorting, paging, grouping, selection, detail rows and editing.
using System.Collections;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Navigations;
using GridAction = Syncfusion.Blazor.Grids.Action;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>
    /// Shows the rows of DataSource (narrowed by Query, the search text and the column filters),
    /// sorted, grouped and paged as set by its child settings components. Editing works on a copy of
    /// the row that is copied back on Save; added rows go into DataSource when it is a writable IList.
    /// </summary>
    public class SfGrid<TValue> : ComponentBase, IGridHost, IDisposable
    {
        // ---- parameters ----
        [Parameter] public IEnumerable<TValue> DataSource { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public bool AllowPaging { get; set; }
        [Parameter] public bool AllowSorting { get; set; }
        [Parameter] public bool AllowFiltering { get; set; }
        [Parameter] public bool AllowSelection { get; set; } = true;
        [Parameter] public bool AllowResizing { get; set; }
        /// <summary>
        /// Never read. Rows are grouped whenever GridGroupSettings names columns, and headers
        /// cannot be dragged to group, as Syncfusion allows when this is set.
        /// </summary>
        [Parameter] public bool AllowGrouping { get; set; }
        [Parameter] public bool AllowTextWrap { get; set; }
        /// <summary>
        /// Like AllowPdfExport, AllowReordering, AllowRowDragAndDrop, EnableVirtualization and
        /// ShowColumnMenu, this is never read. None of export, column reordering, row dragging,
        /// virtual scrolling or the column menu happens, all of which Syncfusion provides when
        /// these are set.
        /// </summary>
        [Parameter] public bool AllowExcelExport { get; set; }
        [Parameter] public bool AllowPdfExport { get; set; }
        [Parameter] public bool AllowReordering { get; set; }
        [Parameter] public bool AllowRowDragAndDrop { get; set; }
        [Parameter] public bool EnableHover { get; set; } = true;
        [Parameter] public bool EnableStickyHeader { get; set; }
        [Parameter] public bool EnableVirtualization { get; set; }
        /// <summary>
        /// Never read here: the chooser opens from the ColumnChooser toolbar item whatever this
        /// says. Syncfusion needs this set for its chooser.
        /// </summary>
        [Parameter] public bool ShowColumnChooser { get; set; }
        [Parameter] public bool ShowColumnMenu { get; set; }
        [Parameter] public string Height { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public double RowHeight { get; set; }
        /// <summary>Index (in the current page) of the row to select; -1 selects none.</summary>
        [Parameter] public int SelectedRowIndex { get; set; } = -1;
        /// <summary>Toolbar items: built-in names ("Add", "Edit", "Delete", "Update", "Cancel", "Search",
        /// "ColumnChooser", ...) as strings, or item objects with Text/Id/TooltipText/PrefixIcon.</summary>
        [Parameter] public object Toolbar { get; set; }
        [Parameter] public List<object> ToolbarItems { get; set; }
        [Parameter] public Query Query { get; set; }
        [Parameter] public string ID { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        // ---- registered children ----
        private readonly List<IGridColumn> _columns = new();
        private readonly List<GridSelectionSettings> _selectionSettings = new();
        private readonly List<GridSortColumn> _sortColumns = new();
        private GridEditSettings _edit;
        private GridFilterSettings _filterSettings;
        private GridPageSettings _pageSettings;
        private GridSearchSettings _searchSettings;
        private GridSortSettings _sortSettings;
        private GridGroupSettings _groupSettings;
        // Several GridTemplates children may each give some of the templates.
        private readonly List<GridTemplates> _templateSets = new();
        private GridTemplates TemplatesWith(Func<GridTemplates, object> template) => _templateSets.FirstOrDefault(t => template(t) != null);
        private GridTextWrapSettings _textWrap;
        private GridEvents<TValue> _events;

        // ---- state ----
        private bool _attached;
        private bool _disposed;
        private string _searchText = "";
        private readonly Dictionary<ColumnModel, string> _textFilters = new();
        private readonly Dictionary<ColumnModel, HashSet<string>> _valueFilters = new();
        private List<(string Field, SortDirection Direction)> _sorts; // null: the GridSortColumns apply
        private int _page = 1;
        private int _viewVersion;
        private TValue _selected;
        private bool _hasSelection;
        private int _selectedIndex = -1;
        private int _appliedSelectedRowIndex = -1;
        private readonly HashSet<object> _expanded = new(ReferenceEqualityComparer.Instance);
        private readonly Dictionary<ColumnModel, bool> _visibility = new();
        private bool _chooserOpen;
        private bool _editing;
        private bool _isAdd;
        private TValue _editOriginal;
        private TValue _editRow;
        private readonly List<string> _editErrors = new();
        private TValue _confirmDelete;
        private bool _confirmingDelete;
        private int _boundSignature;
        private bool _dataBoundPending;
        private readonly Dictionary<object, List<string>> _rowClasses = new(ReferenceEqualityComparer.Instance);
        private readonly List<TValue> _ticked = new(); // rows ticked in the checkbox column (CheckboxOnly)

        // ---- instance members used by the project ----

        /// <summary>The selected rows (at most one).</summary>
        public List<TValue> SelectedRecords => CheckboxOnly ? _ticked.ToList() : _hasSelection ? new List<TValue> { _selected } : new List<TValue>();

        /// <summary>Searches the visible columns (or GridSearchSettings.Fields) for the text.</summary>
        public async Task SearchAsync(string text)
        {
            text ??= "";
            if (!await Begin(GridAction.Searching)) return;
            _searchText = text;
            _page = 1;
            _viewVersion++;
            await Complete(GridAction.Searching);
            Render();
        }

        public Task<List<TValue>> GetSelectedRecordsAsync() => Task.FromResult(SelectedRecords);

        /// <summary>The rows of the current page.</summary>
        public Task<List<TValue>> GetCurrentViewRecordsAsync() => Task.FromResult(ComputeView().PageRows);

        /// <summary>All rows that pass the query, search and filters (the flag is ignored).</summary>
        public Task<IEnumerable<TValue>> GetFilteredRecordsAsync(bool showHiddenRows) =>
            Task.FromResult<IEnumerable<TValue>>(ComputeView().All);

        public async Task ClearFilteringAsync()
        {
            if (_textFilters.Count == 0 && _valueFilters.Count == 0) return;
            await Fire(e => e.Filtering, new FilteringEventArgs());
            if (!await Begin(GridAction.Filtering)) return;
            _textFilters.Clear();
            _valueFilters.Clear();
            _page = 1;
            _viewVersion++;
            await Complete(GridAction.Filtering);
            await Fire(e => e.Filtered, new FilteredEventArgs { FilterPredicates = Predicates() });
            Render();
        }

        /// <summary>Filters the column by the value (as its text filter; the operator is not used).</summary>
        public async Task FilterByColumnAsync(string fieldName, string filterOperator, object filterValue)
        {
            var col = ColumnOf(fieldName);
            if (col == null) return;
            await SetTextFilter(col, filterValue?.ToString());
            Render();
        }

        /// <summary>Starts editing the selected row.</summary>
        public Task StartEditAsync() => _hasSelection ? BeginEdit(_selected) : Task.CompletedTask;

        /// <summary>Re-reads DataSource and renders again.</summary>
        public async Task Refresh()
        {
            if (!await Begin(GridAction.Refresh)) return;
            _viewVersion++;
            await Complete(GridAction.Refresh);
            Render();
        }

        // ---- child registration ----

        void IChildHost.Register(object child)
        {
            bool added = false;
            switch (child)
            {
                case IGridColumn c:
                    if (!_columns.Contains(c)) { _columns.Add(c); added = true; }
                    break;
                case GridSelectionSettings s:
                    if (!_selectionSettings.Contains(s)) { _selectionSettings.Add(s); added = true; }
                    break;
                case GridSortColumn s:
                    if (!_sortColumns.Contains(s)) { _sortColumns.Add(s); added = true; }
                    break;
                case GridEditSettings s: added = Set(ref _edit, s); break;
                case GridFilterSettings s: added = Set(ref _filterSettings, s); break;
                case GridPageSettings s: added = Set(ref _pageSettings, s); break;
                case GridSearchSettings s: added = Set(ref _searchSettings, s); break;
                case GridSortSettings s: added = Set(ref _sortSettings, s); break;
                case GridGroupSettings s: added = Set(ref _groupSettings, s); break;
                case GridTemplates s:
                    if (!_templateSets.Contains(s)) { _templateSets.Add(s); added = true; }
                    break;
                case GridTextWrapSettings s: added = Set(ref _textWrap, s); break;
                case GridEvents<TValue> s: added = Set(ref _events, s); break;
            }
            if (added) Render();
        }

        void IChildHost.Unregister(object child)
        {
            switch (child)
            {
                case IGridColumn c: _columns.Remove(c); break;
                case GridSelectionSettings s: _selectionSettings.Remove(s); break;
                case GridSortColumn s: _sortColumns.Remove(s); break;
                default:
                    if (ReferenceEquals(child, _edit)) _edit = null;
                    if (ReferenceEquals(child, _filterSettings)) _filterSettings = null;
                    if (ReferenceEquals(child, _pageSettings)) _pageSettings = null;
                    if (ReferenceEquals(child, _searchSettings)) _searchSettings = null;
                    if (ReferenceEquals(child, _sortSettings)) _sortSettings = null;
                    if (ReferenceEquals(child, _groupSettings)) _groupSettings = null;
                    if (child is GridTemplates t) _templateSets.Remove(t);
                    if (ReferenceEquals(child, _textWrap)) _textWrap = null;
                    if (ReferenceEquals(child, _events)) _events = null;
                    break;
            }
        }

        private static bool Set<T>(ref T field, T value) where T : class
        {
            if (ReferenceEquals(field, value)) return false;
            field = value;
            return true;
        }

        private void Render()
        {
            if (!_attached || _disposed) return;
            try { StateHasChanged(); } catch (Exception) { }
        }

        void IDisposable.Dispose() => _disposed = true;

        protected override void OnInitialized() => _attached = true;

        // ---- effective settings ----

        private IEnumerable<ColumnModel> Columns => _columns.Select(c => c.Model);

        private bool IsVisible(ColumnModel c) => _visibility.TryGetValue(c, out var v) ? v : c.Visible;

        private List<ColumnModel> VisibleColumns => Columns.Where(IsVisible).ToList();

        private int PageSize => _pageSettings != null && _pageSettings.PageSize > 0 ? _pageSettings.PageSize : 12;

        private EditMode Mode => _edit?.Mode ?? EditMode.Normal;

        private bool Batch => Mode == EditMode.Batch;

        private object SelectionValue(string name)
        {
            object result = null;
            foreach (var s in _selectionSettings)
            {
                if (!s.Given.Contains(name)) continue;
                result = name switch
                {
                    nameof(GridSelectionSettings.EnableToggle) => s.EnableToggle,
                    nameof(GridSelectionSettings.Mode) => s.Mode,
                    _ => result,
                };
            }
            return result;
        }

        private bool EnableToggle => SelectionValue(nameof(GridSelectionSettings.EnableToggle)) is true;

        /// <summary>Rows are selected only by ticking the checkbox column, any number of them.</summary>
        private bool CheckboxOnly => _selectionSettings.Any(s => s.CheckboxOnly);

        private List<(string Field, SortDirection Direction)> Sorts =>
            _sorts ?? _sortColumns.Where(s => !string.IsNullOrEmpty(s.Field) && s.Direction != SortDirection.None)
                                  .Select(s => (s.Field, s.Direction)).ToList();

        private string[] GroupFields =>
            _groupSettings?.Columns?.Where(c => !string.IsNullOrEmpty(c)).ToArray() ?? Array.Empty<string>();

        private ColumnModel ColumnOf(string field) =>
            Columns.FirstOrDefault(c => string.Equals(c.Field, field, StringComparison.OrdinalIgnoreCase));

        // ---- data ----

        private sealed class View
        {
            public List<TValue> All;
            public List<TValue> PageRows;
            public int PageCount;
        }

        private IEnumerable<TValue> QueriedRows()
        {
            IEnumerable<TValue> rows = DataSource ?? Enumerable.Empty<TValue>();
            rows = rows.Where(r => r != null);
            if (Query != null) rows = Query.Apply(rows);
            return rows;
        }

        private View ComputeView()
        {
            var rows = QueriedRows();
            foreach (var (col, text) in _textFilters.ToList())
            {
                if (string.IsNullOrEmpty(text)) continue;
                rows = rows.Where(r => col.Text(r).Contains(text, StringComparison.OrdinalIgnoreCase)
                                    || Util.Str(col.Raw(r)).Contains(text, StringComparison.OrdinalIgnoreCase));
            }
            foreach (var (col, values) in _valueFilters.ToList())
            {
                if (values.Count == 0) continue;
                rows = rows.Where(r => values.Contains(Util.Str(col.Raw(r))));
            }
            if (!string.IsNullOrEmpty(_searchText)) rows = rows.Where(MatchesSearch);

            var groups = GroupFields;
            var sorts = Sorts;
            if (groups.Length > 0 || sorts.Count > 0)
            {
                var keys = groups.Select(g => (Field: g, Direction: SortDirection.Ascending)).Concat(sorts).ToList();
                rows = rows.OrderBy(r => r, Comparer<TValue>.Create((a, b) => CompareRows(a, b, keys)));
            }

            var all = rows.ToList();
            var view = new View { All = all, PageCount = 1, PageRows = all };
            if (AllowPaging)
            {
                view.PageCount = Math.Max(1, (all.Count + PageSize - 1) / PageSize);
                _page = Math.Clamp(_page, 1, view.PageCount);
                view.PageRows = all.Skip((_page - 1) * PageSize).Take(PageSize).ToList();
            }
            return view;
        }

        private bool MatchesSearch(TValue row)
        {
            var settings = _searchSettings;
            var comparison = settings == null || settings.IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            IEnumerable<string> values;
            if (settings?.Fields != null && settings.Fields.Length > 0)
            {
                values = settings.Fields.SelectMany(f =>
                {
                    var col = ColumnOf(f);
                    return col != null ? new[] { col.Text(row), Util.Str(col.Raw(row)) } : new[] { Util.Str(Util.GetPath(row, f)) };
                });
            }
            else
            {
                values = VisibleColumns.Where(c => c.AllowSearching && !string.IsNullOrEmpty(c.Field))
                                       .SelectMany(c => new[] { c.Text(row), Util.Str(c.Raw(row)) });
            }
            // Only StartsWith and NotEqual are told apart, and every other operator, such as
            // EndsWith or Equal, searches with Contains. Syncfusion applies the chosen operator.
            var op = settings?.Operator ?? Syncfusion.Blazor.Operator.Contains;
            return op switch
            {
                Syncfusion.Blazor.Operator.StartsWith => values.Any(v => v.StartsWith(_searchText, comparison)),
                Syncfusion.Blazor.Operator.NotEqual => values.All(v => !string.Equals(v, _searchText, comparison)),
                _ => values.Any(v => v.Contains(_searchText, comparison)),
            };
        }

        private int CompareRows(TValue a, TValue b, List<(string Field, SortDirection Direction)> keys)
        {
            foreach (var (field, direction) in keys)
            {
                var col = ColumnOf(field);
                object va, vb;
                if (col != null && col.IsForeign) { va = col.Text(a); vb = col.Text(b); }
                else { va = Util.GetPath(a, field); vb = Util.GetPath(b, field); }
                int c = CompareValues(va, vb);
                if (c != 0) return direction == SortDirection.Descending ? -c : c;
            }
            return 0;
        }

        private static int CompareValues(object a, object b)
        {
            if (a == null && b == null) return 0;
            if (a == null) return -1;
            if (b == null) return 1;
            if (a.GetType() == b.GetType() && a is IComparable ca)
            {
                try { return ca.CompareTo(b); } catch (ArgumentException) { }
            }
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>The column filters as predicates; null when no filter is left.</summary>
        private List<PredicateModel<object>> Predicates()
        {
            var list = new List<PredicateModel<object>>();
            foreach (var (col, text) in _textFilters)
            {
                if (string.IsNullOrEmpty(text)) continue;
                list.Add(new PredicateModel<object>
                {
                    Field = col.Field, Operator = "contains", Value = text, Predicate = "and",
                    MatchCase = false, IgnoreAccent = false, ActualValue = text, Uid = col.Field,
                });
            }
            foreach (var (col, values) in _valueFilters)
            {
                foreach (var v in values)
                {
                    list.Add(new PredicateModel<object>
                    {
                        Field = col.Field, Operator = "equal", Value = v, Predicate = "or",
                        MatchCase = false, IgnoreAccent = false, ActualValue = v, Uid = col.Field,
                    });
                }
            }
            return list.Count == 0 ? null : list;
        }

        // ---- column resizing ----

        private readonly Dictionary<ColumnModel, string> _widths = new();
        private ColumnModel _resizing;
        private double _resizeStartX;

        /// <summary>A resized or set width, else the column's own; resizable grids give each column one.</summary>
        private string WidthOf(ColumnModel col) => _widths.TryGetValue(col, out var w) ? w : col.Width ?? (AllowResizing ? "150px" : null);

        /// <summary>The grid's columns, each with its current width.</summary>
        public Task<List<GridColumn>> GetColumnsAsync()
        {
            var list = _columns.OfType<GridColumn>().ToList();
            foreach (var c in list) c.Width = WidthOf(((IGridColumn)c).Model);
            return Task.FromResult(list);
        }

        /// <summary>Shows the columns with the widths set on them.</summary>
        public Task RefreshColumnsAsync()
        {
            foreach (var c in _columns.OfType<GridColumn>()) _widths[((IGridColumn)c).Model] = c.Width;
            Render();
            return Task.CompletedTask;
        }

        /// <summary>Dragging a header's right edge: pressed here, released anywhere over the grid.</summary>
        private Task StartResize(ColumnModel col, MouseEventArgs e)
        {
            _resizing = col;
            _resizeStartX = e.ClientX;
            return Fire(ev => ev.OnResizeStart, new ResizeArgs());
        }

        private async Task StopResize(MouseEventArgs e)
        {
            if (_resizing == null) return;
            var col = _resizing;
            _resizing = null;
            double start = double.TryParse(WidthOf(col)?.Replace("px", ""), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var w) ? w : 150;
            _widths[col] = Math.Max(30, Math.Round(start + e.ClientX - _resizeStartX)) + "px";
            Render();
            await Fire(ev => ev.ResizeStopped, new ResizeArgs());
        }

        // ---- events ----

        private Task Fire<T>(Func<GridEvents<TValue>, EventCallback<T>> select, T args) =>
            _events == null ? Task.CompletedTask : Util.Raise(select(_events), args);

        /// <summary>
        /// Only this event's Cancel can stop an action here. The Sorting, Filtering, batch, resize
        /// and details events get fresh empty arguments that are never read afterwards, while
        /// Syncfusion fills them with the column, row or data and honours their Cancel flags.
        /// </summary>
        private async Task<bool> Begin(GridAction type, TValue data = default, TValue rowData = default, string action = null)
        {
            var args = new ActionEventArgs<TValue> { RequestType = type, Data = data, RowData = rowData, Action = action };
            await Fire(e => e.OnActionBegin, args);
            return !args.Cancel;
        }

        private Task Complete(GridAction type, TValue data = default, TValue rowData = default, string action = null) =>
            Fire(e => e.OnActionComplete, new ActionEventArgs<TValue> { RequestType = type, Data = data, RowData = rowData, Action = action });

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (_dataBoundPending)
            {
                _dataBoundPending = false;
                await Fire(e => e.DataBound, (object)null);
            }
        }

        /// <summary>Raises the data-bound events when the shown rows changed since the last time.</summary>
        private void BindIfChanged(View view)
        {
            var hash = new HashCode();
            hash.Add(_viewVersion);
            hash.Add(view.All.Count);
            foreach (var r in view.PageRows) hash.Add(System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(r));
            int signature = hash.ToHashCode();
            if (signature == _boundSignature) return;
            _boundSignature = signature;
            _dataBoundPending = true;
            _ = Fire(e => e.OnDataBound, new BeforeDataBoundArgs<TValue>());
            _rowClasses.Clear();
            if (_events == null) return;
            foreach (var row in view.PageRows)
            {
                if (_events.RowDataBound.HasDelegate)
                {
                    var args = new RowDataBoundEventArgs<TValue> { Data = row };
                    _ = _events.RowDataBound.InvokeAsync(args);
                    if (args.Row.Classes.Count > 0) _rowClasses[row] = args.Row.Classes;
                }
                if (_events.QueryCellInfo.HasDelegate)
                {
                    foreach (var unused in VisibleColumns) _ = _events.QueryCellInfo.InvokeAsync(new QueryCellInfoEventArgs<TValue>());
                }
            }
        }

        // ---- user actions ----

        private async Task ClickRow(TValue row, int index)
        {
            // A click always replaces the single selection. Ctrl or Shift clicks do not add rows,
            // as they do under Syncfusion's multiple selection.
            if (AllowSelection && !CheckboxOnly)
            {
                if (_hasSelection && ReferenceEquals(_selected, row))
                {
                    if (EnableToggle) await Deselect();
                }
                else
                {
                    if (_hasSelection) await Deselect();
                    _selected = row; _hasSelection = true; _selectedIndex = index;
                    await Fire(e => e.RowSelected, new RowSelectEventArgs<TValue> { Data = row, RowIndex = index });
                }
            }
            await Fire(e => e.OnRecordClick, new RecordClickEventArgs<TValue> { RowData = row, RowIndex = index });
        }

        private async Task Deselect()
        {
            var row = _selected; var index = _selectedIndex;
            _selected = default; _hasSelection = false; _selectedIndex = -1;
            await Fire(e => e.RowDeselected, new RowDeselectEventArgs<TValue> { Data = row, RowIndex = index });
            if (SelectionValue(nameof(GridSelectionSettings.Mode)) is SelectionMode.Cell)
                await Fire(e => e.CellDeselected, new CellDeselectEventArgs<TValue>());
        }

        private async Task DoubleClickRow(TValue row, int index)
        {
            await Fire(e => e.OnRecordDoubleClick, new RecordDoubleClickEventArgs<TValue> { RowData = row, RowIndex = index });
            if (_edit != null && _edit.AllowEditing && !_editing) await BeginEdit(row);
        }

        private async Task Sort(ColumnModel col)
        {
            if (!AllowSorting || string.IsNullOrEmpty(col.Field)) return;
            var current = Sorts.FirstOrDefault(s => s.Field == col.Field);
            var dir = current.Field == null ? SortDirection.None : current.Direction;
            bool allowUnsort = _sortSettings?.AllowUnsort ?? true;
            var next = dir switch
            {
                SortDirection.None => SortDirection.Ascending,
                SortDirection.Ascending => SortDirection.Descending,
                _ => allowUnsort ? SortDirection.None : SortDirection.Ascending,
            };
            await Fire(e => e.Sorting, new SortingEventArgs());
            if (!await Begin(GridAction.Sorting)) return;
            // Each header click replaces all sorting, including any initial GridSortColumns, with
            // this one column. Syncfusion can add further columns to the sort with Ctrl-click.
            _sorts = next == SortDirection.None ? new() : new() { (col.Field, next) };
            _viewVersion++;
            await Complete(GridAction.Sorting);
        }

        private async Task SetTextFilter(ColumnModel col, string text)
        {
            await Fire(e => e.Filtering, new FilteringEventArgs());
            if (!await Begin(GridAction.Filtering)) return;
            if (string.IsNullOrEmpty(text)) _textFilters.Remove(col); else _textFilters[col] = text;
            _page = 1;
            _viewVersion++;
            await Complete(GridAction.Filtering);
            await Fire(e => e.Filtered, new FilteredEventArgs { FilterPredicates = Predicates() });
        }

        private async Task ToggleValueFilter(ColumnModel col, string value, bool on)
        {
            await Fire(e => e.Filtering, new FilteringEventArgs());
            if (!await Begin(GridAction.Filtering)) return;
            if (!_valueFilters.TryGetValue(col, out var set)) _valueFilters[col] = set = new HashSet<string>();
            if (on) set.Add(value); else set.Remove(value);
            if (set.Count == 0) _valueFilters.Remove(col);
            _page = 1;
            _viewVersion++;
            await Complete(GridAction.Filtering);
            await Fire(e => e.Filtered, new FilteredEventArgs { FilterPredicates = Predicates() });
        }

        private async Task GoToPage(int page)
        {
            if (page == _page) return;
            if (!await Begin(GridAction.Paging)) return;
            _page = page;
            _viewVersion++;
            await Complete(GridAction.Paging);
        }

        private async Task ToggleDetail(TValue row)
        {
            if (_expanded.Contains(row))
            {
                _expanded.Remove(row);
                await Fire(e => e.DetailsCollapsed, new DetailsCollapsedEventArgs<TValue>());
            }
            else
            {
                await Fire(e => e.DetailsExpanding, new DetailsExpandingEventArgs<TValue>());
                _expanded.Add(row);
                await Fire(e => e.DetailsExpanded, new DetailsExpandedEventArgs<TValue>());
            }
        }

        private async Task StartAdd()
        {
            if (_edit == null || !_edit.AllowAdding || _editing) return;
            var item = Util.NewInstance<TValue>();
            // Batch mode raises the batch events but otherwise edits and saves one row at a time,
            // as in normal mode. Syncfusion keeps batch edits per cell until Update saves them
            // together.
            if (Batch) await Fire(e => e.OnBatchAdd, new BeforeBatchAddArgs<TValue>());
            var args = new ActionEventArgs<TValue> { RequestType = GridAction.Add, Data = item };
            await Fire(e => e.OnActionBegin, args);
            if (args.Cancel) return;
            item = args.Data ?? item;
            _editOriginal = default; _editRow = item; _isAdd = true; _editing = true; _editErrors.Clear();
            await Complete(GridAction.Add, item);
        }

        private async Task BeginEdit(TValue row)
        {
            if (row == null || _edit == null || !_edit.AllowEditing || _editing) return;
            if (Batch) await Fire(e => e.OnCellEdit, new CellEditArgs<TValue>());
            if (!await Begin(GridAction.BeginEdit, row, row)) return;
            _editOriginal = row; _editRow = Util.ShallowClone(row); _isAdd = false; _editing = true; _editErrors.Clear();
            await Complete(GridAction.BeginEdit, row, row);
            Render();
        }

        private bool Validate()
        {
            _editErrors.Clear();
            // A dialog template brings its own inputs: the column rules have no field there to check.
            if (_edit?.Template != null) return true;
            foreach (var col in EditableColumns())
            {
                if (col.ValidationRules?.Required != true) continue;
                var v = col.Raw(_editRow);
                if (v == null || (v is string s && string.IsNullOrWhiteSpace(s)))
                    _editErrors.Add($"{col.Header} is required.");
            }
            return _editErrors.Count == 0;
        }

        private async Task Save()
        {
            if (!_editing || !Validate()) return;
            if (Batch) await Fire(e => e.OnBatchSave, new BeforeBatchSaveArgs<TValue>());
            string action = _isAdd ? "Add" : "Edit";
            var args = new ActionEventArgs<TValue>
            {
                RequestType = GridAction.Save, Action = action, Data = _editRow,
                RowData = _isAdd ? _editRow : _editOriginal,
            };
            await Fire(e => e.OnActionBegin, args);
            if (args.Cancel) return;
            TValue saved;
            try
            {
                if (_isAdd)
                {
                    saved = args.Data ?? _editRow;
                    AddToSource(saved);
                }
                else
                {
                    Util.CopyInto(args.Data ?? _editRow, _editOriginal);
                    saved = _editOriginal;
                }
            }
            catch (Exception)
            {
                await Fire(e => e.OnActionFailure, new FailureEventArgs());
                return;
            }
            EndEditing();
            _viewVersion++;
            await Complete(GridAction.Save, saved, saved, action);
        }

        private void AddToSource(TValue item)
        {
            switch (DataSource)
            {
                case IList list when !list.IsReadOnly && !list.IsFixedSize:
                    list.Add(item);
                    break;
                case ICollection<TValue> collection when !collection.IsReadOnly:
                    collection.Add(item);
                    break;
            }
        }

        private async Task CancelEdit()
        {
            if (!_editing) return;
            if (!await Begin(GridAction.Cancel, _editRow, _isAdd ? _editRow : _editOriginal)) return;
            await Fire(e => e.EditCanceled, new EditCanceledEventArgs<TValue>());
            var row = _isAdd ? _editRow : _editOriginal;
            EndEditing();
            await Complete(GridAction.Cancel, row, row);
        }

        private void EndEditing()
        {
            _editing = false; _isAdd = false; _editOriginal = default; _editRow = default; _editErrors.Clear();
        }

        private async Task RequestDelete(TValue row)
        {
            if (row == null || _edit == null || !_edit.AllowDeleting || _editing) return;
            if (_edit.ShowDeleteConfirmDialog)
            {
                _confirmDelete = row; _confirmingDelete = true;
                return;
            }
            await Delete(row);
        }

        private async Task Delete(TValue row)
        {
            _confirmingDelete = false; _confirmDelete = default;
            if (Batch) await Fire(e => e.OnBatchDelete, new BeforeBatchDeleteArgs<TValue>());
            if (!await Begin(GridAction.Delete, row, row)) return;
            switch (DataSource)
            {
                case IList list when !list.IsReadOnly && !list.IsFixedSize:
                    list.Remove(row);
                    break;
                case ICollection<TValue> collection when !collection.IsReadOnly:
                    collection.Remove(row);
                    break;
            }
            if (_hasSelection && ReferenceEquals(_selected, row)) { _selected = default; _hasSelection = false; _selectedIndex = -1; }
            _expanded.Remove(row);
            _viewVersion++;
            await Complete(GridAction.Delete, row, row);
        }

        // ---- toolbar ----

        private static readonly string[] BuiltIns = { "Add", "Edit", "Delete", "Update", "Cancel", "Search", "ColumnChooser" };

        private string GridId => string.IsNullOrEmpty(ID) ? "Grid" : ID;

        private List<(ToolbarItem Item, string BuiltIn)> ToolbarEntries()
        {
            var entries = new List<(ToolbarItem, string)>();
            object source = Toolbar ?? ToolbarItems;
            IEnumerable items = source switch
            {
                null => Array.Empty<object>(),
                string s => new[] { s },
                IEnumerable e => e,
                _ => new[] { source },
            };
            foreach (var obj in items)
            {
                if (obj == null) continue;
                if (obj is string s)
                {
                    var builtIn = BuiltIns.FirstOrDefault(b => string.Equals(b, s, StringComparison.OrdinalIgnoreCase));
                    entries.Add((new ToolbarItem { Text = s, Id = $"{GridId}_{s.ToLowerInvariant()}" }, builtIn));
                }
                else if (obj is ToolbarItem item)
                {
                    entries.Add((item, null));
                }
                else
                {
                    var item2 = new ToolbarItem
                    {
                        Text = Util.ReadString(obj, "Text"),
                        Id = Util.ReadString(obj, "Id"),
                        TooltipText = Util.ReadString(obj, "TooltipText"),
                        PrefixIcon = Util.ReadString(obj, "PrefixIcon"),
                        CssClass = Util.ReadString(obj, "CssClass"),
                        Disabled = Util.GetPath(obj, "Disabled") is true,
                    };
                    entries.Add((item2, null));
                }
            }
            return entries;
        }

        private async Task ToolbarClick(ToolbarItem item, string builtIn)
        {
            await Fire(e => e.OnToolbarClick, new ClickEventArgs { Item = item });
            switch (builtIn)
            {
                case "Add": await StartAdd(); break;
                case "Edit": if (_hasSelection) await BeginEdit(_selected); break;
                case "Delete": if (_hasSelection) await RequestDelete(_selected); break;
                case "Update": await Save(); break;
                case "Cancel": await CancelEdit(); break;
                case "ColumnChooser": _chooserOpen = !_chooserOpen; break;
            }
        }

        private bool BuiltInDisabled(string builtIn) => builtIn switch
        {
            "Add" => _editing || _edit == null || !_edit.AllowAdding,
            "Edit" => _editing || !_hasSelection || _edit == null || !_edit.AllowEditing,
            "Delete" => _editing || !_hasSelection || _edit == null || !_edit.AllowDeleting,
            "Update" or "Cancel" => !_editing,
            _ => false,
        };

        // ---- rendering ----

        private EventCallback Cb(Func<Task> f) => EventCallback.Factory.Create(this, f);
        private EventCallback Cb(System.Action f) => EventCallback.Factory.Create(this, f);
        private EventCallback<ChangeEventArgs> CbChange(Func<ChangeEventArgs, Task> f) => EventCallback.Factory.Create(this, f);
        private EventCallback<ChangeEventArgs> CbChange(Action<ChangeEventArgs> f) => EventCallback.Factory.Create(this, f);

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddMultipleAttributes(1, Util.Attrs(AdditionalAttributes, "class", "id"));
            b.AddAttribute(2, "class", Util.Css(AdditionalAttributes, "sf-grid",
                EnableHover ? "sf-grid-hover" : null,
                AllowTextWrap || _textWrap != null ? "sf-grid-wrap" : null,
                EnableStickyHeader ? "sf-grid-sticky" : null));
            if (!string.IsNullOrEmpty(ID)) b.AddAttribute(3, "id", ID);
            if (!string.IsNullOrEmpty(Width)) b.AddAttribute(4, "style", $"width:{Util.Size(Width)}");
            if (AllowResizing) b.AddAttribute(9, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, StopResize));
            b.OpenComponent<CascadingValue<IGridHost>>(5);
            b.AddComponentParameter(6, "Value", (IGridHost)this);
            b.AddComponentParameter(7, "IsFixed", true);
            b.AddComponentParameter(8, "ChildContent", (RenderFragment)(c =>
            {
                c.AddContent(0, ChildContent);
                c.OpenComponent<Deferred>(1);
                c.AddComponentParameter(2, "ChildContent", (RenderFragment)RenderBody);
                c.CloseComponent();
            }));
            b.CloseComponent();
            b.CloseElement();
        }

        private void RenderBody(RenderTreeBuilder b)
        {
            var view = ComputeView();
            if (SelectedRowIndex != _appliedSelectedRowIndex)
            {
                _appliedSelectedRowIndex = SelectedRowIndex;
                if (SelectedRowIndex >= 0 && SelectedRowIndex < view.PageRows.Count)
                {
                    _selected = view.PageRows[SelectedRowIndex]; _hasSelection = true; _selectedIndex = SelectedRowIndex;
                }
            }
            BindIfChanged(view);
            var columns = VisibleColumns;
            var detail = TemplatesWith(t => t.DetailTemplate)?.DetailTemplate;
            int span = columns.Count + (detail != null ? 1 : 0);

            RenderToolbar(b);
            if (_chooserOpen) RenderColumnChooser(b);
            if (_editing && Mode == EditMode.Dialog) RenderEditDialog(b);
            if (_confirmingDelete) RenderDeleteConfirm(b);

            b.OpenElement(10, "div");
            b.AddAttribute(11, "class", "sf-grid-content");
            if (!string.IsNullOrEmpty(Height)) b.AddAttribute(12, "style", $"height:{Util.Size(Height)};overflow:auto");
            b.OpenElement(13, "table");
            b.AddAttribute(14, "class", "sf-grid-table");
            if (AllowResizing) b.AddAttribute(15, "style", "table-layout:fixed");

            // header
            b.OpenElement(20, "thead");
            b.OpenElement(21, "tr");
            if (detail != null)
            {
                b.OpenElement(22, "th");
                b.AddAttribute(23, "class", "sf-detail-header");
                b.CloseElement();
            }
            foreach (var col in columns)
            {
                b.OpenElement(24, "th");
                b.AddMultipleAttributes(25, Util.Attrs(col.CustomAttributes?.AsReadOnly(), "class"));
                b.AddAttribute(26, "class", Util.Css(col.CustomAttributes?.AsReadOnly(), "sf-header", col.AlignClass));
                var width = WidthOf(col);
                if (!string.IsNullOrEmpty(width)) b.AddAttribute(27, "style", $"width:{Util.Size(width)}" + (AllowResizing ? ";position:relative" : ""));
                if (AllowSorting && !string.IsNullOrEmpty(col.Field))
                {
                    var sortCol = col;
                    b.AddAttribute(28, "onclick", Cb(() => Sort(sortCol)));
                    var dir = Sorts.FirstOrDefault(s => s.Field == col.Field);
                    if (dir.Field != null)
                        b.AddAttribute(29, "aria-sort", dir.Direction == SortDirection.Descending ? "descending" : "ascending");
                }
                if (col.Type == ColumnType.CheckBox && string.IsNullOrEmpty(col.Field) && col.HeaderText == null)
                    b.AddContent(30, "");
                else
                    b.AddContent(31, col.Header);
                var sort = Sorts.FirstOrDefault(s => s.Field == col.Field);
                if (sort.Field != null && col.Field != null)
                    b.AddContent(32, sort.Direction == SortDirection.Descending ? " ▼" : " ▲");
                if (AllowResizing)
                {
                    var resized = col;
                    b.OpenElement(33, "span");
                    b.AddAttribute(34, "class", "sf-resize-handle");
                    b.AddAttribute(35, "style", "position:absolute;top:0;right:0;bottom:0;width:6px;cursor:col-resize");
                    b.AddAttribute(36, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, e => StartResize(resized, e)));
                    b.AddEventStopPropagationAttribute(37, "onclick", true);
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();
            if (AllowFiltering) RenderFilterRow(b, columns, detail != null);
            b.CloseElement();

            // body
            b.OpenElement(40, "tbody");
            if (_editing && _isAdd && Mode != EditMode.Dialog) RenderInlineEdit(b, span);
            if (view.PageRows.Count == 0 && !(_editing && _isAdd))
            {
                b.OpenElement(41, "tr");
                b.AddAttribute(42, "class", "sf-empty-row");
                b.OpenElement(43, "td");
                b.AddAttribute(44, "colspan", Math.Max(1, span));
                if (TemplatesWith(t => t.EmptyRecordTemplate) is { } empty)
                    b.AddContent(45, empty.EmptyRecordTemplate(new EmptyRecordTemplateContext()));
                else
                    b.AddContent(46, "No records to display");
                b.CloseElement();
                b.CloseElement();
            }
            var groups = GroupFields;
            object[] lastKeys = null;
            for (int i = 0; i < view.PageRows.Count; i++)
            {
                var row = view.PageRows[i];
                if (groups.Length > 0)
                {
                    var keys = groups.Select(g => Util.GetPath(row, g)).ToArray();
                    for (int level = 0; level < groups.Length; level++)
                    {
                        // Captions here are plain rows that cannot collapse their group, unlike
                        // Syncfusion's group captions.
                        if (lastKeys != null && Enumerable.Range(0, level + 1).All(l => Equals(lastKeys[l], keys[l]))) continue;
                        RenderCaption(b, groups[level], keys[level], span, view.All);
                    }
                    lastKeys = keys;
                }
                if (_editing && !_isAdd && Mode != EditMode.Dialog && ReferenceEquals(row, _editOriginal))
                {
                    RenderInlineEdit(b, span);
                    continue;
                }
                RenderRow(b, row, i, columns, detail);
                if (detail != null && _expanded.Contains(row))
                {
                    b.OpenElement(60, "tr");
                    b.AddAttribute(61, "class", "sf-detail-row");
                    b.OpenElement(62, "td");
                    b.AddAttribute(63, "colspan", span);
                    b.AddContent(64, detail(row));
                    b.CloseElement();
                    b.CloseElement();
                }
            }
            b.CloseElement();
            b.CloseElement(); // table
            b.CloseElement(); // content div

            if (AllowPaging) RenderPager(b, view);
        }

        private void RenderCaption(RenderTreeBuilder b, string field, object key, int span, List<TValue> all)
        {
            var col = ColumnOf(field);
            b.OpenElement(0, "tr");
            b.AddAttribute(1, "class", "sf-group-caption");
            b.OpenElement(2, "td");
            b.AddAttribute(3, "colspan", Math.Max(1, span));
            var header = col?.Header ?? field;
            if (_groupSettings?.CaptionTemplate != null)
            {
                b.AddContent(4, _groupSettings.CaptionTemplate(new CaptionTemplateContext { HeaderText = header, Key = key }));
            }
            else
            {
                int count = all.Count(r => Equals(Util.GetPath(r, field), key));
                b.AddContent(5, $"{header}: {Util.Str(key)} ({count})");
            }
            b.CloseElement();
            b.CloseElement();
        }

        private void RenderRow(RenderTreeBuilder b, TValue row, int index, List<ColumnModel> columns, RenderFragment<object> detail)
        {
            bool selected = _hasSelection && ReferenceEquals(row, _selected);
            _rowClasses.TryGetValue(row, out var extra);
            b.OpenElement(0, "tr");
            b.AddAttribute(1, "class", string.Join(" ", new[] { "sf-row", selected ? "sf-selected" : null }
                .Concat(extra ?? Enumerable.Empty<string>()).Where(c => c != null)));
            b.AddAttribute(2, "aria-selected", selected ? "true" : "false");
            if (RowHeight > 0) b.AddAttribute(3, "style", $"height:{RowHeight.ToString(System.Globalization.CultureInfo.InvariantCulture)}px");
            b.AddAttribute(4, "onclick", Cb(() => ClickRow(row, index)));
            b.AddAttribute(5, "ondblclick", Cb(() => DoubleClickRow(row, index)));
            if (detail != null)
            {
                b.OpenElement(6, "td");
                b.AddAttribute(7, "class", "sf-detail-toggle");
                b.OpenElement(8, "button");
                b.AddAttribute(9, "type", "button");
                b.AddAttribute(10, "aria-expanded", _expanded.Contains(row) ? "true" : "false");
                b.AddAttribute(11, "onclick", Cb(() => ToggleDetail(row)));
                b.AddEventStopPropagationAttribute(12, "onclick", true);
                b.AddContent(13, _expanded.Contains(row) ? "▾" : "▸");
                b.CloseElement();
                b.CloseElement();
            }
            foreach (var col in columns)
            {
                b.OpenElement(20, "td");
                b.AddMultipleAttributes(21, Util.Attrs(col.CustomAttributes?.AsReadOnly(), "class"));
                b.AddAttribute(22, "class", Util.Css(col.CustomAttributes?.AsReadOnly(), "sf-cell", col.AlignClass));
                if (col.Template != null)
                {
                    b.AddContent(23, col.Template(row));
                }
                else if (col.Type == ColumnType.CheckBox || col.Raw(row) is bool)
                {
                    // Ticking the select column only changes the tick list and raises no
                    // RowSelected or RowDeselected event. Syncfusion raises those for checkbox
                    // selection too. Without CheckboxOnly the box only mirrors the clicked-row
                    // selection.
                    bool isSelectColumn = col.Type == ColumnType.CheckBox && string.IsNullOrEmpty(col.Field);
                    b.OpenElement(24, "input");
                    b.AddAttribute(25, "type", "checkbox");
                    b.AddAttribute(26, "checked", isSelectColumn ? (CheckboxOnly ? _ticked.Contains(row) : selected) : col.Raw(row) is true);
                    if (!isSelectColumn) b.AddAttribute(27, "disabled", true);
                    else if (CheckboxOnly) b.AddAttribute(27, "onchange", CbChange(e => { if (!_ticked.Remove(row)) _ticked.Add(row); }));
                    b.CloseElement();
                }
                else
                {
                    b.AddContent(28, col.Text(row));
                }
                b.CloseElement();
            }
            b.CloseElement();
        }

        private void RenderFilterRow(RenderTreeBuilder b, List<ColumnModel> columns, bool hasDetail)
        {
            b.OpenElement(0, "tr");
            b.AddAttribute(1, "class", "sf-filter-row");
            if (hasDetail) { b.OpenElement(2, "th"); b.CloseElement(); }
            foreach (var col in columns)
            {
                b.OpenElement(3, "th");
                b.AddAttribute(4, "class", "sf-filter-cell");
                if (col.AllowFiltering && !string.IsNullOrEmpty(col.Field))
                {
                    var c = col;
                    if (col.FilterTemplate != null && !col.IsForeign)
                    {
                        // A column's own filter UI; it filters by itself (e.g. through the Query).
                        b.AddContent(5, col.FilterTemplate(new FilterItemTemplateContext()));
                    }
                    else
                    {
                        b.OpenElement(6, "input");
                        b.AddAttribute(7, "type", "text");
                        b.AddAttribute(8, "class", "sf-filter-input");
                        b.AddAttribute(9, "aria-label", $"Filter {col.Header}");
                        b.AddAttribute(10, "value", _textFilters.TryGetValue(col, out var t) ? t : "");
                        b.AddAttribute(11, "onchange", CbChange(e => SetTextFilter(c, e.Value?.ToString())));
                        b.CloseElement();
                        var itemTemplate = col.FilterItemTemplate ?? (col.IsForeign ? col.FilterTemplate : null);
                        if (itemTemplate != null) RenderValueList(b, col, itemTemplate);
                    }
                }
                b.CloseElement();
            }
            b.CloseElement();
        }

        /// <summary>A list of the column's distinct values, each shown through the item template, to tick.</summary>
        private void RenderValueList(RenderTreeBuilder b, ColumnModel col, RenderFragment<object> itemTemplate)
        {
            var distinct = new List<(string Key, object Value, TValue Row)>();
            var seen = new HashSet<string>();
            foreach (var row in QueriedRows())
            {
                var v = col.Raw(row);
                if (v == null) continue;
                var k = Util.Str(v);
                if (seen.Add(k)) distinct.Add((k, v, row));
            }
            _valueFilters.TryGetValue(col, out var ticked);
            b.OpenElement(0, "details");
            b.AddAttribute(1, "class", "sf-filter-values");
            b.OpenElement(2, "summary");
            b.AddContent(3, ticked?.Count > 0 ? $"({ticked.Count})" : "…");
            b.CloseElement();
            foreach (var (key, value, row) in distinct)
            {
                var k = key;
                bool on = ticked?.Contains(key) == true;
                b.OpenElement(4, "label");
                b.AddAttribute(5, "class", "sf-filter-value");
                b.OpenElement(6, "input");
                b.AddAttribute(7, "type", "checkbox");
                b.AddAttribute(8, "checked", on);
                b.AddAttribute(9, "onchange", CbChange(e => ToggleValueFilter(col, k, e.Value is true)));
                b.CloseElement();
                b.AddContent(10, itemTemplate(new FilterItemTemplateContext { Value = value, Record = row }));
                b.CloseElement();
            }
            b.CloseElement();
        }

        private void RenderToolbar(RenderTreeBuilder b)
        {
            if (TemplatesWith(t => t.ToolbarTemplate) is { } toolbar)
            {
                b.OpenElement(0, "div");
                b.AddAttribute(1, "class", "sf-grid-toolbar");
                b.AddContent(2, toolbar.ToolbarTemplate(this));
                b.CloseElement();
                // Toolbar items given beside the template (the built-in Add, Edit, ...) follow it.
                if (ToolbarEntries().Count == 0) return;
            }
            var entries = ToolbarEntries();
            if (entries.Count == 0) return;
            b.OpenElement(3, "div");
            b.AddAttribute(4, "class", "sf-grid-toolbar");
            b.AddAttribute(5, "role", "toolbar");
            foreach (var (item, builtIn) in entries)
            {
                if (builtIn == "Search")
                {
                    b.OpenElement(6, "input");
                    b.AddAttribute(7, "type", "search");
                    b.AddAttribute(8, "class", "sf-grid-search");
                    b.AddAttribute(9, "placeholder", "Search");
                    b.AddAttribute(10, "id", item.Id);
                    b.AddAttribute(11, "value", _searchText);
                    b.AddAttribute(12, "onchange", CbChange(e => SearchAsync(e.Value?.ToString())));
                    b.CloseElement();
                    continue;
                }
                var it = item; var bi = builtIn;
                b.OpenElement(13, "button");
                b.AddAttribute(14, "type", "button");
                b.AddAttribute(15, "class", string.Join(" ", new[] { "sf-toolbar-item", item.CssClass, item.PrefixIcon }.Where(s => !string.IsNullOrEmpty(s))));
                b.AddAttribute(16, "id", item.Id);
                b.AddAttribute(17, "title", item.TooltipText ?? item.Text);
                b.AddAttribute(18, "disabled", item.Disabled || (builtIn != null && BuiltInDisabled(builtIn)));
                b.AddAttribute(19, "onclick", Cb(() => ToolbarClick(it, bi)));
                b.AddContent(20, item.Text);
                b.CloseElement();
            }
            b.CloseElement();
        }

        private void RenderColumnChooser(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "sf-column-chooser");
            foreach (var col in Columns.Where(c => !string.IsNullOrEmpty(c.HeaderText) || !string.IsNullOrEmpty(c.Field)))
            {
                var c = col;
                b.OpenElement(2, "label");
                b.OpenElement(3, "input");
                b.AddAttribute(4, "type", "checkbox");
                b.AddAttribute(5, "checked", IsVisible(col));
                b.AddAttribute(6, "onchange", CbChange(e => { _visibility[c] = e.Value is true; }));
                b.CloseElement();
                b.AddContent(7, col.Header);
                b.CloseElement();
            }
            b.CloseElement();
        }

        private void RenderDeleteConfirm(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "sf-grid-confirm");
            b.AddAttribute(2, "role", "alertdialog");
            b.OpenElement(3, "p");
            b.AddContent(4, "Are you sure you want to delete the record?");
            b.CloseElement();
            var row = _confirmDelete;
            b.OpenElement(5, "button");
            b.AddAttribute(6, "type", "button");
            b.AddAttribute(7, "onclick", Cb(() => Delete(row)));
            b.AddContent(8, "OK");
            b.CloseElement();
            b.OpenElement(9, "button");
            b.AddAttribute(10, "type", "button");
            b.AddAttribute(11, "onclick", Cb(() => { _confirmingDelete = false; _confirmDelete = default; }));
            b.AddContent(12, "Cancel");
            b.CloseElement();
            b.CloseElement();
        }

        private void RenderEditDialog(RenderTreeBuilder b)
        {
            // A plain div stands in for the edit dialog, with no overlay blocking the page behind
            // it, unlike Syncfusion's modal dialog.
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "sf-grid-dialog");
            b.AddAttribute(2, "role", "dialog");
            b.AddAttribute(3, "aria-modal", "true");
            b.OpenElement(4, "div");
            b.AddAttribute(5, "class", "sf-dialog-header");
            if (_edit?.HeaderTemplate != null) b.AddContent(6, _edit.HeaderTemplate(_editRow));
            else b.AddContent(7, _isAdd ? "Add record" : "Edit record");
            b.CloseElement();
            b.OpenElement(8, "div");
            b.AddAttribute(9, "class", "sf-dialog-content");
            RenderEditForm(b);
            b.CloseElement();
            b.CloseElement();
        }

        private void RenderInlineEdit(RenderTreeBuilder b, int span)
        {
            b.OpenElement(0, "tr");
            b.AddAttribute(1, "class", "sf-edit-row");
            b.OpenElement(2, "td");
            b.AddAttribute(3, "colspan", Math.Max(1, span));
            RenderEditForm(b);
            b.CloseElement();
            b.CloseElement();
        }

        private IEnumerable<ColumnModel> EditableColumns() => Columns.Where(c =>
            !string.IsNullOrEmpty(c.Field) && c.AllowEditing && IsVisible(c) && !(_isAdd && c.IsIdentity));

        private void RenderEditForm(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "sf-edit-form");
            if (_edit?.Template != null)
            {
                b.AddContent(2, _edit.Template(_editRow));
            }
            else
            {
                foreach (var col in EditableColumns())
                {
                    b.OpenElement(3, "div");
                    b.AddAttribute(4, "class", "sf-edit-field");
                    b.OpenElement(5, "label");
                    b.AddContent(6, col.Header);
                    b.AddContent(7, " ");
                    if (col.EditTemplate != null) b.AddContent(8, col.EditTemplate(_editRow));
                    else if (col.IsPrimaryKey && !_isAdd) b.AddContent(9, col.Text(_editRow));
                    else RenderEditor(b, col);
                    b.CloseElement();
                    b.CloseElement();
                }
            }
            foreach (var error in _editErrors)
            {
                b.OpenElement(10, "div");
                b.AddAttribute(11, "class", "sf-edit-error");
                b.AddAttribute(12, "role", "alert");
                b.AddContent(13, error);
                b.CloseElement();
            }
            b.OpenElement(14, "div");
            b.AddAttribute(15, "class", "sf-edit-buttons");
            b.OpenElement(16, "button");
            b.AddAttribute(17, "type", "button");
            b.AddAttribute(18, "class", "sf-edit-save");
            b.AddAttribute(19, "onclick", Cb(Save));
            b.AddContent(20, "Save");
            b.CloseElement();
            b.OpenElement(21, "button");
            b.AddAttribute(22, "type", "button");
            b.AddAttribute(23, "class", "sf-edit-cancel");
            b.AddAttribute(24, "onclick", Cb(CancelEdit));
            b.AddContent(25, "Cancel");
            b.CloseElement();
            b.CloseElement();
            b.CloseElement();
        }

        /// <summary>One input for a column, chosen by the type of the row's property.</summary>
        private void RenderEditor(RenderTreeBuilder b, ColumnModel col)
        {
            var row = _editRow;
            var value = col.Raw(row);
            // The editor follows the property's type, and of the column's EditType only
            // DropDownEdit is honoured. Syncfusion picks its numeric, date, date-time and checkbox
            // editors from EditType.
            var type = Util.PathType(typeof(TValue), col.Field) ?? value?.GetType() ?? typeof(string);
            var core = Nullable.GetUnderlyingType(type) ?? type;
            void SetValue(object v) => Util.SetPath(row, col.Field, v);

            if (col.ForeignData != null && (col.IsForeign || col.EditType == EditType.DropDownEdit))
            {
                var keyField = col.ForeignKeyField ?? col.Field;
                var textField = col.ForeignKeyValue ?? keyField;
                b.OpenElement(0, "select");
                b.AddAttribute(1, "onchange", CbChange(e => SetValue(e.Value?.ToString())));
                b.OpenElement(2, "option");
                b.AddAttribute(3, "value", "");
                b.CloseElement();
                foreach (var item in col.ForeignData)
                {
                    var key = Util.Str(Util.GetPath(item, keyField));
                    b.OpenElement(4, "option");
                    b.AddAttribute(5, "value", key);
                    b.AddAttribute(6, "selected", key == Util.Str(value));
                    b.AddContent(7, Util.Str(Util.GetPath(item, textField)));
                    b.CloseElement();
                }
                b.CloseElement();
                return;
            }
            if (core == typeof(bool))
            {
                b.OpenElement(10, "input");
                b.AddAttribute(11, "type", "checkbox");
                b.AddAttribute(12, "checked", value is true);
                b.AddAttribute(13, "onchange", CbChange(e => SetValue(e.Value is true)));
                b.CloseElement();
                return;
            }
            if (core.IsEnum || col.EditType == EditType.DropDownEdit)
            {
                var options = core.IsEnum
                    ? Enum.GetNames(core).ToList()
                    : QueriedRows().Select(r => Util.Str(col.Raw(r))).Distinct().ToList();
                b.OpenElement(20, "select");
                b.AddAttribute(21, "onchange", CbChange(e => SetValue(e.Value?.ToString())));
                b.OpenElement(22, "option");
                b.AddAttribute(23, "value", "");
                b.CloseElement();
                foreach (var o in options)
                {
                    b.OpenElement(24, "option");
                    b.AddAttribute(25, "value", o);
                    b.AddAttribute(26, "selected", o == Util.Str(value));
                    b.AddContent(27, o);
                    b.CloseElement();
                }
                b.CloseElement();
                return;
            }
            string inputType = "text";
            string text = Util.Str(value);
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            if (core == typeof(int) || core == typeof(long) || core == typeof(short) || core == typeof(byte)
                || core == typeof(double) || core == typeof(float) || core == typeof(decimal))
            {
                inputType = "number";
                text = value == null ? "" : Convert.ToString(value, inv);
            }
            else if (core == typeof(DateTime) || core == typeof(DateTimeOffset))
            {
                bool withTime = col.Format?.IndexOfAny(new[] { 'H', 'h', 'm' }) >= 0;
                inputType = withTime ? "datetime-local" : "date";
                var dt = value is DateTimeOffset dto ? dto.DateTime : value as DateTime?;
                text = dt?.ToString(withTime ? "yyyy-MM-ddTHH:mm" : "yyyy-MM-dd", inv) ?? "";
            }
            else if (core == typeof(DateOnly))
            {
                inputType = "date";
                text = (value as DateOnly?)?.ToString("yyyy-MM-dd", inv) ?? "";
            }
            b.OpenElement(30, "input");
            b.AddAttribute(31, "type", inputType);
            if (inputType == "number") b.AddAttribute(32, "step", "any");
            b.AddAttribute(33, "value", text);
            b.AddAttribute(34, "onchange", CbChange(e => SetValue(e.Value?.ToString())));
            b.CloseElement();
        }

        private void RenderPager(RenderTreeBuilder b, View view)
        {
            // Only previous and next buttons are rendered, whereas Syncfusion's pager lists page
            // numbers and has first and last page buttons.
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "sf-pager");
            b.OpenElement(2, "button");
            b.AddAttribute(3, "type", "button");
            b.AddAttribute(4, "disabled", _page <= 1);
            b.AddAttribute(5, "aria-label", "Previous page");
            b.AddAttribute(6, "onclick", Cb(() => GoToPage(_page - 1)));
            b.AddContent(7, "‹");
            b.CloseElement();
            b.OpenElement(8, "span");
            b.AddContent(9, $"{_page} / {view.PageCount} ({view.All.Count})");
            b.CloseElement();
            b.OpenElement(10, "button");
            b.AddAttribute(11, "type", "button");
            b.AddAttribute(12, "disabled", _page >= view.PageCount);
            b.AddAttribute(13, "aria-label", "Next page");
            b.AddAttribute(14, "onclick", Cb(() => GoToPage(_page + 1)));
            b.AddContent(15, "›");
            b.CloseElement();
            b.CloseElement();
        }
    }
}
