// Stand-in for Syncfusion Blazor (not available here): the grid's enums, helper classes and event
// argument classes, with the members the project uses.
using System.Text.Json.Serialization;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>Kind of grid action reported by OnActionBegin / OnActionComplete.</summary>
    public enum Action
    {
        Add,
        BeginEdit,
        Cancel,
        CellSelected,
        Delete,
        Refresh,
        RowSelected,
        Save,
        Searching,
        Filtering,
        Sorting,
        Paging,
    }

    public enum EditMode
    {
        Normal,
        Dialog,
        Batch,
    }

    public enum TextAlign
    {
        Left,
        Right,
        Center,
        Justify,
    }

    public enum FilterType
    {
        Menu,
        Excel,
        CheckBox,
    }

    public enum SelectionMode
    {
        Row,
        Cell,
    }

    public enum SelectionType
    {
        Single,
    }

    public enum CellSelectionMode
    {
        Box,
    }

    /// <summary>Column kind; 0 (no name) means a plain value column.</summary>
    public enum ColumnType
    {
        CheckBox = 1,
        Date = 2,
    }

    public enum EditType
    {
        DefaultEdit,
        DropDownEdit,
    }

    public enum WrapMode
    {
        Content,
    }

    /// <summary>Stored in user profiles as a string; the numbers are kept as Ascending=0, Descending=1.</summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum SortDirection
    {
        Ascending,
        Descending,
        None,
    }

    /// <summary>Filter kind of one column.</summary>
    public class FilterSettings
    {
        public FilterType Type { get; set; }
    }

    /// <summary>Checks made on a column's value before an edit is saved.</summary>
    public class ValidationRules
    {
        public bool Required { get; set; }
    }

    /// <summary>Settings of the edit dialog (the project sets none that this stand-in reads).</summary>
    public class DialogSettings
    {
    }

    /// <summary>Context of a filter item template: one distinct value of the column and a row having it.</summary>
    public class FilterItemTemplateContext
    {
        public object Value { get; set; }
        public object Record { get; set; }
    }

    /// <summary>Context of a group caption template.</summary>
    public class CaptionTemplateContext
    {
        public string HeaderText { get; set; }
        public object Key { get; set; }
    }

    /// <summary>Context of the template shown when the grid has no rows.</summary>
    public class EmptyRecordTemplateContext
    {
    }

    /// <summary>One filter condition. Stored in user profiles through System.Text.Json.</summary>
    public class PredicateModel<T>
    {
        public string Field { get; set; }
        public string Operator { get; set; }
        public T Value { get; set; }
        public string Predicate { get; set; }
        public bool MatchCase { get; set; }
        public bool IgnoreAccent { get; set; }
        public object ActualValue { get; set; }
        public string Uid { get; set; }
    }

    /// <summary>A search as stored in user profiles.</summary>
    public class SearchedEventArgs
    {
        public string SearchText { get; set; }
    }

    // ---- event arguments ----

    public class ActionEventArgs<T>
    {
        public Syncfusion.Blazor.Grids.Action RequestType { get; set; }
        /// <summary>"Add" or "Edit" when RequestType is Save.</summary>
        public string Action { get; set; }
        public T Data { get; set; }
        public T RowData { get; set; }
        public bool Cancel { get; set; }
    }

    public class RecordClickEventArgs<T>
    {
        public T RowData { get; set; }
        public int RowIndex { get; set; }
    }

    public class RecordDoubleClickEventArgs<T>
    {
        public T RowData { get; set; }
        public int RowIndex { get; set; }
    }

    public class RowDataBoundEventArgs<T>
    {
        public T Data { get; set; }
        public RowClasses Row { get; } = new RowClasses();

        /// <summary>The row element: classes added here are put on the row's &lt;tr&gt;.</summary>
        public sealed class RowClasses
        {
            internal readonly List<string> Classes = new();

            public void AddClass(string[] classNames)
            {
                if (classNames != null) Classes.AddRange(classNames.Where(c => !string.IsNullOrWhiteSpace(c)));
            }
        }
    }

    public class FilteredEventArgs
    {
        public List<PredicateModel<object>> FilterPredicates { get; set; }
    }

    public class RowSelectEventArgs<T>
    {
        public T Data { get; set; }
        public int RowIndex { get; set; }
    }

    public class RowDeselectEventArgs<T>
    {
        public T Data { get; set; }
        public int RowIndex { get; set; }
    }

    public class QueryCellInfoEventArgs<T> { }

    public class BeforeDataBoundArgs<T> { }

    public class FilteringEventArgs { }

    public class SortingEventArgs { }

    public class GroupedEventArgs { }

    public class FailureEventArgs { }

    public class ResizeArgs { }

    public class CellEditArgs<T> { }

    public class BeforeBatchAddArgs<T> { }

    public class BeforeBatchSaveArgs<T> { }

    public class BeforeBatchDeleteArgs<T> { }

    public class EditCanceledEventArgs<T> { }

    public class CellDeselectEventArgs<T> { }

    public class DetailsExpandedEventArgs<T> { }

    public class DetailsExpandingEventArgs<T> { }

    public class DetailsCollapsedEventArgs<T> { }
}
