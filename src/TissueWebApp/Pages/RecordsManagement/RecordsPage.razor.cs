/*
 * Renders the records page as a hand-built Blazor render tree and picks one of three layouts from
 * pageStatus. The list layout is a searchable, filterable record grid with a preview pane. The
 * new-record layout is a bare form editor. The opened-record layout is a dashboard with forms,
 * editor, attachments, signatures and modal dialogs. Everything shown is read from page fields at
 * render time. Buttons, menus and grid events are wired through EventCallback.Factory to page
 * handlers, so a handler changes those fields and the next render shows the result. Component
 * references are captured into fields so handlers can reach the Syncfusion components. The record
 * grid's columns are rebuilt from the XML in GridCustomColumns on every render.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Xml;

using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;
using PelleNia.Tissue.TissueServer.TissueServerAuditingClassLibrary;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;

using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Layouts;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    /// <summary>
    /// The route template has no parameters, so the page is always reached at /records. What it
    /// shows is decided by page state such as pageStatus and RecordTypeId.
    /// </summary>
    [Route("/records")]
    public class RecordsPage : RecordsBase
    {
        /// <summary>
        /// Captions, tooltips and dialog texts that go through StrRec are looked up by key.
        /// LocalizedString.Value falls back to the key name when no resource is found, so a
        /// misspelt key shows up as raw text instead of failing. The German literals elsewhere in
        /// this page do not go through localization at all.
        /// </summary>
        [Inject]
        private IStringLocalizer<StringResources> StrRec { get; set; }

        /// <summary>
        /// Blazor fills [Inject] properties, private ones included, after the component is
        /// constructed and before its lifecycle methods run. None of these services can be used
        /// from a constructor.
        /// </summary>
        [Inject]
        private HttpClient Http { get; set; }

        [Inject]
        private NavigationManager Navigation { get; set; }

        /// <summary>
        /// Hand-written render tree for the records page. The integer passed to each builder call
        /// is a sequence number. Blazor diffs renders by these numbers, so each call site keeps its
        /// own fixed number. Reusing a number, or renumbering one branch without the others, can
        /// make the diff match the wrong frames and reuse component state across them. The page has
        /// three modes, selected by pageStatus: 1 shows the record list, 2 shows the form for a new
        /// record, and 3 shows an opened record with its forms, attachments, signatures and
        /// dialogs.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // AddMarkupContent writes its string as raw HTML with no encoding, so this block
            // reaches the browser as a real style element on every render. The CSS targets the
            // element whose id is dropDownButtonCaption.
            builder.AddMarkupContent(0, "<style>\r\n    #dropDownButtonCaption {\r\n        font-size: 14pt;\r\n    }\r\n</style>\r\n\r\n");
            // The header table renders in every mode, before any mode check. Its left cell holds
            // the heading and its right cell the record navigation buttons. The CloseElement calls
            // further down must match these opens one for one, or every later frame ends up nested
            // in the wrong parent.
            builder.OpenElement(1, "table");
            builder.AddAttribute(2, "class", "PageHeaderTable");
            builder.OpenElement(3, "tr");
            builder.OpenElement(4, "td");
            builder.OpenElement(5, "h3");
            builder.AddAttribute(6, "class", "sectionHeader");
            // AddContent renders the title as encoded text, so angle brackets in the string appear
            // literally rather than as markup.
            builder.AddContent(7, BuildTitleString());
            builder.CloseElement();
            builder.CloseElement();
            // Whitespace frames like this one only add spacing between elements. They still carry
            // their own sequence numbers and take part in the diff like any other frame.
            builder.AddMarkupContent(8, "\r\n        ");
            builder.OpenElement(9, "td");
            builder.AddAttribute(10, "class", "PageHeaderTableRight");
            // The previous/next record buttons exist only while a record is open.
            if (pageStatus == (int)PageStatusEnum.initial)
            {
                // The two arrow buttons call OnPrevButtonClick and OnNextButtonClick. Their
                // reference captures store the instances in btnPrevRecord and btnNextRecord once
                // rendered. While no record is open the buttons are not in the tree, and Blazor
                // does not reset those fields, so they keep the instance they last held.
                builder.OpenComponent<SfButton>(11);
                builder.AddComponentParameter(12, "id", "prevRecord");
                builder.AddComponentParameter(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnPrevButtonClick));
                // AddContent encodes its text, so "<<" and ">>" show as arrow characters instead
                // of being parsed as tags.
                builder.AddAttribute(14, "ChildContent", (RenderFragment)(content => content.AddContent(15, "<<")));
                builder.AddComponentReferenceCapture(16, value => btnPrevRecord = (SfButton)value);
                builder.CloseComponent();
                builder.AddMarkupContent(17, "\r\n                ");
                builder.OpenComponent<SfButton>(18);
                builder.AddComponentParameter(19, "id", "nextRecord");
                builder.AddComponentParameter(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnNextButtonClick));
                builder.AddAttribute(21, "ChildContent", (RenderFragment)(content => content.AddContent(22, ">>")));
                builder.AddComponentReferenceCapture(23, value => btnNextRecord = (SfButton)value);
                builder.CloseComponent();
            }
            // These three calls close the right cell, the row and the header table, in that order,
            // which balances the three opens before the title cell.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // The mode tests are separate ifs, not an else-if chain. pageStatus holds one value at
            // a time, so at most one mode block renders. A value that matches none of the three
            // tested PageStatusEnum members leaves only the header table on the page.
            if (pageStatus == (int)PageStatusEnum.list)
            {
                // A null AllRecordsOfType means the list has not been loaded and only the loading
                // text shows. A loaded but empty list is not null, so it goes on to the grid,
                // which then renders with no rows.
                if (AllRecordsOfType == null)
                {
                    builder.AddMarkupContent(24, "<p><em>Lade Akten ...</em></p>");
                }
                else
                {
                    // While the grid has data but is still hidden, the loading text is shown as
                    // well. The grid div is still emitted with visibility:hidden. This keeps the
                    // component mounted and sized, so it can bind before it is revealed.
                    if (gridLoadedVisibiltyValue == "hidden")
                    {
                        // gridLoadedVisibiltyValue is compared as a literal string, so it must be
                        // exactly "hidden" for this text to appear. The same value is written
                        // straight into the CSS visibility property below, so it must also be
                        // valid CSS such as "hidden" or "visible".
                        builder.AddMarkupContent(25, "<p><em>Lade Akten ...</em></p>");
                    }
                    builder.OpenElement(26, "div");
                    // The fixed 720px height reserves the grid area even while it is hidden.
                    builder.AddAttribute(27, "style", "height:720px;visibility:" + gridLoadedVisibiltyValue + ";");
                    // The warning banner is always part of the tree and is switched through its
                    // Visible parameter. Showing or hiding it therefore does not add or remove
                    // frames before the grid.
                    builder.OpenComponent<SfMessage>(28);
                    builder.AddComponentParameter(29, "Severity", MessageSeverity.Warning);
                    // The warning is shown when the query matched more records than the list can
                    // display.
                    builder.AddComponentParameter(30, "Visible", showRecordCountWarning);
                    builder.AddAttribute(31, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(32, "Die Datenbank enhält mehr Datensätze entsprechend der Suchparameter als anzeigt werden können. Verfeinern Sie Ihre Suche, um die restlichen Datensätze angezeigt zu bekommen.")));
                    builder.CloseComponent();
                    builder.AddMarkupContent(33, "\r\n        ");

                    // The grid's item type is Record, so every column template below receives a
                    // Record as its context object. DataSource takes the loaded list as it is.
                    // Sorting, Excel filtering and toolbar search are done by the grid over that
                    // list, and GridQuery is passed as the extra query the grid applies.
                    builder.OpenComponent<SfGrid<Record>>(34);
                    // RowHeight sets each record row to 25 pixels. The literal is written as 25d
                    // because the parameter is a double.
                    builder.AddComponentParameter(35, "RowHeight", 25d);
                    builder.AddComponentParameter(36, "AllowFiltering", true);
                    builder.AddComponentParameter(37, "Query", GridQuery);
                    builder.AddComponentParameter(38, "AllowSorting", true);
                    builder.AddComponentParameter(39, "DataSource", AllRecordsOfType);
                    // SelectedRowIndex is passed in from state, so re-rendering restores the
                    // highlighted row.
                    builder.AddComponentParameter(40, "SelectedRowIndex", selectedRowIndexRecords);
                    builder.AddComponentParameter(41, "AllowSelection", true);
                    // Paging is off, so every loaded record is in one scrolling grid. The number
                    // of rows is limited upstream, which is why the count warning above exists.
                    builder.AddComponentParameter(42, "AllowPaging", false);
                    builder.AddComponentParameter(43, "AllowResizing", true);
                    builder.AddComponentParameter(44, "EnableHover", true);
                    builder.AddComponentParameter(45, "data-enable-hover", "true");
                    builder.AddComponentParameter(46, "Width", "100%");
                    // The grid's configuration arrives as child components in nested
                    // RenderFragments: events, search settings, filter settings, sort settings,
                    // columns and the toolbar template. Each reads its own parameters and
                    // registers them with the parent grid.
                    builder.AddAttribute(47, "ChildContent", (RenderFragment)(grid =>
                    {
                        // The grid's events go to page handlers. These cover action begin and
                        // complete, filtering before and after it applies, column resizing start
                        // and stop, toolbar clicks, data binding and each row's data binding. A
                        // row click calls PreviewRecord and a double click calls OpenRecord.
                        grid.OpenComponent<GridEvents<Record>>(48);
                        grid.AddComponentParameter(49, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<Record>>(this, OnGridActionBegin));
                        grid.AddComponentParameter(50, "OnActionComplete", EventCallback.Factory.Create<ActionEventArgs<Record>>(this, OnGridActionComplete));
                        grid.AddComponentParameter(51, "Filtering", EventCallback.Factory.Create<FilteringEventArgs>(this, Filterin));
                        grid.AddComponentParameter(52, "Filtered", EventCallback.Factory.Create<FilteredEventArgs>(this, OnFilterApplied));
                        grid.AddComponentParameter(53, "OnResizeStart", EventCallback.Factory.Create<ResizeArgs>(this, OnResizeStart));
                        grid.AddComponentParameter(54, "ResizeStopped", EventCallback.Factory.Create<ResizeArgs>(this, OnResizeStop));
                        // The grid's own OnToolbarClick and the Clicked event of the SfToolbar in
                        // the toolbar template both lead to ToolbarClickHandler. The item Id
                        // carried in the click arguments tells the buttons apart: NewRecord,
                        // OpenRecord, RefreshRecordList or RemoveAllExcelStyleFilters.
                        grid.AddComponentParameter(55, "OnToolbarClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClickHandler));
                        grid.AddComponentParameter(56, "OnDataBound", EventCallback.Factory.Create<BeforeDataBoundArgs<Record>>(this, OndataBound));
                        grid.AddComponentParameter(57, "OnRecordClick", EventCallback.Factory.Create<RecordClickEventArgs<Record>>(this, PreviewRecord));
                        grid.AddComponentParameter(58, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<Record>>(this, OpenRecord));
                        grid.AddComponentParameter(59, "RowDataBound", EventCallback.Factory.Create<RowDataBoundEventArgs<Record>>(this, RowBoundRecords));
                        grid.CloseComponent();
                        grid.AddMarkupContent(60, "\r\n            ");
                        grid.OpenComponent<GridSearchSettings>(61);
                        // _searchableFileds limits which fields the toolbar search matches.
                        grid.AddComponentParameter(62, "Fields", _searchableFileds);
                        grid.CloseComponent();
                        grid.AddMarkupContent(63, "\r\n        \r\n            ");
                        // The Excel filter type gives filterable columns a filter menu in
                        // spreadsheet style, with the column's values listed as boxes to tick.
                        grid.OpenComponent<GridFilterSettings>(64);
                        grid.AddComponentParameter(65, "Type", Syncfusion.Blazor.Grids.FilterType.Excel);
                        grid.CloseComponent();
                        grid.AddMarkupContent(66, "\r\n            ");
                        // With AllowUnsort false, a header click only flips between ascending and
                        // descending. Once the grid is sorted it never returns to the unsorted
                        // order.
                        grid.OpenComponent<GridSortSettings>(67);
                        grid.AddComponentParameter(68, "AllowUnsort", false);
                        grid.AddAttribute(69, "ChildContent", (RenderFragment)(sortSettings =>
                        {
                            // GridSortColumns sets the sort that the grid starts with.
                            // SoertDirection is read on each render, so its value at render time
                            // is the direction passed to the single sort column.
                            sortSettings.OpenComponent<GridSortColumns>(70);
                            sortSettings.AddAttribute(71, "ChildContent", (RenderFragment)(sortColumns =>
                            {
                                // Record type 1 sorts by TypeRecordId. Every other type sorts by
                                // RecordLabel. Both use the direction held in SoertDirection. Only
                                // one sort column is emitted, so the early return keeps the second
                                // one out.
                                if (SelectedRecordType.RecordTypeId == RecordType.SpenderType)
                                {
                                    sortColumns.OpenComponent<GridSortColumn>(72);
                                    sortColumns.AddComponentParameter(73, "Field", "TypeRecordId");
                                    sortColumns.AddComponentParameter(74, "Direction", SoertDirection);
                                    sortColumns.CloseComponent();
                                    return;
                                }
                                sortColumns.OpenComponent<GridSortColumn>(75);
                                sortColumns.AddComponentParameter(76, "Field", "RecordLabel");
                                sortColumns.AddComponentParameter(77, "Direction", SoertDirection);
                                sortColumns.CloseComponent();
                            }));
                            sortSettings.CloseComponent();
                        }));
                        grid.CloseComponent();
                        grid.AddMarkupContent(78, "\r\n            ");
                        grid.OpenComponent<GridColumns>(79);
                        grid.AddAttribute(80, "ChildContent", (RenderFragment)(columns =>
                        {
                            columns.OpenComponent<GridColumn>(81);
                            columns.AddComponentParameter(82, "Field", "RecordNumber");
                            columns.AddComponentParameter(83, "HeaderText", "#");
                            // RecordNumber is the hidden primary key. The grid uses it to identify
                            // rows for selection and clicks, so it must remain even though it is
                            // not shown.
                            columns.AddComponentParameter(84, "TextAlign", TextAlign.Right);
                            columns.AddComponentParameter(85, "Visible", false);
                            columns.AddComponentParameter(86, "IsPrimaryKey", true);
                            columns.CloseComponent();

                            // foundCols is created once and then only added to, so it collects
                            // header-to-field mappings across renders. A header that is already
                            // present keeps its first ValueColumn, even if the XML later maps it
                            // to another field.
                            if (foundCols == null)
                            {
                                // The dictionary is created lazily inside the column fragment. It
                                // exists only after the list grid's columns have rendered at least
                                // once, so code that reads foundCols before that sees null.
                                foundCols = new Dictionary<string, string>();
                            }

                            // Columns come from the CustomColumns/Column nodes of
                            // GridCustomColumns, in document order. A node without a ValueColumn
                            // is skipped completely and produces no grid column.
                            foreach (XmlNode xnColumn in GridCustomColumns.SelectNodes("CustomColumns/Column"))
                            {
                                // SelectSingleNode returns null for an absent child, and the ?.
                                // chain turns that into a null string. For example, a Column with
                                // HeaderText " Label " but no ValueColumn gives headerText "Label"
                                // and valueColumn null, so the check below skips that column.
                                string headerText = xnColumn.SelectSingleNode("HeaderText")?.InnerText?.Trim();
                                string valueColumn = xnColumn.SelectSingleNode("ValueColumn")?.InnerText?.Trim();
                                if (string.IsNullOrWhiteSpace(valueColumn))
                                {
                                    continue;
                                }

                                if (!foundCols.ContainsKey(headerText))
                                {
                                    // ToString on a string returns that same string, so the key
                                    // and value stored are the trimmed texts read above.
                                    foundCols.Add(headerText.ToString(), valueColumn.ToString());
                                }

                                // The switch matches the untrimmed HeaderText, while the
                                // dictionary and captions use the trimmed value. A header with
                                // surrounding whitespace therefore falls to the default branch
                                // even when its trimmed text is "Status".
                                switch (xnColumn.SelectSingleNode("HeaderText").InnerText)
                                {
                                    // The Status column renders text from GetRecordStatusText. Its
                                    // filter UI is a custom checkbox list over RecordFilters
                                    // rather than the grid's Excel filter. A box is checked when
                                    // the filter is in selectedRecordFilterValues, and a change
                                    // calls ToggleStatus for that filter.
                                    case "Status":
                                        // The Status column is filterable, right-aligned and 180
                                        // pixels wide. Its Field is the ValueColumn from the XML,
                                        // which the grid uses for sorting and filtering. The cell
                                        // shows only the text derived from RecordStatus.
                                        columns.OpenComponent<GridColumn>(87);
                                        columns.AddComponentParameter(88, "CustomAttributes", new Dictionary<string, object> { { "title", "Status" } });
                                        columns.AddComponentParameter(89, "HeaderText", headerText);
                                        columns.AddComponentParameter(90, "Field", valueColumn);
                                        columns.AddComponentParameter(91, "AllowFiltering", true);
                                        columns.AddComponentParameter(92, "TextAlign", TextAlign.Right);
                                        columns.AddComponentParameter(93, "Width", "180");
                                        columns.AddComponentParameter(94, "IsPrimaryKey", false);
                                        // The template's context arrives as object and is cast to
                                        // Record with as. The status text is computed once per
                                        // cell and reused for both the tooltip body and the
                                        // visible span, so the two always agree.
                                        columns.AddAttribute(95, "Template", (RenderFragment<object>)(context => cell =>
                                        {
                                            Record record = context as Record;
                                            string sOutput = GetRecordStatusText(record.RecordStatus);
                                            cell.OpenComponent<SfTooltip>(96);
                                            cell.AddComponentParameter(97, "Position", Position.BottomLeft);
                                            cell.AddAttribute(98, "ContentTemplate", (RenderFragment)(tip => tip.AddContent(99, sOutput)));
                                            cell.AddAttribute(100, "ChildContent", (RenderFragment)(tip =>
                                            {
                                                tip.OpenElement(101, "span");
                                                tip.AddContent(102, sOutput);
                                                tip.CloseElement();
                                            }));
                                            cell.CloseComponent();
                                        }));
                                        // The filter template draws one checkbox per RecordFilter
                                        // inside a single div. Ticking a box does not filter the
                                        // grid by itself: it calls ToggleStatus, so the effect
                                        // depends on what that handler does with
                                        // selectedRecordFilterValues.
                                        columns.AddAttribute(103, "FilterTemplate", (RenderFragment<object>)(context => filter =>
                                        {
                                            filter.OpenElement(104, "div");
                                            // The checkbox list and the filter drop-down below
                                            // both iterate RecordFilters. Filter Ids are sent as
                                            // strings and parsed back by the handlers.
                                            foreach (RecordFilter rf in RecordFilters)
                                            {
                                                filter.OpenElement(105, "div");
                                                // Checked is passed one-way with no CheckedChanged
                                                // binding, so a box shows a toggle only when a later
                                                // render reads selectedRecordFilterValues again.
                                                // Every iteration reuses the same sequence numbers
                                                // and no key is set, so the diff pairs boxes with
                                                // filters by their position in RecordFilters.
                                                filter.OpenComponent<SfCheckBox<bool>>(106);
                                                filter.AddComponentParameter(107, "Label", rf.RecordFilterDisplayName);
                                                filter.AddComponentParameter(108, "Checked", selectedRecordFilterValues.Contains(rf));
                                                // rf is the foreach iteration variable, so each
                                                // lambda captures its own filter. Since C# 5,
                                                // foreach variables are fresh per iteration.
                                                filter.AddComponentParameter(109, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => ToggleStatus(rf)));
                                                filter.CloseComponent();
                                                filter.CloseElement();
                                                // The raw " <br>" after each checkbox div adds a
                                                // line break between entries.
                                                filter.AddMarkupContent(110, " <br>");
                                            }
                                            filter.CloseElement();
                                        }));
                                        columns.CloseComponent();
                                        break;

                                    case "Zeit seit Todeszeitpunkt":
                                        // The time-since-death column sets no AllowFiltering of
                                        // its own and leaves the column default. Its Field still
                                        // names the XML ValueColumn, which drives sorting and
                                        // filtering, while the cell shows computed hours.
                                        columns.OpenComponent<GridColumn>(111);
                                        columns.AddComponentParameter(112, "CustomAttributes", new Dictionary<string, object> { { "title", "Zeit seit Todeszeitpunkt" } });
                                        columns.AddComponentParameter(113, "HeaderText", headerText);
                                        columns.AddComponentParameter(114, "Field", valueColumn);
                                        columns.AddComponentParameter(115, "TextAlign", TextAlign.Right);
                                        columns.AddComponentParameter(116, "Width", "180");
                                        columns.AddComponentParameter(117, "IsPrimaryKey", false);
                                        columns.AddAttribute(118, "Template", (RenderFragment<object>)(context => cell =>
                                        {
                                            // Only RecordLabelText4, RecordLabelText5 and
                                            // RecordNumber of the row are read here. The field
                                            // named by ValueColumn does not affect the cell text.
                                            Record record = context as Record;
                                            string timeOfDeathText = record.RecordLabelText5;
                                            string dateOfDeathText = record.RecordLabelText4;
                                            string sOutput = "";
                                            TimeSpan timeOfDeath;
                                            DateTime dateOfDeath;
                                            // The explant time is looked up per record each time
                                            // this cell renders. Because it runs inside the
                                            // template, the cost grows with the number of rows on
                                            // every grid re-render.
                                            DateTime? explantDateTime = GetExplantDateTime(record.RecordNumber);
                                            string col = "color: black";
                                            // Both TryParse calls use the current culture.
                                            // TimeSpan.TryParse reads "14:30" as 14 hours 30
                                            // minutes, and "1.02:00" as one day and two hours,
                                            // which adds 26 hours to the date.
                                            if (TimeSpan.TryParse(timeOfDeathText, out timeOfDeath) && DateTime.TryParse(dateOfDeathText, out dateOfDeath))
                                            {
                                                // Time-since-death column. The date comes from
                                                // RecordLabelText4 and the time of day from
                                                // RecordLabelText5, and both must parse. If either
                                                // fails, the cell shows an empty, black span. Adding
                                                // the time's ticks to the parsed date gives one
                                                // moment, so 12.03. plus 14:30 becomes 12.03. 14:30.
                                                dateOfDeath = dateOfDeath.AddTicks(timeOfDeath.Ticks);
                                                // With no explant time, the hours count up from
                                                // death to now. Above 72 hours the text turns red,
                                                // otherwise dark green. For example, death 80 hours
                                                // ago renders "80h" in red. With an explant time,
                                                // the hours are fixed at explant minus death and
                                                // shown in blue with the suffix "(entnommen)". For
                                                // example, 20 hours from death to explant shows "20h
                                                // (entnommen)".
                                                if (!explantDateTime.HasValue)
                                                {
                                                    // DateTime.Now is local time, so the stored date and
                                                    // time are treated as local too. A death moment in
                                                    // the future gives a negative span. That span is not
                                                    // above 72 hours, so it renders dark green with a
                                                    // minus sign, for example "-5h".
                                                    TimeSpan elapsed = DateTime.Now - dateOfDeath;
                                                    if (elapsed.TotalHours > 72d)
                                                    {
                                                        col = "color: red;";
                                                        // The "##,#" format has no decimals, so fractional
                                                        // hours are rounded: 72.6 hours prints "73" yet is
                                                        // red, because the comparison uses the unrounded
                                                        // value. A value under 0.5 hours prints as an empty
                                                        // string followed by "h", because the format has no
                                                        // mandatory digit.
                                                        sOutput = elapsed.TotalHours.ToString("##,#") + "h";
                                                    }
                                                    else
                                                    {
                                                        col = "color: darkgreen;";
                                                        // Both branches format the same way and differ only
                                                        // in colour. The comma in "##,#" is the culture's
                                                        // group separator, so 1234.2 hours prints as
                                                        // "1,234h" under an English culture and "1.234h"
                                                        // under a German one.
                                                        sOutput = elapsed.TotalHours.ToString("##,#") + "h";
                                                    }
                                                }
                                                else
                                                {
                                                    // With an explant time the hours stop growing,
                                                    // because the result depends only on the two stored
                                                    // moments and not on DateTime.Now. An explant
                                                    // earlier than the death moment gives negative
                                                    // hours.
                                                    TimeSpan untilExplant = explantDateTime.Value - dateOfDeath;
                                                    col = "color: blue;";
                                                    sOutput = untilExplant.TotalHours.ToString("##,#") + "h (entnommen)";
                                                }
                                            }
                                            // The tooltip shows the same text as the cell, placed
                                            // below and to the left. The colour style is applied
                                            // only to the inline span, not to the tooltip body.
                                            cell.OpenComponent<SfTooltip>(119);
                                            cell.AddComponentParameter(120, "Position", Position.BottomLeft);
                                            cell.AddAttribute(121, "ContentTemplate", (RenderFragment)(tip => tip.AddContent(122, sOutput)));
                                            cell.AddAttribute(123, "ChildContent", (RenderFragment)(tip =>
                                            {
                                                tip.OpenElement(124, "span");
                                                tip.AddAttribute(125, "style", col);
                                                tip.AddContent(126, sOutput);
                                                tip.CloseElement();
                                            }));
                                            cell.CloseComponent();
                                        }));
                                        columns.CloseComponent();
                                        break;

                                    default:
                                        // The default branch splits on whether the ValueColumn
                                        // name contains "date", ignoring case. The two branches
                                        // differ in the Format/Type settings and in the last flag
                                        // passed to GeValueColumn. Both render the value through a
                                        // tooltip span.
                                        if (xnColumn.SelectSingleNode("ValueColumn").InnerText.ToLower().Contains("date"))
                                        {
                                            columns.OpenComponent<GridColumn>(127);
                                            columns.AddComponentParameter(128, "HeaderText", headerText);
                                            columns.AddComponentParameter(129, "Field", valueColumn);
                                            // The title attribute reads the HeaderText node again
                                            // and trims it, which gives the same text as
                                            // headerText.
                                            columns.AddComponentParameter(130, "CustomAttributes", new Dictionary<string, object> { { "title", xnColumn.SelectSingleNode("HeaderText").InnerText.Trim() } });
                                            // Format "d" and ColumnType.Date tell the grid to
                                            // treat the field as a date in its own processing,
                                            // such as sorting and the filter menu. The cell itself
                                            // is drawn by the template, so its text is whatever
                                            // GeValueColumn returns.
                                            columns.AddComponentParameter(131, "Format", "d");
                                            columns.AddComponentParameter(132, "Type", ColumnType.Date);
                                            columns.AddAttribute(133, "Template", (RenderFragment<object>)(context => cell =>
                                            {
                                                Record record = context as Record;
                                                // GeValueColumn receives the row, the field name and
                                                // the whole Column node, plus true in this date
                                                // branch and false in the other. The returned string
                                                // is computed once per cell and shown in both the
                                                // tooltip and the span.
                                                string colValue = GeValueColumn(record, valueColumn, xnColumn, true);
                                                cell.OpenComponent<SfTooltip>(134);
                                                cell.AddComponentParameter(135, "Position", Position.BottomLeft);
                                                cell.AddAttribute(136, "ContentTemplate", (RenderFragment)(tip => tip.AddContent(137, colValue)));
                                                cell.AddAttribute(138, "ChildContent", (RenderFragment)(tip =>
                                                {
                                                    tip.OpenElement(139, "span");
                                                    tip.AddContent(140, colValue);
                                                    tip.CloseElement();
                                                }));
                                                cell.CloseComponent();
                                            }));
                                            columns.CloseComponent();
                                        }
                                        else
                                        {
                                            // Columns that are not Status, not the
                                            // time-since-death column and not date-like get no
                                            // Format or Type. The grid then infers their type from
                                            // the data.
                                            columns.OpenComponent<GridColumn>(141);
                                            columns.AddComponentParameter(142, "HeaderText", headerText);
                                            columns.AddComponentParameter(143, "Field", valueColumn);
                                            columns.AddComponentParameter(144, "CustomAttributes", new Dictionary<string, object> { { "title", xnColumn.SelectSingleNode("HeaderText").InnerText.Trim() } });
                                            columns.AddAttribute(145, "Template", (RenderFragment<object>)(context => cell =>
                                            {
                                                Record record = context as Record;
                                                string colValue = GeValueColumn(record, valueColumn, xnColumn, false);
                                                cell.OpenComponent<SfTooltip>(146);
                                                cell.AddComponentParameter(147, "Position", Position.BottomLeft);
                                                cell.AddAttribute(148, "ContentTemplate", (RenderFragment)(tip => tip.AddContent(149, colValue)));
                                                cell.AddAttribute(150, "ChildContent", (RenderFragment)(tip =>
                                                {
                                                    tip.OpenElement(151, "span");
                                                    tip.AddContent(152, colValue);
                                                    tip.CloseElement();
                                                }));
                                                cell.CloseComponent();
                                            }));
                                            columns.CloseComponent();
                                        }
                                        break;
                                }
                            }
                        }));
                        grid.CloseComponent();
                        grid.AddMarkupContent(153, "\r\n\r\n            ");
                        // GridTemplates with a ToolbarTemplate puts the SfToolbar built here in
                        // place of the grid's built-in toolbar.
                        grid.OpenComponent<GridTemplates>(154);
                        grid.AddAttribute(155, "ToolbarTemplate", (RenderFragment<object>)(context => toolbarTemplate =>
                        {
                            toolbarTemplate.OpenComponent<SfToolbar>(156);
                            toolbarTemplate.AddAttribute(157, "ChildContent", (RenderFragment)(toolbar =>
                            {
                                toolbar.OpenComponent<ToolbarEvents>(158);
                                toolbar.AddComponentParameter(159, "Clicked", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClickHandler));
                                toolbar.CloseComponent();
                                toolbar.AddMarkupContent(160, "\r\n                        ");
                                toolbar.OpenComponent<ToolbarItems>(161);
                                toolbar.AddAttribute(162, "ChildContent", (RenderFragment)(items =>
                                {
                                    // A new RecordTypeManagement is built and queried on every
                                    // toolbar render. With exactly one creatable variant, a plain
                                    // "NewRecord" button is shown. With zero or several variants,
                                    // the drop-down is shown, and its item Ids are the
                                    // RecordTypeId values that NewRecordItemSelected receives.
                                    RecordTypeManagement recordTypeManagement = new RecordTypeManagement(HttpContextAccessor);
                                    // RecordTypeId.Value throws if RecordTypeId is null, so the
                                    // list mode must only render after a record type is set.
                                    IList<RecordType> rts = recordTypeManagement.GetUserCreatableRecordTypeVariants(RecordTypeId.Value, true);
                                    // Exactly one creatable variant gives a plain button with Id
                                    // NewRecord. Any other count gives the drop-down instead. An
                                    // empty list gives a drop-down with its caption but no
                                    // entries.
                                    if (rts.Count == 1)
                                    {
                                        items.OpenComponent<ToolbarItem>(163);
                                        items.AddComponentParameter(164, "Type", ItemType.Button);
                                        items.AddComponentParameter(165, "Text", StrRec["RecordsPageMenuItemNewRecord"].Value);
                                        items.AddComponentParameter(166, "Id", "NewRecord");
                                        items.AddComponentParameter(167, "PrefixIcon", "e-icons e-file-new");
                                        items.AddComponentParameter(168, "TooltipText", StrRec["RecordsPageMenuItemNewRecord"].Value);
                                        items.CloseComponent();
                                    }
                                    else
                                    {
                                        items.OpenComponent<ToolbarItem>(169);
                                        items.AddComponentParameter(170, "CssClass", "e-toolbar-item e-tbar-btn e-tbar-btn-text ");
                                        items.AddAttribute(171, "Template", (RenderFragment)(itemTemplate =>
                                        {
                                            // The drop-down's caption is the German markup "Neue
                                            // Akte". Choosing an entry raises ItemSelected, which
                                            // calls NewRecordItemSelected with the chosen menu
                                            // item.
                                            itemTemplate.OpenComponent<SfDropDownButton>(172);
                                            itemTemplate.AddComponentParameter(173, "CssClass", "e-tbar-btn e-tbar-btn-text dropDownButtonCaption");
                                            itemTemplate.AddAttribute(174, "ChildContent", (RenderFragment)(dropDown =>
                                            {
                                                dropDown.AddMarkupContent(175, "<div class=\"e-tbar-btn-text\">Neue Akte</div>\r\n\r\n                                                ");
                                                dropDown.OpenComponent<DropDownButtonEvents>(176);
                                                dropDown.AddComponentParameter(177, "ItemSelected", EventCallback.Factory.Create<MenuEventArgs>(this, NewRecordItemSelected));
                                                dropDown.CloseComponent();
                                                dropDown.AddMarkupContent(178, "\r\n                                                ");
                                                dropDown.OpenComponent<DropDownMenuItems>(179);
                                                dropDown.AddAttribute(180, "ChildContent", (RenderFragment)(menuItems =>
                                                {
                                                    foreach (RecordType recordType in rts)
                                                    {
                                                        menuItems.OpenComponent<DropDownMenuItem>(181);
                                                        menuItems.AddComponentParameter(182, "Id", recordType.RecordTypeId.ToString());
                                                        menuItems.AddComponentParameter(183, "Text", recordType.RecordTypeLongName);
                                                        menuItems.CloseComponent();
                                                    }
                                                }));
                                                dropDown.CloseComponent();
                                            }));
                                            // The drop-down is captured into ddbSubRecords. With
                                            // exactly one creatable variant the drop-down is not
                                            // rendered, and the field keeps its previous instance
                                            // or null.
                                            itemTemplate.AddComponentReferenceCapture(184, value => ddbSubRecords = (SfDropDownButton)value);
                                            itemTemplate.CloseComponent();
                                        }));
                                        items.CloseComponent();
                                    }
                                    // The remaining items are always present: open the selected
                                    // record, refresh the list, remove all column filters, the
                                    // saved-filter drop-down and the search box. Items with Align
                                    // Right gather at the right edge of the toolbar in the order
                                    // they are emitted.
                                    items.OpenComponent<ToolbarItem>(185);
                                    items.AddComponentParameter(186, "Type", ItemType.Button);
                                    items.AddComponentParameter(187, "Text", StrRec["RecordsPageMenuItemOpenRecord"].Value);
                                    items.AddComponentParameter(188, "Id", "OpenRecord");
                                    items.AddComponentParameter(189, "PrefixIcon", "e-icons e-folder-open");
                                    items.AddComponentParameter(190, "TooltipText", StrRec["RecordsPageMenuItemOpenRecord"].Value);
                                    items.CloseComponent();
                                    items.AddMarkupContent(191, "\r\n                            ");
                                    items.OpenComponent<ToolbarItem>(192);
                                    items.AddComponentParameter(193, "Type", ItemType.Button);
                                    items.AddComponentParameter(194, "Text", StrRec["GlobalRefresh"].Value);
                                    items.AddComponentParameter(195, "Id", "RefreshRecordList");
                                    items.AddComponentParameter(196, "PrefixIcon", "e-icons e-refresh");
                                    items.AddComponentParameter(197, "TooltipText", StrRec["GlobalRefresh"].Value);
                                    items.CloseComponent();
                                    items.AddMarkupContent(198, "\r\n                            ");
                                    items.OpenComponent<ToolbarItem>(199);
                                    items.AddComponentParameter(200, "Type", ItemType.Button);
                                    items.AddComponentParameter(201, "Text", "Alle Filter entfernen");
                                    items.AddComponentParameter(202, "Id", "RemoveAllExcelStyleFilters");
                                    items.AddComponentParameter(203, "TooltipText", "Alle Spaltenfilter entfernen");
                                    items.AddComponentParameter(204, "Align", ItemAlign.Right);
                                    items.CloseComponent();
                                    items.AddMarkupContent(205, "\r\n\r\n                            ");
                                    // The saved-filter drop-down sits on the right. Selecting an
                                    // entry calls SelectFilter with the chosen item, whose Text is
                                    // the display name and whose Id is the RecordFilterId as text,
                                    // for example "3" for filter 3.
                                    items.OpenComponent<ToolbarItem>(206);
                                    items.AddComponentParameter(207, "CssClass", "e-toolbar-item e-tbar-btn e-tbar-btn-text ");
                                    items.AddComponentParameter(208, "Align", ItemAlign.Right);
                                    items.AddAttribute(209, "Template", (RenderFragment)(itemTemplate =>
                                    {
                                        itemTemplate.OpenComponent<SfDropDownButton>(210);
                                        itemTemplate.AddComponentParameter(211, "CssClass", "e-tbar-btn e-tbar-btn-text dropDownButtonCaption");
                                        itemTemplate.AddAttribute(212, "ChildContent", (RenderFragment)(dropDown =>
                                        {
                                            dropDown.OpenElement(213, "div");
                                            dropDown.AddAttribute(214, "class", "e-tbar-btn-text");
                                            dropDown.AddMarkupContent(215, "\r\n                                            Filter (\r\n                                            ");
                                            // The caption shows the currently applied filter name
                                            // inside "Filter ( ... )".
                                            dropDown.AddContent(216, selectedFilterName);
                                            dropDown.AddMarkupContent(217, "\r\n                                            )\r\n                                        ");
                                            dropDown.CloseElement();
                                            dropDown.AddMarkupContent(218, "\r\n                                        ");
                                            dropDown.OpenComponent<DropDownButtonEvents>(219);
                                            dropDown.AddComponentParameter(220, "ItemSelected", EventCallback.Factory.Create<MenuEventArgs>(this, SelectFilter));
                                            dropDown.CloseComponent();
                                            dropDown.AddMarkupContent(221, "\r\n                                        ");
                                            dropDown.OpenComponent<DropDownMenuItems>(222);
                                            dropDown.AddAttribute(223, "ChildContent", (RenderFragment)(menuItems =>
                                            {
                                                foreach (RecordFilter recordFilter in RecordFilters)
                                                {
                                                    menuItems.OpenComponent<DropDownMenuItem>(224);
                                                    menuItems.AddComponentParameter(225, "Id", recordFilter.RecordFilterId.ToString());
                                                    menuItems.AddComponentParameter(226, "Text", recordFilter.RecordFilterDisplayName);
                                                    menuItems.CloseComponent();
                                                }
                                            }));
                                            dropDown.CloseComponent();
                                        }));
                                        // The drop-down is captured into ddlFilters so handlers
                                        // can reach the instance after it has rendered.
                                        itemTemplate.AddComponentReferenceCapture(227, value => ddlFilters = (SfDropDownButton)value);
                                        itemTemplate.CloseComponent();
                                    }));
                                    items.CloseComponent();
                                    items.AddMarkupContent(228, "\r\n                            ");
                                    // Type Input marks the item as hosting an input control. Its
                                    // content is the template below: a text box followed by a
                                    // Suchen button.
                                    items.OpenComponent<ToolbarItem>(229);
                                    items.AddComponentParameter(230, "Type", ItemType.Input);
                                    items.AddComponentParameter(231, "Align", ItemAlign.Right);
                                    items.AddComponentParameter(232, "Text", "Suchen");
                                    items.AddComponentParameter(233, "Id", "SearchMatchingtxt");
                                    items.AddComponentParameter(234, "PrefixIcon", "e-icons e-link-remove");
                                    items.AddAttribute(235, "Template", (RenderFragment)(itemTemplate =>
                                    {
                                        // The text box has two change paths. ValueChange reports
                                        // through SearchBoxValueChanged, and the two-way binding
                                        // writes RecordSearchTerm and runs SearchEnter. Both can
                                        // fire for the same edit, each with its own handler.
                                        itemTemplate.OpenComponent<SfTextBox>(236);
                                        itemTemplate.AddComponentParameter(237, "ValueChange", EventCallback.Factory.Create<ChangedEventArgs>(this, SearchBoxValueChanged));
                                        itemTemplate.AddComponentParameter(238, "FloatLabelType", FloatLabelType.Never);
                                        itemTemplate.AddComponentParameter(239, "Placeholder", "Suche");
                                        itemTemplate.AddComponentParameter(240, "ShowClearButton", true);
                                        // The search box is bound to RecordSearchTerm. Setting the
                                        // value also triggers SearchEnter, so a change runs the
                                        // search without pressing the button. ValueChange
                                        // additionally calls OnValueChanged.
                                        itemTemplate.AddComponentParameter(241, "Value", RecordSearchTerm);
                                        // The async lambda returns a Task, which EventCallback
                                        // awaits before re-rendering the page. Whatever
                                        // SearchEnter changes is shown once the search has
                                        // finished. RecordSearchTerm is assigned before the await,
                                        // so SearchEnter reads the new term.
                                        itemTemplate.AddComponentParameter(242, "ValueChanged", EventCallback.Factory.Create<string>(this, async (string value) =>
                                        {
                                            RecordSearchTerm = value;
                                            await SearchEnter();
                                        }));
                                        // ValueExpression names RecordSearchTerm for the
                                        // component's binding support. It has to point at the same
                                        // member that the ValueChanged callback writes.
                                        itemTemplate.AddComponentParameter(243, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => RecordSearchTerm));
                                        itemTemplate.AddComponentReferenceCapture(244, value => SearchBox = (SfTextBox)value);
                                        itemTemplate.CloseComponent();
                                        itemTemplate.AddMarkupContent(245, "\r\n                                    ");
                                        // The Suchen button calls OnRecordSearchClick and is
                                        // captured into Search. The text box is captured into
                                        // SearchBox.
                                        itemTemplate.OpenComponent<SfButton>(246);
                                        itemTemplate.AddComponentParameter(247, "id", "Search");
                                        itemTemplate.AddComponentParameter(248, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnRecordSearchClick));
                                        itemTemplate.AddAttribute(249, "ChildContent", (RenderFragment)(button => button.AddContent(250, "Suchen")));
                                        itemTemplate.AddComponentReferenceCapture(251, value => Search = (SfButton)value);
                                        itemTemplate.CloseComponent();
                                    }));
                                    items.CloseComponent();
                                }));
                                toolbar.CloseComponent();
                            }));
                            toolbarTemplate.CloseComponent();
                        }));
                        grid.CloseComponent();
                    }));
                    // The grid's reference capture comes after all of its attributes and child
                    // content, as Blazor requires. sfgridRecords holds the instance once it has
                    // rendered, so handlers can refresh or query the grid.
                    builder.AddComponentReferenceCapture(252, value => sfgridRecords = (SfGrid<Record>)value);
                    builder.CloseComponent();
                    builder.CloseElement();
                    // Two line breaks separate the grid area from the preview pane below it.
                    builder.AddMarkupContent(253, "\r\n        <br>\r\n        <br>");

                    // The preview pane is shown below the grid after a single click on a row.
                    // GetRecordPreview(1) selects the preview layout, while the opened record uses
                    // layout 2.
                    if (showPreviewPane)
                    {
                        // The preview pane holds a close button, the preview text and a form
                        // overview table for the clicked record. The close button calls
                        // ClosePreviewRecord.
                        builder.OpenElement(254, "div");
                        builder.AddAttribute(255, "class", "recordPreview");
                        builder.OpenComponent<SfButton>(256);
                        builder.AddComponentParameter(257, "CssClass", "e-block e-custom");
                        builder.AddComponentParameter(258, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClosePreviewRecord));
                        builder.AddAttribute(259, "ChildContent", (RenderFragment)(button => button.AddContent(260, StrRec["GlobalClose"].Value)));
                        builder.CloseComponent();
                        builder.AddMarkupContent(261, "\r\n                <br>\r\n\r\n                ");
                        builder.OpenElement(262, "h3");
                        builder.AddContent(263, StrRec["RecordsPageRecordPreview"].Value);
                        builder.CloseElement();
                        builder.AddMarkupContent(264, "\r\n\r\n                <br>\r\n                ");
                        builder.AddContent(265, GetRecordPreview(1));
                        builder.AddMarkupContent(266, "\r\n\r\n                <br>\r\n\r\n                ");
                        builder.OpenElement(267, "table");
                        // The header row is raw markup. AllFormsOfRecord then adds one row per
                        // form with its type name and status text. The rows follow the list's own
                        // order, not the FormOrder sort that the opened-record grid applies.
                        builder.AddMarkupContent(268, "<tr><td><b>Formularübersicht</b></td><td></td></tr>");
                        // The form overview lists nothing when no forms have been loaded for the
                        // previewed record.
                        if (AllFormsOfRecord != null)
                        {
                            foreach (FormDatum form in AllFormsOfRecord)
                            {
                                builder.OpenElement(269, "tr");
                                builder.OpenElement(270, "td");
                                // FormType is turned into text before the lookup, so
                                // GetFormTypeName maps the text form of the form type to a display
                                // name.
                                builder.AddContent(271, GetFormTypeName(form.FormType.ToString()));
                                builder.CloseElement();
                                builder.AddMarkupContent(272, "\r\n                                ");
                                builder.OpenElement(273, "td");
                                builder.AddContent(274, GetFormStatusText(form.FormStatus));
                                builder.CloseElement();
                                builder.CloseElement();
                            }
                        }
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
            }

            // New-record mode. Only the form editor and its save, cancel and attach toolbar are
            // shown. The FormsControl here has no SelectedForm, unlike the editor in mode 3.
            if (pageStatus == (int)PageStatusEnum.newRecord)
            {
                // The new-record toolbar's clicks go to ToolbarClickHandler like the others. The
                // Ids SaveNewRecordForm, CancelNewRecord and AttachToNewRecord tell its items
                // apart.
                builder.OpenComponent<SfToolbar>(275);
                builder.AddAttribute(276, "ChildContent", (RenderFragment)(toolbar =>
                {
                    toolbar.OpenComponent<ToolbarEvents>(277);
                    toolbar.AddComponentParameter(278, "Clicked", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClickHandler));
                    toolbar.CloseComponent();
                    toolbar.AddMarkupContent(279, "\r\n        ");
                    toolbar.OpenComponent<ToolbarItems>(280);
                    toolbar.AddAttribute(281, "ChildContent", (RenderFragment)(items =>
                    {
                        items.OpenComponent<ToolbarItem>(282);
                        items.AddComponentParameter(283, "PrefixIcon", "e-icons e-save");
                        items.AddComponentParameter(284, "TooltipText", StrRec["GlobalSave"].Value);
                        items.AddComponentParameter(285, "CssClass", "SaveButton");
                        items.AddComponentParameter(286, "Text", StrRec["GlobalSave"].Value);
                        items.AddComponentParameter(287, "Id", "SaveNewRecordForm");
                        items.CloseComponent();
                        items.AddMarkupContent(288, "\r\n            ");
                        items.OpenComponent<ToolbarItem>(289);
                        items.AddComponentParameter(290, "PrefixIcon", "e-icons e-close");
                        items.AddComponentParameter(291, "TooltipText", StrRec["GlobalCancel"].Value);
                        items.AddComponentParameter(292, "Id", "CancelNewRecord");
                        items.AddComponentParameter(293, "Text", StrRec["GlobalCancel"].Value);
                        items.CloseComponent();
                        items.AddMarkupContent(294, "\r\n            ");
                        items.OpenComponent<ToolbarItem>(295);
                        items.AddComponentParameter(296, "PrefixIcon", "e-icons e-chevron-up-double");
                        items.AddComponentParameter(297, "TooltipText", StrRec["RecordsPageAddAttachment"].Value);
                        items.AddComponentParameter(298, "Text", StrRec["RecordsPageAddAttachment"].Value);
                        items.AddComponentParameter(299, "Id", "AttachToNewRecord");
                        items.CloseComponent();
                    }));
                    toolbar.CloseComponent();
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(300, "\r\n    ");
                // The editor in this mode receives the form description, form type, selection
                // lists and SDV check status. It reports its Q and S buttons through QClicked and
                // SClicked with a string argument. It is captured into enrollmentForm, which is
                // separate from formToEdit in the opened-record mode.
                builder.OpenComponent<FormsControl>(301);
                builder.AddComponentParameter(302, "FormDescription", formSpecToLoad);
                builder.AddComponentParameter(303, "FormType", SelectedFormType);
                builder.AddComponentParameter(304, "FormSelectionLists", FormSelectionLists);
                builder.AddComponentParameter(305, "FormSelectionListItems", FormSelectionListItems);
                builder.AddComponentParameter(306, "SdvCheckStatus", AllActiveSdvCheckStatusForForm);
                builder.AddComponentParameter(307, "QButtonPressed", EventCallback.Factory.Create<string>(this, QClicked));
                builder.AddComponentParameter(308, "SButtonPressed", EventCallback.Factory.Create<string>(this, SClicked));
                builder.AddComponentReferenceCapture(309, value => enrollmentForm = (FormsControl)value);
                builder.CloseComponent();
            }

            // Opened-record mode. The dashboard is 10 columns wide, and the panels are fixed with
            // no resizing, dragging or floating. The header row spans all 10 columns. Row 1 is
            // split into 3 columns for forms, 5 for the editor and 2 for attachments and
            // signatures, totalling 10.
            if (pageStatus == (int)PageStatusEnum.initial)
            {
                builder.OpenComponent<SfDashboardLayout>(310);
                builder.AddComponentParameter(311, "Columns", 10);
                builder.AddComponentParameter(312, "AllowResizing", false);
                builder.AddComponentParameter(313, "AllowDragging", false);
                builder.AddComponentParameter(314, "AllowFloating", false);
                builder.AddAttribute(315, "ChildContent", (RenderFragment)(dashboard =>
                {
                    dashboard.OpenComponent<DashboardLayoutPanels>(316);
                    dashboard.AddAttribute(317, "ChildContent", (RenderFragment)(panels =>
                    {
                        // Panel One sits at column 0, row 0 and spans all 10 columns with the
                        // default height. It holds the record toolbar and the record summary box.
                        panels.OpenComponent<DashboardLayoutPanel>(318);
                        panels.AddComponentParameter(319, "Id", "One");
                        panels.AddComponentParameter(320, "Column", 0);
                        panels.AddComponentParameter(321, "Row", 0);
                        panels.AddComponentParameter(322, "SizeX", 10);
                        panels.AddAttribute(323, "ContentTemplate", (RenderFragment)(panel =>
                        {
                            // Every item in this toolbar goes to ToolbarClickHandler by its Id.
                            // Most Disabled values come from page methods called during this
                            // render: SetDisabledStateOfOpenFormButtion,
                            // SetDisabledStateOfDeleteFormButtion, SetAdvanceRecordButtonState,
                            // SetOpenEditableFormState, SetDisabledStateOfFormUploadFormButtion
                            // and canNotBeSigned.
                            panel.OpenComponent<SfToolbar>(324);
                            panel.AddAttribute(325, "ChildContent", (RenderFragment)(toolbar =>
                            {
                                toolbar.OpenComponent<ToolbarEvents>(326);
                                toolbar.AddComponentParameter(327, "Clicked", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClickHandler));
                                toolbar.CloseComponent();
                                toolbar.AddMarkupContent(328, "\r\n                        ");
                                toolbar.OpenComponent<ToolbarItems>(329);
                                toolbar.AddAttribute(330, "ChildContent", (RenderFragment)(items =>
                                {
                                    // The CloseRecord item has no Disabled parameter, so it can be
                                    // clicked in every state of the record.
                                    items.OpenComponent<ToolbarItem>(331);
                                    items.AddComponentParameter(332, "Type", ItemType.Button);
                                    items.AddComponentParameter(333, "Text", StrRec["RecordsPageCloseRecord"].Value);
                                    items.AddComponentParameter(334, "Id", "CloseRecord");
                                    items.AddComponentParameter(335, "PrefixIcon", "e-icons e-folder-open");
                                    items.AddComponentParameter(336, "TooltipText", StrRec["RecordsPageCloseRecord"].Value);
                                    items.CloseComponent();
                                    items.AddMarkupContent(337, "\r\n                            ");
                                    items.OpenComponent<ToolbarItem>(338);
                                    items.AddComponentParameter(339, "Type", ItemType.Button);
                                    items.AddComponentParameter(340, "Text", StrRec["RecordsPageOpenForm"].Value);
                                    items.AddComponentParameter(341, "Id", "OpenForm");
                                    items.AddComponentParameter(342, "PrefixIcon", "e-icons e-folder-open");
                                    items.AddComponentParameter(343, "TooltipText", StrRec["RecordsPageOpenForm"].Value);
                                    // The enabled state of each toolbar button is computed during
                                    // render, so the buttons only change after a re-render.
                                    // Changes made to the form state must trigger StateHasChanged
                                    // for the buttons to follow.
                                    items.AddComponentParameter(344, "Disabled", SetDisabledStateOfOpenFormButtion());
                                    items.AddComponentReferenceCapture(345, value => OpenFormButton = (ToolbarItem)value);
                                    items.CloseComponent();
                                    items.AddMarkupContent(346, "\r\n                            ");
                                    items.OpenComponent<ToolbarItem>(347);
                                    items.AddComponentParameter(348, "Type", ItemType.Button);
                                    items.AddComponentParameter(349, "Text", "Formular löschen");
                                    items.AddComponentParameter(350, "Id", "DeleteForm");
                                    items.AddComponentParameter(351, "PrefixIcon", "e-icons e-folder-open");
                                    items.AddComponentParameter(352, "TooltipText", "Formular löschen");
                                    // The delete-form item takes its Disabled value from
                                    // SetDisabledStateOfDeleteFormButtion at render time. It is
                                    // captured into DeleteFormButton, just as the open item is
                                    // captured into OpenFormButton.
                                    items.AddComponentParameter(353, "Disabled", SetDisabledStateOfDeleteFormButtion());
                                    items.AddComponentReferenceCapture(354, value => DeleteFormButton = (ToolbarItem)value);
                                    items.CloseComponent();
                                    items.AddMarkupContent(355, "\r\n                            ");
                                    items.OpenComponent<ToolbarItem>(356);
                                    items.AddComponentParameter(357, "CssClass", "e-toolbar-item e-tbar-btn e-tbar-btn-text ");
                                    items.AddAttribute(358, "Template", (RenderFragment)(itemTemplate =>
                                    {
                                        // The optional-forms drop-down is disabled as a whole when
                                        // DisableOptionalFormsButton returns true. Selecting an
                                        // entry calls OptionalFormSelect with an item whose Id is
                                        // the FormTypeId as text.
                                        itemTemplate.OpenComponent<SfDropDownButton>(359);
                                        itemTemplate.AddComponentParameter(360, "Disabled", DisableOptionalFormsButton());
                                        itemTemplate.AddComponentParameter(361, "CssClass", "e-tbar-btn e-tbar-btn-text dropDownButtonCaption");
                                        itemTemplate.AddAttribute(362, "ChildContent", (RenderFragment)(dropDown =>
                                        {
                                            dropDown.OpenElement(363, "div");
                                            dropDown.AddAttribute(364, "class", "e-tbar-btn-text");
                                            dropDown.AddContent(365, StrRec["RecordsPageOptionalForms"].Value);
                                            dropDown.CloseElement();
                                            dropDown.AddMarkupContent(366, "\r\n                                        ");
                                            dropDown.OpenComponent<DropDownButtonEvents>(367);
                                            dropDown.AddComponentParameter(368, "ItemSelected", EventCallback.Factory.Create<MenuEventArgs>(this, OptionalFormSelect));
                                            dropDown.CloseComponent();
                                            dropDown.AddMarkupContent(369, "\r\n\r\n                                        ");
                                            dropDown.OpenComponent<DropDownMenuItems>(370);
                                            dropDown.AddAttribute(371, "ChildContent", (RenderFragment)(menuItems =>
                                            {
                                                // The optional-forms menu lists form types whose
                                                // membership for the selected record type has
                                                // minimum occurrence 0 or maximum occurrence -1. It
                                                // shows the types that may be absent or added more
                                                // than once. A form type that matches through
                                                // several memberships appears once per membership.
                                                foreach (RecordFormMembership membership in RecordTypeFormTypeMemberships)
                                                {
                                                    if (membership.FormMinOccurance == 0 || membership.FormMaxOccurance == -1)
                                                    {
                                                        if (membership.RecordTypeId == SelectedRecordType.RecordTypeId)
                                                        {
                                                            // For each membership that passes both checks, every
                                                            // entry of AllFormTypes is scanned. Building the
                                                            // menu therefore costs memberships times form types
                                                            // on each render of the toolbar.
                                                            foreach (FormType ft in AllFormTypes)
                                                            {
                                                                if (ft.FormTypeId == membership.FormTypeId)
                                                                {
                                                                    menuItems.OpenComponent<DropDownMenuItem>(372);
                                                                    menuItems.AddComponentParameter(373, "Id", ft.FormTypeId.ToString());
                                                                    menuItems.AddComponentParameter(374, "Text", ft.FormTypeDisplayname);
                                                                    menuItems.CloseComponent();
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }));
                                            dropDown.CloseComponent();
                                        }));
                                        itemTemplate.AddComponentReferenceCapture(375, value => OptionalFormMenu = (SfDropDownButton)value);
                                        itemTemplate.CloseComponent();
                                    }));
                                    items.CloseComponent();

                                    // Sites whose sitesetting is "DUS" get a PDF drop-down instead
                                    // of the individual print buttons. Item Id "99" is the
                                    // whole-record entry, and the other item Ids are the
                                    // PdfDocumentType values from pdfGenConfigs. PdfItemSelected
                                    // must keep these two kinds of Id apart.
                                    if (sitesetting != "DUS")
                                    {
                                        items.OpenComponent<ToolbarItem>(376);
                                        items.AddComponentParameter(377, "Type", ItemType.Button);
                                        items.AddComponentParameter(378, "Text", StrRec["RecordsPagePrintRecord"].Value);
                                        items.AddComponentParameter(379, "Id", "PrintRecord");
                                        items.AddComponentParameter(380, "PrefixIcon", "e-icons e-print");
                                        items.AddComponentParameter(381, "TooltipText", StrRec["RecordsPagePrintRecord"].Value);
                                        // Print record and print release are disabled through
                                        // printPDFdisabled and printReleasedisabled. The virology,
                                        // comparison and label items are never disabled and are
                                        // shown or hidden only through their Visible fields.
                                        items.AddComponentParameter(382, "Disabled", printPDFdisabled);
                                        items.CloseComponent();
                                        items.OpenComponent<ToolbarItem>(383);
                                        items.AddComponentParameter(384, "Type", ItemType.Button);
                                        items.AddComponentParameter(385, "Text", StrRec["RecordsPagePrintRelease"].Value);
                                        items.AddComponentParameter(386, "Id", "newReleasePDF");
                                        items.AddComponentParameter(387, "PrefixIcon", "e-icons e-export-pdf");
                                        items.AddComponentParameter(388, "TooltipText", "Ausdruck des Freigabeprotokolls erzeugen");
                                        items.AddComponentParameter(389, "Visible", printReleaseVisible);
                                        items.AddComponentParameter(390, "Disabled", printReleasedisabled);
                                        items.CloseComponent();
                                        items.AddMarkupContent(391, "\r\n                            ");
                                        items.OpenComponent<ToolbarItem>(392);
                                        items.AddComponentParameter(393, "Type", ItemType.Button);
                                        items.AddComponentParameter(394, "Text", StrRec["RecordsPagePrintVirology"].Value);
                                        items.AddComponentParameter(395, "Id", "VirologyPDF");
                                        items.AddComponentParameter(396, "PrefixIcon", "e-icons e-export-pdf");
                                        items.AddComponentParameter(397, "TooltipText", "Ausdruck der Virologie erzeugen");
                                        items.AddComponentParameter(398, "Visible", printViroloyVisible);
                                        items.AddComponentParameter(399, "Disabled", false);
                                        items.CloseComponent();
                                        items.OpenComponent<ToolbarItem>(400);
                                        items.AddComponentParameter(401, "Type", ItemType.Button);
                                        items.AddComponentParameter(402, "Text", StrRec["RecordsPagePrintRawComparison"].Value);
                                        items.AddComponentParameter(403, "Id", "FieldValueComparison");
                                        items.AddComponentParameter(404, "PrefixIcon", "e-icons e-export-pdf");
                                        items.AddComponentParameter(405, "TooltipText", "Ausdruck der Feld-Wert-Gegenüberstellung erzeugen erzeugen");
                                        items.AddComponentParameter(406, "Visible", fieldValueComparisonButtonVisible);
                                        items.AddComponentParameter(407, "Disabled", false);
                                        items.CloseComponent();
                                        items.AddMarkupContent(408, "\r\n                            ");
                                        items.OpenComponent<ToolbarItem>(409);
                                        items.AddComponentParameter(410, "Type", ItemType.Button);
                                        items.AddComponentParameter(411, "Text", StrRec["RecordsPagePrintLabel"].Value);
                                        items.AddComponentParameter(412, "Id", "PrintLabel");
                                        items.AddComponentParameter(413, "PrefixIcon", "e-icons e-export-pdf");
                                        items.AddComponentParameter(414, "TooltipText", "Etikettendruck");
                                        items.AddComponentParameter(415, "Visible", PrintLabelButtonVisible);
                                        items.AddComponentParameter(416, "Disabled", false);
                                        items.CloseComponent();
                                    }
                                    else
                                    {
                                        // In the DUS branch the whole PDF drop-down is shown or
                                        // hidden through isPdfMenuForDUS. PdfItemSelected receives
                                        // the chosen menu item.
                                        items.OpenComponent<ToolbarItem>(417);
                                        items.AddComponentParameter(418, "CssClass", "e-toolbar-item e-tbar-btn e-tbar-btn-text ");
                                        items.AddComponentParameter(419, "PrefixIcon", "e-icons e-print");
                                        items.AddComponentParameter(420, "Visible", isPdfMenuForDUS);
                                        items.AddAttribute(421, "Template", (RenderFragment)(itemTemplate =>
                                        {
                                            itemTemplate.OpenComponent<SfDropDownButton>(422);
                                            itemTemplate.AddComponentParameter(423, "CssClass", "e-tbar-btn e-tbar-btn-text dropDownButtonCaption");
                                            itemTemplate.AddAttribute(424, "ChildContent", (RenderFragment)(dropDown =>
                                            {
                                                dropDown.AddMarkupContent(425, "<div class=\"e-tbar-btn-text\">PDF</div>\r\n                                        ");
                                                dropDown.OpenComponent<DropDownButtonEvents>(426);
                                                dropDown.AddComponentParameter(427, "ItemSelected", EventCallback.Factory.Create<MenuEventArgs>(this, PdfItemSelected));
                                                dropDown.CloseComponent();
                                                dropDown.AddMarkupContent(428, "\r\n\r\n                                        ");
                                                dropDown.OpenComponent<DropDownMenuItems>(429);
                                                dropDown.AddAttribute(430, "ChildContent", (RenderFragment)(menuItems =>
                                                {
                                                    menuItems.OpenComponent<DropDownMenuItem>(431);
                                                    menuItems.AddComponentParameter(432, "Id", "99");
                                                    menuItems.AddComponentParameter(433, "Text", "Gesamtakte");
                                                    menuItems.CloseComponent();
                                                    menuItems.AddMarkupContent(434, "\r\n                                            ");
                                                    // A separator divides the whole-record entry from
                                                    // the per-document entries. It has no Id or text and
                                                    // is not a choice.
                                                    menuItems.OpenComponent<DropDownMenuItem>(435);
                                                    menuItems.AddComponentParameter(436, "Separator", true);
                                                    menuItems.CloseComponent();
                                                    // One entry is added for each PdfGeneration in
                                                    // pdfGenConfigs, in list order, with DocumentName as
                                                    // its text.
                                                    foreach (PdfGeneration pdfConfig in pdfGenConfigs)
                                                    {
                                                        menuItems.OpenComponent<DropDownMenuItem>(437);
                                                        menuItems.AddComponentParameter(438, "Id", pdfConfig.PdfDocumentType.ToString());
                                                        menuItems.AddComponentParameter(439, "Text", pdfConfig.DocumentName);
                                                        menuItems.CloseComponent();
                                                    }
                                                }));
                                                dropDown.CloseComponent();
                                            }));
                                            itemTemplate.AddComponentReferenceCapture(440, value => PdfMenu = (SfDropDownButton)value);
                                            itemTemplate.CloseComponent();
                                        }));
                                        items.CloseComponent();
                                    }

                                    // The advance item's Disabled value comes from
                                    // SetAdvanceRecordButtonState, which runs on every render of
                                    // this toolbar.
                                    items.OpenComponent<ToolbarItem>(441);
                                    items.AddComponentParameter(442, "Type", ItemType.Button);
                                    items.AddComponentParameter(443, "Text", StrRec["RecordsPageAdvancedRecord"].Value);
                                    items.AddComponentParameter(444, "Id", "AdvanceRecord");
                                    items.AddComponentParameter(445, "PrefixIcon", "e-icons e-folder-open");
                                    items.AddComponentParameter(446, "TooltipText", StrRec["RecordsPageAdvancedRecord"].Value);
                                    items.AddComponentParameter(447, "Disabled", SetAdvanceRecordButtonState());
                                    items.CloseComponent();
                                    items.AddMarkupContent(448, "\r\n                            ");
                                    items.OpenComponent<ToolbarItem>(449);
                                    // Save and Cancel both take their Disabled value from
                                    // SetOpenEditableFormState, so they always switch on and off
                                    // together.
                                    items.AddComponentParameter(450, "PrefixIcon", "e-icons e-save");
                                    items.AddComponentParameter(451, "TooltipText", StrRec["GlobalSave"].Value);
                                    items.AddComponentParameter(452, "CssClass", "SaveButton");
                                    items.AddComponentParameter(453, "Text", StrRec["GlobalSave"].Value);
                                    items.AddComponentParameter(454, "Id", "SaveForm");
                                    items.AddComponentParameter(455, "Align", ItemAlign.Right);
                                    items.AddComponentParameter(456, "Disabled", SetOpenEditableFormState());
                                    items.CloseComponent();
                                    items.AddMarkupContent(457, "\r\n                            ");
                                    items.OpenComponent<ToolbarItem>(458);
                                    items.AddComponentParameter(459, "PrefixIcon", "e-icons e-close");
                                    items.AddComponentParameter(460, "TooltipText", StrRec["GlobalCancel"].Value);
                                    items.AddComponentParameter(461, "Id", "CancelForm");
                                    items.AddComponentParameter(462, "Text", StrRec["GlobalCancel"].Value);
                                    items.AddComponentParameter(463, "Align", ItemAlign.Right);
                                    items.AddComponentParameter(464, "Disabled", SetOpenEditableFormState());
                                    items.CloseComponent();
                                    items.AddMarkupContent(465, "\r\n                            ");
                                    // The attachment item is enabled or disabled by
                                    // SetDisabledStateOfFormUploadFormButtion. The upload dialog
                                    // further down is driven by VisibilityFileUpload.
                                    items.OpenComponent<ToolbarItem>(466);
                                    items.AddComponentParameter(467, "PrefixIcon", "e-icons e-chevron-up-double");
                                    items.AddComponentParameter(468, "TooltipText", StrRec["RecordsPageAddAttachment"].Value);
                                    items.AddComponentParameter(469, "Text", StrRec["RecordsPageAddAttachment"].Value);
                                    items.AddComponentParameter(470, "Id", "FileUpload");
                                    items.AddComponentParameter(471, "Align", ItemAlign.Right);
                                    items.AddComponentParameter(472, "Disabled", SetDisabledStateOfFormUploadFormButtion());
                                    items.CloseComponent();
                                    items.AddMarkupContent(473, "\r\n                            ");
                                    // The sign item is disabled whenever canNotBeSigned returns
                                    // true. The signature dialog further down collects the reason,
                                    // name and password.
                                    items.OpenComponent<ToolbarItem>(474);
                                    items.AddComponentParameter(475, "PrefixIcon", "e-icons e-sign");
                                    items.AddComponentParameter(476, "TooltipText", StrRec["RecordsPageSignForm"].Value);
                                    items.AddComponentParameter(477, "Text", StrRec["RecordsPageSignForm"].Value);
                                    items.AddComponentParameter(478, "Id", "SignForm");
                                    items.AddComponentParameter(479, "Align", ItemAlign.Right);
                                    items.AddComponentParameter(480, "Disabled", canNotBeSigned());
                                    items.CloseComponent();
                                }));
                                toolbar.CloseComponent();
                            }));
                            panel.CloseComponent();
                            panel.AddMarkupContent(481, "\r\n\r\n                    ");
                            // The summary box uses layout 2 of GetRecordPreview, while the list's
                            // preview pane uses layout 1. The same method feeds both modes.
                            panel.OpenElement(482, "div");
                            panel.AddAttribute(483, "class", "recordSummaryBox");
                            panel.AddContent(484, GetRecordPreview(2));
                            panel.CloseElement();
                        }));
                        panels.CloseComponent();
                        panels.AddMarkupContent(485, "\r\n            ");

                        // Panel Two covers columns 0 to 2 and rows 1 to 4 and lists the forms of
                        // the record.
                        panels.OpenComponent<DashboardLayoutPanel>(486);
                        panels.AddComponentParameter(487, "Id", "Two");
                        panels.AddComponentParameter(488, "Column", 0);
                        panels.AddComponentParameter(489, "Row", 1);
                        panels.AddComponentParameter(490, "SizeX", 3);
                        panels.AddComponentParameter(491, "SizeY", 4);
                        panels.AddAttribute(492, "ContentTemplate", (RenderFragment)(panel =>
                        {
                            panel.OpenElement(493, "span");
                            panel.AddAttribute(494, "class", "recordPagePanel");
                            // On a plain span, SizeX is only an HTML attribute. The panel's width
                            // comes from the DashboardLayoutPanel parameters.
                            panel.AddAttribute(495, "SizeX", "1");
                            // When AllFormsOfRecord is null, the panel shows "Keine Formulare in
                            // Akte". An empty list is not null and renders an empty grid instead.
                            if (AllFormsOfRecord != null)
                            {
                                panel.OpenComponent<SfGrid<FormDatum>>(496);
                                // SelectedRowIndex comes from SelectedFormsstackIndex, so a
                                // re-render selects the row that the page considers current.
                                panel.AddComponentParameter(497, "SelectedRowIndex", SelectedFormsstackIndex);
                                panel.AddComponentParameter(498, "DataSource", AllFormsOfRecord);
                                panel.AddComponentParameter(499, "AllowSelection", true);
                                panel.AddComponentParameter(500, "AllowSorting", true);
                                panel.AddComponentParameter(501, "AllowPaging", false);
                                panel.AddComponentParameter(502, "EnableHover", true);
                                panel.AddComponentParameter(503, "data-enable-hover", "true");
                                panel.AddComponentParameter(504, "Width", "100%");
                                // Height 715 is in pixels and sets the grid's height inside the
                                // panel. Longer form lists scroll within the grid.
                                panel.AddComponentParameter(505, "Height", "715");
                                panel.AddAttribute(506, "ChildContent", (RenderFragment)(grid =>
                                {
                                    grid.OpenComponent<GridSortSettings>(507);
                                    grid.AddAttribute(508, "ChildContent", (RenderFragment)(sortSettings =>
                                    {
                                        sortSettings.OpenComponent<GridSortColumns>(509);
                                        sortSettings.AddAttribute(510, "ChildContent", (RenderFragment)(sortColumns =>
                                        {
                                            sortColumns.OpenComponent<GridSortColumn>(511);
                                            // Forms are sorted by FormOrder and then
                                            // FormOrderSubIndex, so repeated instances of a form
                                            // stay next to each other.
                                            sortColumns.AddComponentParameter(512, "Field", "FormOrder");
                                            sortColumns.AddComponentParameter(513, "Direction", SortDirection.Ascending);
                                            sortColumns.CloseComponent();
                                            sortColumns.AddMarkupContent(514, "\r\n                                        ");
                                            sortColumns.OpenComponent<GridSortColumn>(515);
                                            sortColumns.AddComponentParameter(516, "Field", "FormOrderSubIndex");
                                            sortColumns.AddComponentParameter(517, "Direction", SortDirection.Ascending);
                                            sortColumns.CloseComponent();
                                        }));
                                        sortSettings.CloseComponent();
                                    }));
                                    grid.CloseComponent();
                                    grid.AddMarkupContent(518, "\r\n                                ");
                                    grid.OpenComponent<GridEvents<FormDatum>>(519);
                                    // QueryCellInfo calls CellInfoHandler for each cell as it
                                    // renders, so the page can adjust that cell per form.
                                    grid.AddComponentParameter(520, "QueryCellInfo", EventCallback.Factory.Create<QueryCellInfoEventArgs<FormDatum>>(this, CellInfoHandler));
                                    grid.AddComponentParameter(521, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<FormDatum>>(this, OpenFormDblClick));
                                    // A single click and a double click both go to
                                    // OpenFormDblClick, so one click already opens the form.
                                    grid.AddComponentParameter(522, "OnRecordClick", EventCallback.Factory.Create<RecordClickEventArgs<FormDatum>>(this, OpenFormDblClick));
                                    // RowSelected and RowDeselected go to SelectForm and
                                    // DeselectForm, in addition to the click handlers above.
                                    grid.AddComponentParameter(523, "RowSelected", EventCallback.Factory.Create<RowSelectEventArgs<FormDatum>>(this, SelectForm));
                                    grid.AddComponentParameter(524, "RowDeselected", EventCallback.Factory.Create<RowDeselectEventArgs<FormDatum>>(this, DeselectForm));
                                    grid.CloseComponent();
                                    grid.AddMarkupContent(525, "\r\n                                ");
                                    // WrapMode.Content wraps text only in content cells, not in
                                    // the header, so the multi-line template below makes rows
                                    // taller.
                                    grid.OpenComponent<GridTextWrapSettings>(526);
                                    grid.AddComponentParameter(527, "WrapMode", WrapMode.Content);
                                    grid.CloseComponent();
                                    grid.AddMarkupContent(528, "\r\n                                ");
                                    grid.OpenComponent<GridColumns>(529);
                                    grid.AddAttribute(530, "ChildContent", (RenderFragment)(columns =>
                                    {
                                        columns.OpenComponent<GridColumn>(531);
                                        // FormType is the only column and the grid's primary key,
                                        // which the grid uses to identify rows. The cell does not
                                        // show it raw but draws the template.
                                        columns.AddComponentParameter(532, "Field", "FormType");
                                        columns.AddComponentParameter(533, "Format", "");
                                        columns.AddComponentParameter(534, "CustomAttributes", new Dictionary<string, object> { { "title", StrRec["RecordsForms"] } });
                                        columns.AddComponentParameter(535, "HeaderText", StrRec["RecordsForms"].Value);
                                        columns.AddComponentParameter(536, "TextAlign", TextAlign.Right);
                                        columns.AddComponentParameter(537, "IsPrimaryKey", true);
                                        columns.AddAttribute(538, "Template", (RenderFragment<object>)(context => cell =>
                                        {
                                            // The cell stacks, in order: the bold type name and
                                            // the optional label in parentheses; the status text;
                                            // the folder icon when HasAttachment is true; and a
                                            // small table with the last change date on the left
                                            // and input-error counts on the right.
                                            FormDatum form = context as FormDatum;
                                            cell.OpenElement(539, "b");
                                            cell.AddContent(540, GetFormTypeName(form.FormType.ToString()));
                                            cell.CloseElement();
                                            // Null and empty labels are both skipped. A label made
                                            // only of spaces still prints as parentheses around
                                            // those spaces.
                                            if (form.FormLabel != "" && form.FormLabel != null)
                                            {
                                                cell.AddContent(541, " (" + form.FormLabel + ")");
                                            }
                                            cell.AddMarkupContent(542, "<br>");
                                            cell.AddContent(543, GetFormStatusText(form.FormStatus));
                                            // For status 3, the cell shows present/required
                                            // signatures, for example "(1/2)".
                                            if (form.FormStatus == 3)
                                            {
                                                cell.AddContent(544, " (" + form.SignaturesPresent.ToString() + "/" + form.SignaturesRequired.ToString() + ")");
                                            }
                                            cell.AddMarkupContent(545, "<br>");
                                            // HasAttachment decides per form whether the folder
                                            // icon appears. The icon is static HTML that uses the
                                            // Syncfusion icon classes.
                                            if (HasAttachment(form))
                                            {
                                                cell.AddMarkupContent(546, "<span class=\"e-icons e-folder e-icons e-btn-icon e-icon-left\"></span>");
                                            }
                                            cell.AddMarkupContent(547, "<br>\r\n                                                ");
                                            cell.OpenElement(548, "table");
                                            cell.AddAttribute(549, "width", "100%");
                                            cell.OpenElement(550, "tr");
                                            cell.OpenElement(551, "td");
                                            cell.AddContent(552, StrRec["RecordsLastChange"].Value);
                                            cell.AddMarkupContent(553, "\r\n                                                            ");
                                            // "dd.MMM yyyy" uses the current culture's abbreviated
                                            // month names, so the month text follows the UI
                                            // culture while the day and year stay numeric.
                                            cell.AddContent(554, ": " + form.DateLastModified.ToString("dd.MMM yyyy"));
                                            cell.CloseElement();
                                            cell.AddMarkupContent(555, "\r\n                                                        ");
                                            cell.OpenElement(556, "td");
                                            cell.AddAttribute(557, "style", "text-align: right;");
                                            // Input-error counts are matched to the form by
                                            // FormVersionGuid. Forms without a summary show
                                            // nothing in the right-hand cell.
                                            if (SelectedRecordFormValidationSummary != null)
                                            {
                                                // Every summary with a matching FormVersionGuid adds
                                                // its text. Two summaries for one form therefore
                                                // both print, side by side in the same cell.
                                                foreach (FormValidationSummary summary in SelectedRecordFormValidationSummary)
                                                {
                                                    if (summary.FormVersionGuid == form.FormVersionGuid)
                                                    {
                                                        cell.AddContent(558, StrRec["RecordsInputErros"].Value);
                                                        cell.AddContent(559, ": " + summary.DataPointInputEditChecks.ToString());
                                                    }
                                                }
                                            }
                                            cell.CloseElement();
                                            cell.CloseElement();
                                            cell.CloseElement();
                                        }));
                                        columns.CloseComponent();
                                    }));
                                    grid.CloseComponent();
                                    grid.AddMarkupContent(560, "\r\n                                ");
                                    // The GridTemplates child has no templates set, so this grid
                                    // has no toolbar template.
                                    grid.OpenComponent<GridTemplates>(561);
                                    grid.CloseComponent();
                                }));
                                // The forms grid is captured into sfGridForms only while it
                                // renders. When AllFormsOfRecord is null, the field keeps its last
                                // instance.
                                panel.AddComponentReferenceCapture(562, value => sfGridForms = (SfGrid<FormDatum>)value);
                                panel.CloseComponent();
                            }
                            else
                            {
                                panel.AddMarkupContent(563, "<p><em>Keine Formulare in Akte</em></p>");
                            }
                            panel.CloseElement();
                        }));
                        panels.CloseComponent();
                        panels.AddMarkupContent(564, "\r\n            ");

                        // Panel Three covers columns 3 to 7 and rows 1 to 4 and hosts the form
                        // editor.
                        panels.OpenComponent<DashboardLayoutPanel>(565);
                        panels.AddComponentParameter(566, "Id", "Three");
                        panels.AddComponentParameter(567, "Column", 3);
                        panels.AddComponentParameter(568, "Row", 1);
                        panels.AddComponentParameter(569, "SizeX", 5);
                        panels.AddComponentParameter(570, "SizeY", 4);
                        panels.AddAttribute(571, "ContentTemplate", (RenderFragment)(panel =>
                        {
                            panel.OpenElement(572, "div");
                            // The wrapper fills the panel and scrolls both ways, so a long or wide
                            // form stays inside its panel.
                            panel.AddAttribute(573, "style", "width:100%;height:100%;overflow:scroll");
                            panel.OpenElement(574, "span");
                            panel.AddAttribute(575, "class", "recordPagePanel");
                            // Unlike the new-record editor, this one also receives FormisEditable
                            // and SelectedForm. It is captured into formToEdit.
                            panel.OpenComponent<FormsControl>(576);
                            panel.AddComponentParameter(577, "FormisEditable", FormisEditable);
                            panel.AddComponentParameter(578, "FormDescription", formSpecToLoad);
                            panel.AddComponentParameter(579, "FormType", SelectedFormType);
                            panel.AddComponentParameter(580, "FormSelectionLists", FormSelectionLists);
                            panel.AddComponentParameter(581, "FormSelectionListItems", FormSelectionListItems);
                            panel.AddComponentParameter(582, "SelectedForm", SelectedForm);
                            panel.AddComponentParameter(583, "SdvCheckStatus", AllActiveSdvCheckStatusForForm);
                            panel.AddComponentParameter(584, "QButtonPressed", EventCallback.Factory.Create<string>(this, QClicked));
                            panel.AddComponentParameter(585, "SButtonPressed", EventCallback.Factory.Create<string>(this, SClicked));
                            panel.AddComponentReferenceCapture(586, value => formToEdit = (FormsControl)value);
                            panel.CloseComponent();
                            panel.CloseElement();
                            panel.CloseElement();
                        }));
                        panels.CloseComponent();
                        panels.AddMarkupContent(587, "\r\n\r\n\r\n            ");

                        // Panel Four covers columns 8 and 9 and rows 1 to 4. It is split into two
                        // half-height scrolling grey boxes: attachments on top and signatures
                        // below.
                        panels.OpenComponent<DashboardLayoutPanel>(588);
                        panels.AddComponentParameter(589, "Id", "Four");
                        panels.AddComponentParameter(590, "Column", 8);
                        panels.AddComponentParameter(591, "Row", 1);
                        panels.AddComponentParameter(592, "SizeX", 2);
                        panels.AddComponentParameter(593, "SizeY", 4);
                        panels.AddAttribute(594, "ContentTemplate", (RenderFragment)(panel =>
                        {
                            // The attachments and signatures panel stays empty until a form is
                            // selected.
                            if (SelectedForm == null)
                            {
                                return;
                            }
                            panel.OpenElement(595, "div");
                            panel.AddAttribute(596, "style", "width:100%;height:50%;overflow-y:scroll; background-color:lightgray; margin: 5px; padding: 5px");
                            panel.OpenElement(597, "span");
                            panel.AddAttribute(598, "class", "attachmentsPanel");
                            panel.AddMarkupContent(599, "<span class=\"attachmentHeadline\">Anhänge</span>");
                            // With required attachment types, attachments are grouped by FileType
                            // equal to the type ID, and each group gets its own grid. Attachments
                            // whose FileType matches no required type are not listed in that case.
                            // Without required types, every attachment is listed flat with a
                            // delete button.
                            if (SelectedFormRequiredAttachments != null)
                            {
                                foreach (UploadType ut in SelectedFormRequiredAttachments)
                                {
                                    // Each required attachment type gets its own block, headed by
                                    // the type's Text.
                                    panel.OpenElement(600, "div");
                                    panel.AddAttribute(601, "style", "margin-top: 5px;");
                                    panel.OpenElement(602, "span");
                                    panel.AddAttribute(603, "class", "attachmentCatHeadline");
                                    panel.AddContent(604, ut.Text);
                                    panel.CloseElement();
                                    panel.AddMarkupContent(605, "\r\n                                            <br>");
                                    // Where is lazy, so matchingAttachments filters again each
                                    // time the grid enumerates it, and the count check runs the
                                    // same filter once more. For a type with ID 2 and two
                                    // attachments whose FileType is 2, the count is 2 and the grid
                                    // shows both.
                                    IEnumerable<FormAttachment> matchingAttachments = attachmentsToSelectedForm.Where(a => a.FileType == ut.ID);
                                    if (attachmentsToSelectedForm.Where(a => a.FileType == ut.ID).Count() == 0)
                                    {
                                        panel.AddMarkupContent(606, "<div><span class=\"attachementEntry\">Keine entsprechenden Anhänge vorhanden</span>\r\n                                                    <br></div>");
                                    }
                                    else
                                    {
                                        // Each type that has attachments gets its own grid with
                                        // only a file-name column. A click or double click on a
                                        // row goes to OpenAttachment.
                                        panel.OpenComponent<SfGrid<FormAttachment>>(607);
                                        panel.AddComponentParameter(608, "DataSource", matchingAttachments);
                                        panel.AddComponentParameter(609, "ID", "attachmentGrid");
                                        panel.AddComponentParameter(610, "AllowSelection", true);
                                        panel.AddComponentParameter(611, "AllowSorting", true);
                                        panel.AddComponentParameter(612, "AllowPaging", false);
                                        panel.AddComponentParameter(613, "EnableHover", true);
                                        panel.AddComponentParameter(614, "Width", "100%");
                                        panel.AddAttribute(615, "ChildContent", (RenderFragment)(grid =>
                                        {
                                            grid.OpenComponent<GridEvents<FormAttachment>>(616);
                                            grid.AddComponentParameter(617, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<FormAttachment>>(this, OpenAttachment));
                                            grid.AddComponentParameter(618, "OnRecordClick", EventCallback.Factory.Create<RecordClickEventArgs<FormAttachment>>(this, OpenAttachment));
                                            grid.CloseComponent();
                                            grid.AddMarkupContent(619, "\r\n                                                    ");
                                            grid.OpenComponent<GridColumns>(620);
                                            grid.AddAttribute(621, "ChildContent", (RenderFragment)(columns =>
                                            {
                                                columns.OpenComponent<GridColumn>(622);
                                                columns.AddComponentParameter(623, "Field", "OriginalFileName");
                                                columns.AddAttribute(624, "Template", (RenderFragment<object>)(context => cell =>
                                                {
                                                    FormAttachment att = context as FormAttachment;
                                                    cell.OpenElement(625, "div");
                                                    cell.AddContent(626, att.OriginalFileName);
                                                    cell.CloseElement();
                                                    cell.AddMarkupContent(627, "\r\n                                                                      ");
                                                    cell.OpenElement(628, "div");
                                                    cell.AddAttribute(629, "style", "text-align:right; width:100%;");
                                                    cell.OpenElement(630, "button");
                                                    // stopPropagation keeps the Delete click from also
                                                    // firing the row click, which would open the
                                                    // attachment.
                                                    cell.AddEventStopPropagationAttribute(631, "onclick", true);
                                                    // The lambda captures att, the attachment of this
                                                    // row, so each Delete button passes its own row to
                                                    // DeleteAttachButtonClick.
                                                    cell.AddAttribute(632, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteAttachButtonClick(att)));
                                                    cell.AddContent(633, "Delete");
                                                    cell.CloseElement();
                                                    cell.CloseElement();
                                                }));
                                                columns.CloseComponent();
                                            }));
                                            grid.CloseComponent();
                                        }));
                                        panel.AddComponentReferenceCapture(634, value => sfgridFormAttachments = (SfGrid<FormAttachment>)value);
                                        panel.CloseComponent();
                                    }
                                    panel.CloseElement();
                                }
                            }
                            else if (attachmentsToSelectedForm.Count == 0)
                            {
                                panel.AddMarkupContent(635, "<div><span class=\"UI_Response\">Keine entsprechenden Anhänge vorhanden</span>\r\n                                            <br></div>");
                            }
                            else
                            {
                                // The flat list prints each file name followed by a Löschen button
                                // with no separating element, so the entries flow inline. Each
                                // button's lambda captures its own foreach variable.
                                foreach (FormAttachment attachment in attachmentsToSelectedForm)
                                {
                                    panel.AddContent(636, attachment.OriginalFileName);
                                    panel.OpenComponent<SfButton>(637);
                                    panel.AddComponentParameter(638, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteAttachButtonClick(attachment)));
                                    panel.AddAttribute(639, "ChildContent", (RenderFragment)(button => button.AddMarkupContent(640, "Löschen")));
                                    panel.CloseComponent();
                                }
                            }
                            panel.CloseElement();
                            panel.CloseElement();
                            panel.AddMarkupContent(641, "\r\n                        ");
                            // The signatures box lists each required reason with its signatures.
                            // After the last reason comes the button that removes signatures.
                            panel.OpenElement(642, "div");
                            panel.AddAttribute(643, "style", "width:100%;height:50%;overflow-y:scroll; background-color:lightgray; margin: 5px; padding: 5px;");
                            panel.OpenElement(644, "span");
                            panel.AddAttribute(645, "class", "signaturesPanel");
                            panel.AddMarkupContent(646, "<b>Signaturen</b>");
                            // A signature is shown under a reason only when its SignatureReason
                            // text equals the reason's Text and it is not revoked. The match is on
                            // text, so renaming a reason hides the signatures made under the old
                            // name.
                            if (SelectedFormRequiredSignature != null)
                            {
                                foreach (SignatureReason reason in SelectedFormRequiredSignature)
                                {
                                    panel.OpenElement(647, "div");
                                    panel.AddAttribute(648, "style", "margin-top: 5px;");
                                    panel.AddMarkupContent(649, "\r\n                                            Zweck der Signatur:<br>\r\n                                            ");
                                    panel.AddContent(650, reason.Text);
                                    panel.AddMarkupContent(651, "\r\n                                            <br>");
                                    // When signaturesInSelectedForm is null, the reason is listed
                                    // with nothing under it. An empty list prints "Signatur nicht
                                    // vorhanden" under every reason.
                                    if (signaturesInSelectedForm != null)
                                    {
                                        if (signaturesInSelectedForm.Count == 0)
                                        {
                                            panel.AddMarkupContent(652, "<span class=\"UI_Response\">Signatur nicht vorhanden</span>");
                                        }
                                        else
                                        {
                                            foreach (FormSignature signature in signaturesInSelectedForm)
                                            {
                                                // A reason with no matching signature shows nothing
                                                // beneath its text. When two signatures match, both
                                                // render, and the second one's "Name:" follows the
                                                // first one's timestamp with no line break.
                                                if (signature.SignatureReason == reason.Text && !signature.SignatureRevoked)
                                                {
                                                    panel.AddContent(653, "Name:");
                                                    panel.AddMarkupContent(654, "<br>");
                                                    panel.AddContent(655, signature.SignerName);
                                                    panel.AddMarkupContent(656, "<br>");
                                                    panel.AddContent(657, "Datum");
                                                    panel.AddMarkupContent(658, "<br>");
                                                    // ToShortDateString and ToShortTimeString use the
                                                    // current culture's short patterns, joined by a
                                                    // single space.
                                                    panel.AddContent(659, signature.Timestamp.ToShortDateString() + " " + signature.Timestamp.ToShortTimeString());
                                                }
                                            }
                                        }
                                    }
                                    panel.CloseElement();
                                }
                                panel.OpenElement(660, "div");
                                panel.AddAttribute(661, "style", "padding-top: 10px;");
                                panel.OpenComponent<SfButton>(662);
                                // The remove button appears only when required signatures exist.
                                // It calls RemoveSignaturesAsync.
                                panel.AddComponentParameter(663, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RemoveSignaturesAsync));
                                panel.AddAttribute(664, "ChildContent", (RenderFragment)(button => button.AddContent(665, "Signaturen entfernen")));
                                panel.CloseComponent();
                                panel.CloseElement();
                            }
                            else
                            {
                                panel.AddMarkupContent(666, "<div><span class=\"UI_Response\">Signatur nicht vorhanden</span>\r\n                                        <br></div>");
                            }
                            panel.CloseElement();
                            panel.CloseElement();
                        }));
                        panels.CloseComponent();
                    }));
                    dashboard.CloseComponent();
                }));
                // The dashboard is captured into dashboardRecord after its whole panel tree is
                // emitted. A reference capture has to follow a component's attributes and content,
                // so it sits just before CloseComponent.
                builder.AddComponentReferenceCapture(667, value => dashboardRecord = (SfDashboardLayout)value);
                builder.CloseComponent();

                // The dialogs are prerendered and hidden, and their Visible parameters are bound
                // two-way. Closing a dialog with its close icon writes false back into the
                // matching field.
                builder.OpenComponent<SfDialog>(668);
                // The new-query dialog is a modal 500 pixels wide with a minimum height of 300.
                // IsModal lays an overlay over the page, so the page cannot be used until the
                // dialog closes.
                builder.AddComponentParameter(669, "Width", "500px");
                builder.AddComponentParameter(670, "MinHeight", "300px");
                builder.AddComponentParameter(671, "ShowCloseIcon", true);
                builder.AddComponentParameter(672, "AllowPrerender", true);
                builder.AddComponentParameter(673, "IsModal", true);
                builder.AddComponentParameter(674, "Visible", NewQueryVisible);
                builder.AddComponentParameter(675, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { NewQueryVisible = value; }));
                builder.AddAttribute(676, "ChildContent", (RenderFragment)(dialog =>
                {
                    dialog.OpenComponent<DialogTemplates>(677);
                    dialog.AddAttribute(678, "Header", (RenderFragment)(header => header.AddContent(679, " New Query")));
                    dialog.AddAttribute(680, "Content", (RenderFragment)(content =>
                    {
                        content.AddMarkupContent(681, "\r\n                New query for field: ");
                        // SelectedQueryFieldName is rendered as encoded text after the prompt.
                        content.AddContent(682, SelectedQueryFieldName);
                        content.AddMarkupContent(683, "\r\n                ");
                        // The query text box has no Value binding. The typed text can only be read
                        // through the captured sftbNewQueryText reference.
                        content.OpenComponent<SfTextBox>(684);
                        content.AddComponentParameter(685, "Placeholder", "Text for new query");
                        content.AddComponentParameter(686, "FloatLabelType", FloatLabelType.Auto);
                        content.AddComponentParameter(687, "Multiline", true);
                        content.AddComponentReferenceCapture(688, value => sftbNewQueryText = (SfTextBox)value);
                        content.CloseComponent();
                    }));
                    dialog.CloseComponent();
                    dialog.AddMarkupContent(689, "\r\n        ");
                    dialog.OpenComponent<DialogButtons>(690);
                    dialog.AddAttribute(691, "ChildContent", (RenderFragment)(buttons =>
                    {
                        buttons.OpenComponent<DialogButton>(692);
                        buttons.AddComponentParameter(693, "Content", "OK");
                        buttons.AddComponentParameter(694, "IsPrimary", true);
                        // The only button is OK, handled by NewQueryMessageOkButtonClick. Closing
                        // through the icon just hides the dialog through the VisibleChanged
                        // lambda.
                        buttons.AddComponentParameter(695, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, NewQueryMessageOkButtonClick));
                        buttons.CloseComponent();
                    }));
                    dialog.CloseComponent();
                }));
                builder.CloseComponent();

                // The blocking-errors dialog states that errors prevent the record from being
                // continued and lists them. Its only button is OK, handled by
                // BlockingErrorMessageOkButtonClick.
                builder.OpenComponent<SfDialog>(696);
                builder.AddComponentParameter(697, "Width", "500px");
                builder.AddComponentParameter(698, "MinHeight", "300px");
                builder.AddComponentParameter(699, "ShowCloseIcon", true);
                builder.AddComponentParameter(700, "AllowPrerender", true);
                builder.AddComponentParameter(701, "IsModal", true);
                builder.AddComponentParameter(702, "Visible", VisibilityBlockingErrorsMessage);
                builder.AddComponentParameter(703, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { VisibilityBlockingErrorsMessage = value; }));
                builder.AddAttribute(704, "ChildContent", (RenderFragment)(dialog =>
                {
                    dialog.OpenComponent<DialogTemplates>(705);
                    dialog.AddAttribute(706, "Header", (RenderFragment)(header => header.AddContent(707, " Fehler in der Akte")));
                    dialog.AddAttribute(708, "Content", (RenderFragment)(content =>
                    {
                        content.AddMarkupContent(709, " In der Akte befinden sich noch Fehler, die das Fortführen der Akte verhindern. Korrigieren Sie die Fehler und versuchen Sie den Vorgang erneut.  ");
                        // The messages of the failed blocking edit checks.
                        content.OpenElement(1700, "ul");
                        // Each message becomes one list item, and an empty collection renders an
                        // empty list. The sequence numbers 1700 to 1702 lie outside the main run
                        // but are not used anywhere else in this method.
                        foreach (string message in BlockingErrorMessages)
                        {
                            content.OpenElement(1701, "li");
                            content.AddContent(1702, message);
                            content.CloseElement();
                        }
                        content.CloseElement();
                    }));
                    dialog.CloseComponent();
                    dialog.AddMarkupContent(710, "\r\n        ");
                    dialog.OpenComponent<DialogButtons>(711);
                    dialog.AddAttribute(712, "ChildContent", (RenderFragment)(buttons =>
                    {
                        buttons.OpenComponent<DialogButton>(713);
                        buttons.AddComponentParameter(714, "Content", "OK");
                        buttons.AddComponentParameter(715, "IsPrimary", true);
                        buttons.AddComponentParameter(716, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, BlockingErrorMessageOkButtonClick));
                        buttons.CloseComponent();
                    }));
                    dialog.CloseComponent();
                }));
                builder.CloseComponent();

                // The record-errors dialog asks whether to close the record despite non-blocking
                // errors and continue in a follow-up record. Fortführen calls
                // ErrorMessageContinueButtonClick, and Abbrechen calls
                // ErrorMessageCancelButtonClick.
                builder.OpenComponent<SfDialog>(717);
                builder.AddComponentParameter(718, "Width", "500px");
                builder.AddComponentParameter(719, "MinHeight", "300px");
                builder.AddComponentParameter(720, "ShowCloseIcon", true);
                builder.AddComponentParameter(721, "AllowPrerender", true);
                builder.AddComponentParameter(722, "IsModal", true);
                builder.AddComponentParameter(723, "Visible", VisibilityRecordErrorsMessage);
                builder.AddComponentParameter(724, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { VisibilityRecordErrorsMessage = value; }));
                builder.AddAttribute(725, "ChildContent", (RenderFragment)(dialog =>
                {
                    dialog.OpenComponent<DialogTemplates>(726);
                    dialog.AddAttribute(727, "Header", (RenderFragment)(header => header.AddContent(728, "Fehler in der Akte")));
                    dialog.AddAttribute(729, "Content", (RenderFragment)(content => content.AddMarkupContent(730, "In der Akte befinden sich noch Fehler, die aber das Fortführen der Akte nicht verhindern. Möchten Sie diese Akte jetzt abschließen und in einer Folgeakte fortführen?")));
                    dialog.CloseComponent();
                    dialog.AddMarkupContent(731, "\r\n        ");
                    dialog.OpenComponent<DialogButtons>(732);
                    dialog.AddAttribute(733, "ChildContent", (RenderFragment)(buttons =>
                    {
                        buttons.OpenComponent<DialogButton>(734);
                        buttons.AddComponentParameter(735, "Content", "Fortführen");
                        buttons.AddComponentParameter(736, "IsPrimary", true);
                        buttons.AddComponentParameter(737, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ErrorMessageContinueButtonClick));
                        buttons.CloseComponent();
                        buttons.AddMarkupContent(738, "\r\n            ");
                        buttons.OpenComponent<DialogButton>(739);
                        buttons.AddComponentParameter(740, "Content", "Abbrechen");
                        buttons.AddComponentParameter(741, "IsPrimary", true);
                        buttons.AddComponentParameter(742, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ErrorMessageCancelButtonClick));
                        buttons.CloseComponent();
                    }));
                    dialog.CloseComponent();
                }));
                builder.CloseComponent();

                // The signature dialog is 600 pixels wide. Its three inputs for reason, signer
                // name and password have no value bindings and are reached through their captured
                // references.
                builder.OpenComponent<SfDialog>(743);
                builder.AddComponentParameter(744, "Width", "600px");
                builder.AddComponentParameter(745, "MinHeight", "350px");
                builder.AddComponentParameter(746, "ShowCloseIcon", true);
                builder.AddComponentParameter(747, "AllowPrerender", true);
                builder.AddComponentParameter(748, "IsModal", true);
                builder.AddComponentParameter(749, "Visible", VisibilitySignatureMessage);
                builder.AddComponentParameter(750, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { VisibilitySignatureMessage = value; }));
                builder.AddAttribute(751, "ChildContent", (RenderFragment)(dialog =>
                {
                    dialog.OpenComponent<DialogTemplates>(752);
                    dialog.AddAttribute(753, "Header", (RenderFragment)(header => header.AddContent(754, StrRec["SignatureSign"].Value)));
                    dialog.AddAttribute(755, "Content", (RenderFragment)(content =>
                    {
                        content.OpenElement(756, "div");
                        content.AddContent(757, StrRec["SignatureInstruction"].Value);
                        content.CloseElement();
                        content.AddMarkupContent(758, "\r\n                ");
                        content.OpenElement(759, "div");
                        // The reason list shows SignatureReason items, with ID as the value field
                        // and Text as the display field. Its value type parameter is string.
                        content.OpenComponent<SfDropDownList<string, SignatureReason>>(760);
                        content.AddComponentParameter(761, "Placeholder", StrRec["SignatureSelectReason"].Value);
                        // The cast gives the DataSource the type IEnumerable<SignatureReason>,
                        // matching the drop-down's item type argument.
                        content.AddComponentParameter(762, "DataSource", (IEnumerable<SignatureReason>)signatureReasons);
                        content.AddAttribute(763, "ChildContent", (RenderFragment)(dropDown =>
                        {
                            dropDown.OpenComponent<DropDownListFieldSettings>(764);
                            dropDown.AddComponentParameter(765, "Value", "ID");
                            dropDown.AddComponentParameter(766, "Text", "Text");
                            dropDown.CloseComponent();
                        }));
                        content.AddComponentReferenceCapture(767, value => sftbSignatureReason = (SfDropDownList<string, SignatureReason>)value);
                        content.CloseComponent();
                        content.CloseElement();
                        content.AddMarkupContent(768, "\r\n                ");
                        content.OpenElement(769, "div");
                        content.OpenComponent<SfTextBox>(770);
                        content.AddComponentParameter(771, "Placeholder", "Name");
                        content.AddComponentParameter(772, "FloatLabelType", FloatLabelType.Auto);
                        content.AddComponentReferenceCapture(773, value => sftbSignerName = (SfTextBox)value);
                        content.CloseComponent();
                        content.CloseElement();
                        content.AddMarkupContent(774, "\r\n                ");
                        content.OpenElement(775, "div");
                        content.OpenComponent<SfTextBox>(776);
                        content.AddComponentParameter(777, "Placeholder", StrRec["SignaturePassword"].Value);
                        content.AddComponentParameter(778, "FloatLabelType", FloatLabelType.Auto);
                        // InputType.Password makes the browser mask the typed characters. Sequence
                        // number 1713 lies outside the main run but is not used anywhere else in
                        // this method.
                        content.AddComponentParameter(1713, "Type", InputType.Password);
                        content.AddComponentReferenceCapture(779, value => sftbSignaturePassword = (SfTextBox)value);
                        content.CloseComponent();
                        content.CloseElement();
                        // A wrong signature password is refused with this message.
                        content.OpenElement(1710, "div");
                        content.AddAttribute(1711, "class", "UI_ErrorResponse");
                        // An empty or null signatureErrorMessage leaves the error div blank. The
                        // div is always in the tree, so a message can appear without adding
                        // frames.
                        content.AddContent(1712, signatureErrorMessage);
                        content.CloseElement();
                    }));
                    dialog.CloseComponent();
                    dialog.AddMarkupContent(780, "\r\n        ");
                    dialog.OpenComponent<DialogButtons>(781);
                    dialog.AddAttribute(782, "ChildContent", (RenderFragment)(buttons =>
                    {
                        buttons.OpenComponent<DialogButton>(783);
                        buttons.AddComponentParameter(784, "Content", StrRec["SignatureSignButton"].Value);
                        buttons.AddComponentParameter(785, "IsPrimary", true);
                        // The sign button calls SignatureSignButtonClick and the cancel button
                        // calls SignatureCancelButtonClick. Both texts are localized.
                        buttons.AddComponentParameter(786, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SignatureSignButtonClick));
                        buttons.CloseComponent();
                        buttons.AddMarkupContent(787, "\r\n            ");
                        buttons.OpenComponent<DialogButton>(788);
                        buttons.AddComponentParameter(789, "Content", StrRec["SignatureCancel"].Value);
                        buttons.AddComponentParameter(790, "IsPrimary", true);
                        buttons.AddComponentParameter(791, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SignatureCancelButtonClick));
                        buttons.CloseComponent();
                    }));
                    dialog.CloseComponent();
                }));
                builder.CloseComponent();

                // The upload dialog offers a choice of upload type and a file uploader. Hochladen
                // calls FileUploadUploadButtonClick, and Abbrechen calls
                // FileUploadCancelButtonClick.
                builder.OpenComponent<SfDialog>(792);
                builder.AddComponentParameter(793, "Width", "600px");
                builder.AddComponentParameter(794, "MinHeight", "350px");
                builder.AddComponentParameter(795, "ShowCloseIcon", true);
                builder.AddComponentParameter(796, "AllowPrerender", true);
                builder.AddComponentParameter(797, "IsModal", true);
                builder.AddComponentParameter(798, "Visible", VisibilityFileUpload);
                builder.AddComponentParameter(799, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { VisibilityFileUpload = value; }));
                builder.AddAttribute(800, "ChildContent", (RenderFragment)(dialog =>
                {
                    dialog.OpenComponent<DialogTemplates>(801);
                    dialog.AddAttribute(802, "Header", (RenderFragment)(header => header.AddContent(803, "File Upload")));
                    dialog.AddAttribute(804, "Content", (RenderFragment)(content =>
                    {
                        content.AddMarkupContent(805, "<div>Bitte wählen Sie die Art des Uploads und die Datei aus.</div>\r\n                ");
                        content.OpenElement(806, "div");
                        // The upload-type list shows UploadType items from uploadTypes, with ID as
                        // the value field and Text as the display field. It is captured into
                        // ddlUploadTypes.
                        content.OpenComponent<SfDropDownList<string, UploadType>>(807);
                        content.AddComponentParameter(808, "Placeholder", "Wählen Sie die Art des Uploads aus.");
                        content.AddComponentParameter(809, "DataSource", (IEnumerable<UploadType>)uploadTypes);
                        content.AddAttribute(810, "ChildContent", (RenderFragment)(dropDown =>
                        {
                            dropDown.OpenComponent<DropDownListFieldSettings>(811);
                            dropDown.AddComponentParameter(812, "Value", "ID");
                            dropDown.AddComponentParameter(813, "Text", "Text");
                            dropDown.CloseComponent();
                        }));
                        content.AddComponentReferenceCapture(814, value => ddlUploadTypes = (SfDropDownList<string, UploadType>)value);
                        content.CloseComponent();
                        content.CloseElement();
                        content.AddMarkupContent(815, "\r\n                ");
                        content.OpenElement(816, "div");
                        content.OpenComponent<SfUploader>(817);
                        content.AddComponentParameter(818, "AutoUpload", true);
                        // Only single .jpg, .png or .pdf files are accepted, and they upload as
                        // soon as they are chosen. The chosen type comes from ddlUploadTypes, read
                        // when the Hochladen button is clicked.
                        content.AddComponentParameter(819, "AllowedExtensions", ".jpg, .png, .pdf");
                        content.AddComponentParameter(820, "AllowMultiple", false);
                        content.AddAttribute(821, "ChildContent", (RenderFragment)(uploader =>
                        {
                            uploader.OpenComponent<UploaderEvents>(822);
                            // Each change in the uploader's file list calls OnFileUploadChange
                            // with the upload arguments.
                            uploader.AddComponentParameter(823, "ValueChange", EventCallback.Factory.Create<UploadChangeEventArgs>(this, OnFileUploadChange));
                            uploader.CloseComponent();
                        }));
                        content.AddComponentReferenceCapture(824, value => attachmentUploader = (SfUploader)value);
                        content.CloseComponent();
                        content.CloseElement();
                    }));
                    dialog.CloseComponent();
                    dialog.AddMarkupContent(825, "\r\n        ");
                    dialog.OpenComponent<DialogButtons>(826);
                    dialog.AddAttribute(827, "ChildContent", (RenderFragment)(buttons =>
                    {
                        buttons.OpenComponent<DialogButton>(828);
                        buttons.AddComponentParameter(829, "Content", "Hochladen");
                        buttons.AddComponentParameter(830, "IsPrimary", true);
                        buttons.AddComponentParameter(831, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, FileUploadUploadButtonClick));
                        buttons.CloseComponent();
                        buttons.AddMarkupContent(832, "\r\n            ");
                        buttons.OpenComponent<DialogButton>(833);
                        buttons.AddComponentParameter(834, "Content", "Abbrechen");
                        buttons.AddComponentParameter(835, "IsPrimary", true);
                        buttons.AddComponentParameter(836, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, FileUploadCancelButtonClick));
                        buttons.CloseComponent();
                    }));
                    dialog.CloseComponent();
                }));
                builder.CloseComponent();

                // The delete-attachment dialog names the file in bold and asks for confirmation.
                // Yes calls DeleteAttachConfirmButtonClick and No calls DeleteAttachCancelClick.
                builder.OpenComponent<SfDialog>(837);
                builder.AddComponentParameter(838, "Width", "500px");
                builder.AddComponentParameter(839, "MinHeight", "250px");
                builder.AddComponentParameter(840, "ShowCloseIcon", true);
                builder.AddComponentParameter(841, "AllowPrerender", true);
                builder.AddComponentParameter(842, "IsModal", true);
                builder.AddComponentParameter(843, "Visible", VisibilityDeleteAttachmentDialog);
                builder.AddComponentParameter(844, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { VisibilityDeleteAttachmentDialog = value; }));
                builder.AddAttribute(845, "ChildContent", (RenderFragment)(dialog =>
                {
                    dialog.OpenComponent<DialogTemplates>(846);
                    dialog.AddAttribute(847, "Header", (RenderFragment)(header => header.AddMarkupContent(848, "Anhang löschen")));
                    dialog.AddAttribute(849, "Content", (RenderFragment)(content =>
                    {
                        content.OpenElement(850, "div");
                        content.AddMarkupContent(851, "Soll das angehängte Dokument<p></p>");
                        content.OpenElement(852, "b");
                        // The file name is rendered as encoded text, so special characters in a
                        // name appear literally.
                        content.AddContent(853, formAttchmentToDeleteFileName);
                        content.CloseElement();
                        content.AddMarkupContent(854, "<p></p> gelöscht werden?");
                        content.CloseElement();
                    }));
                    dialog.CloseComponent();
                    dialog.AddMarkupContent(855, "\r\n        ");
                    dialog.OpenComponent<DialogButtons>(856);
                    dialog.AddAttribute(857, "ChildContent", (RenderFragment)(buttons =>
                    {
                        buttons.OpenComponent<DialogButton>(858);
                        buttons.AddComponentParameter(859, "Content", StrRec["ButtonTextYes"].Value);
                        buttons.AddComponentParameter(860, "IsPrimary", true);
                        buttons.AddComponentParameter(861, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteAttachConfirmButtonClick));
                        buttons.CloseComponent();
                        buttons.AddMarkupContent(862, "\r\n            ");
                        buttons.OpenComponent<DialogButton>(863);
                        buttons.AddComponentParameter(864, "Content", StrRec["ButtonTextNo"].Value);
                        buttons.AddComponentParameter(865, "IsPrimary", true);
                        buttons.AddComponentParameter(866, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteAttachCancelClick));
                        buttons.CloseComponent();
                    }));
                    dialog.CloseComponent();
                }));
                builder.CloseComponent();

                // The small delete dialog asks to confirm deleting an optional form, with a
                // localized header and text. Yes calls DeleteOptFormButtonClick and No calls
                // DeleteOptFormCancelClick.
                builder.OpenComponent<SfDialog>(867);
                builder.AddComponentParameter(868, "Width", "350px");
                builder.AddComponentParameter(869, "MinHeight", "150px");
                builder.AddComponentParameter(870, "ShowCloseIcon", true);
                builder.AddComponentParameter(871, "AllowPrerender", true);
                builder.AddComponentParameter(872, "IsModal", true);
                builder.AddComponentParameter(873, "Visible", VisibilityDeleteDialog);
                builder.AddComponentParameter(874, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { VisibilityDeleteDialog = value; }));
                builder.AddAttribute(875, "ChildContent", (RenderFragment)(dialog =>
                {
                    dialog.OpenComponent<DialogTemplates>(876);
                    dialog.AddAttribute(877, "Header", (RenderFragment)(header => header.AddContent(878, StrRec["DeleteOptionalFormSecurityDialogHeader"].Value)));
                    dialog.AddAttribute(879, "Content", (RenderFragment)(content =>
                    {
                        content.OpenElement(880, "div");
                        content.AddContent(881, StrRec["DeleteOptionalFormDialogText"].Value);
                        content.CloseElement();
                    }));
                    dialog.CloseComponent();
                    dialog.AddMarkupContent(882, "\r\n        ");
                    dialog.OpenComponent<DialogButtons>(883);
                    dialog.AddAttribute(884, "ChildContent", (RenderFragment)(buttons =>
                    {
                        buttons.OpenComponent<DialogButton>(885);
                        buttons.AddComponentParameter(886, "Content", StrRec["ButtonTextYes"].Value);
                        buttons.AddComponentParameter(887, "IsPrimary", true);
                        buttons.AddComponentParameter(888, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteOptFormButtonClick));
                        buttons.CloseComponent();
                        buttons.AddMarkupContent(889, "\r\n            ");
                        buttons.OpenComponent<DialogButton>(890);
                        buttons.AddComponentParameter(891, "Content", StrRec["ButtonTextNo"].Value);
                        buttons.AddComponentParameter(892, "IsPrimary", true);
                        buttons.AddComponentParameter(893, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteOptFormCancelClick));
                        buttons.CloseComponent();
                    }));
                    dialog.CloseComponent();
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(894, "\r\n                   ");

                // The "Pdf wird erzeugt" dialog has no close icon. Only code that resets
                // showAppeasement hides it again, so every PDF path must clear the flag, including
                // paths that fail.
                builder.OpenComponent<SfDialog>(895);
                // The notice is a small modal, 380 pixels wide, with the header "Information", a
                // set text and no buttons.
                builder.AddComponentParameter(896, "Width", "380px");
                builder.AddComponentParameter(897, "MinHeight", "150px");
                // The missing close icon stops the user from dismissing the notice while
                // generation runs.
                builder.AddComponentParameter(898, "ShowCloseIcon", false);
                builder.AddComponentParameter(899, "AllowPrerender", true);
                builder.AddComponentParameter(900, "IsModal", true);
                builder.AddComponentParameter(901, "Visible", showAppeasement);
                builder.AddComponentParameter(902, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { showAppeasement = value; }));
                builder.AddAttribute(903, "ChildContent", (RenderFragment)(dialog =>
                {
                    dialog.OpenComponent<DialogTemplates>(904);
                    dialog.AddAttribute(905, "Header", (RenderFragment)(header => header.AddContent(906, "Information")));
                    dialog.AddAttribute(907, "Content", (RenderFragment)(content => content.AddMarkupContent(908, "<div>Pdf wird erzeugt...<br>Dies kann einen kurzen Moment in Anspruch nehmen.</div>")));
                    dialog.CloseComponent();
                }));
                // appeasementDialog holds the dialog instance, so handlers can reach the component
                // itself as well as showAppeasement.
                builder.AddComponentReferenceCapture(909, value => appeasementDialog = (SfDialog)value);
                builder.CloseComponent();
            }
        }
    }
}
