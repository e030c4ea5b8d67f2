/*
 * Renders the audit log screen by building the Blazor component tree in code instead of Razor
 * markup. It outputs a page title and heading, then a twelve-column Syncfusion dashboard. The left
 * eight columns hold a date range picker above a paged, sortable, filterable grid of AuditLog
 * records, and the right four columns hold a card showing one selected record. Its data and state
 * come from the AuditLogBase members it reads (AuditLogs, ToolbarItems, AuditLogSelected,
 * ShowDataChangeRecord), and it wires the picker's value change and the grid's record click to the
 * handlers ValueChangeHandler and AuditLogClickHandler. Repeated panels and columns go through
 * small helpers that each open their own sequence region.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Layouts;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.AuditLogs
{
    // - Page listing the audit log records with a detail card for the selected record
    // -------------------------------------------------------------------------------
    #region Audit Log page

    [Route("/AuditLogs")]
    public class AuditLogPage : AuditLogBase
    {
        /// <summary>
        /// Raw CSS emitted after the layout; it targets the e-panel-header and e-panel-content
        /// classes of the dashboard panels, giving headers a translucent grey background and
        /// content a 10px margin, full height and visible overflow.
        /// </summary>
        private const string PanelStyle =
            "<style>\r\n    .e-panel-header {\r\n        background-color: rgba(0, 0, 0, .1);\r\n        text-align: left;\r\n    }\r\n\r\n" +
            "    .e-panel-content {\r\n        margin: 10px;\r\n        height: 100%;\r\n        overflow: visible;\r\n    }\r\n\r\n</style>";

        [Inject]
        private NavigationManager Navigation { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers here are fixed literals, which Blazor's diffing uses to match
            // frames between renders, so each must stay unique within this method and never be
            // computed at runtime.
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Zalreto Spectrum")));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n");
            builder.AddMarkupContent(4, "<h3>AuditLog</h3>\r\n<br>\r\n\r\n");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col-lg-12 control-section");
            builder.AddAttribute(7, "id", "target");
            builder.OpenComponent<SfDashboardLayout>(8);
            builder.AddComponentParameter(9, "Columns", 12);
            builder.AddComponentParameter(10, "AllowResizing", false);
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(layout =>
            {
                layout.OpenComponent<DashboardLayoutPanels>(12);
                layout.AddAttribute(13, "ChildContent", (RenderFragment)(panels =>
                {
                    // The two panels split the 12 columns exactly: the grid starts at column 0 and
                    // spans 8, the detail card starts at column 8 and spans 4, so 8 + 4 = 12;
                    // changing one width means moving the other panel's column too.
                    AddPanel(panels, 14, 0, 8, BuildGridContent);
                    AddPanel(panels, 15, 8, 4, BuildDetailContent);
                }));
                layout.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(16, "\r\n\r\n");
            // The style block sits outside the layout div, so it is emitted once per page render
            // rather than once per panel.
            builder.AddMarkupContent(17, PanelStyle);
        }

        // - One dashboard panel in the first row, six rows high
        private static void AddPanel(RenderTreeBuilder builder, int sequence, int column, int sizeX, RenderFragment content)
        {
            // A region gives the helper its own sequence number space, so its internal numbers 0
            // to 6 cannot clash with the caller's, and the helper can be called twice, with outer
            // sequences 14 and 15.
            builder.OpenRegion(sequence);
            builder.OpenComponent<DashboardLayoutPanel>(0);
            builder.AddComponentParameter(1, "Column", column);
            builder.AddComponentParameter(2, "Row", 0);
            builder.AddComponentParameter(3, "SizeX", sizeX);
            // Both panels sit in row 0 and share this height, so they line up side by side.
            builder.AddComponentParameter(4, "SizeY", 6);
            // An empty fragment leaves the panel header with no content.
            builder.AddAttribute(5, "HeaderTemplate", (RenderFragment)(_ => { }));
            builder.AddAttribute(6, "ContentTemplate", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        // - Date range picker and the audit log grid
        private void BuildGridContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");

            // The generic argument DateTime? must match the one on DateRangePickerEvents below, or
            // the event component will not attach to this picker.
            builder.OpenComponent<SfDateRangePicker<DateTime?>>(1);
            builder.AddComponentParameter(2, "ShowClearButton", false);
            builder.AddComponentParameter(3, "Placeholder", "Datumsbereich wählen (optional)");
            builder.AddComponentParameter(4, "Format", "dd.MM.yyyy");
            builder.AddComponentParameter(5, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(picker =>
            {
                picker.OpenComponent<DateRangePickerEvents<DateTime?>>(7);
                // Creating the callback with this as receiver makes Blazor re-render the page
                // after ValueChangeHandler finishes, so whatever it changes in AuditLogs reaches
                // the grid on that render.
                picker.AddComponentParameter(8, "ValueChange", EventCallback.Factory.Create<RangePickerEventArgs<DateTime?>>(this, ValueChangeHandler));
                picker.CloseComponent();
            }));
            builder.CloseComponent();

            builder.AddMarkupContent(9, "\r\n<br>\r\n");

            builder.OpenComponent<SfGrid<AuditLog>>(10);
            builder.AddComponentParameter(11, "AllowResizing", true);
            // The grid receives whatever AuditLogs holds at render time; a new list assigned to it
            // appears after the next render.
            builder.AddComponentParameter(12, "DataSource", AuditLogs);
            builder.AddComponentParameter(13, "EnableHeaderFocus", true);
            builder.AddComponentParameter(14, "AllowPaging", true);
            builder.AddComponentParameter(15, "AllowSelection", true);
            builder.AddComponentParameter(16, "AllowSorting", true);
            builder.AddComponentParameter(17, "AllowFiltering", true);
            builder.AddComponentParameter(18, "Toolbar", ToolbarItems);
            builder.AddComponentParameter(19, "EnableStickyHeader", true);
            builder.AddAttribute(20, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridEvents<AuditLog>>(21);
                // A record click runs AuditLogClickHandler and then re-renders this page, which is
                // how the detail card picks up AuditLogSelected and ShowDataChangeRecord.
                grid.AddComponentParameter(22, "OnRecordClick", EventCallback.Factory.Create<RecordClickEventArgs<AuditLog>>(this, AuditLogClickHandler));
                grid.CloseComponent();

                grid.OpenComponent<GridFilterSettings>(23);
                grid.AddComponentParameter(24, "Type", FilterType.Menu);
                grid.CloseComponent();

                grid.OpenComponent<GridPageSettings>(25);
                grid.AddComponentParameter(26, "PageSize", 10);
                grid.CloseComponent();

                grid.OpenComponent<GridColumns>(27);
                grid.AddAttribute(28, "ChildContent", (RenderFragment)(columns =>
                {
                    // The Id column is the hidden primary key: the grid uses it to tell rows apart
                    // for selection and paging, but users never see it.
                    columns.OpenComponent<GridColumn>(29);
                    columns.AddComponentParameter(30, "Field", "Id");
                    columns.AddComponentParameter(31, "HeaderText", "AuditLog ID");
                    columns.AddComponentParameter(32, "TextAlign", TextAlign.Justify);
                    columns.AddComponentParameter(33, "IsPrimaryKey", true);
                    columns.AddComponentParameter(34, "IsIdentity", true);
                    columns.AddComponentParameter(35, "Visible", false);
                    columns.AddComponentParameter(36, "Width", "200");
                    columns.CloseComponent();

                    AddFilterColumn(columns, 37, "Timestamp", "Timestamp", "200");
                    // Dotted field paths make the grid read nested properties, here ModuleName of
                    // the record's Module, and LogonName of LoggedOnUser further down.
                    AddFilterColumn(columns, 38, "Module.ModuleName", "Module", "150");
                    AddFilterColumn(columns, 39, "EventId", "EventId", "120");
                    AddFilterColumn(columns, 40, "Severity", "Severity", "120");
                    AddFilterColumn(columns, 41, "EventData", "EventData", "250");
                    AddFilterColumn(columns, 42, "DataChangeRecord", "DataChangeRecord", "250");
                    AddFilterColumn(columns, 43, "LoggedOnUser.LogonName", "LoggedOnUser", "200");
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }

        // - Grid column with a menu filter
        private static void AddFilterColumn(RenderTreeBuilder builder, int sequence, string field, string headerText, string width)
        {
            // Same region technique as AddPanel, so the seven calls with outer sequences 37 to 43
            // each get distinct frames.
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            builder.AddComponentParameter(1, "Field", field);
            builder.AddComponentParameter(2, "HeaderText", headerText);
            builder.AddComponentParameter(3, "TextAlign", TextAlign.Right);
            builder.AddComponentParameter(4, "Width", width);
            // Each column repeats the menu filter type already set grid-wide by
            // GridFilterSettings.
            builder.AddComponentParameter(5, "FilterSettings", new FilterSettings { Type = FilterType.Menu });
            builder.CloseComponent();
            builder.CloseRegion();
        }

        // - Card with the user and the data change record of the selected audit log
        private void BuildDetailContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<CardContent>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
                {
                    // Until ShowDataChangeRecord is true, the card renders with empty content.
                    if (ShowDataChangeRecord)
                    {
                        content.OpenElement(4, "div");
                        content.AddAttribute(5, "style", "display:inline-flex;padding-bottom:15px");
                        content.OpenElement(6, "div");
                        content.AddAttribute(7, "style", "padding-top:20px");
                        content.OpenElement(8, "div");
                        content.AddAttribute(9, "style", "padding-top:10px;");
                        content.AddMarkupContent(10, "<b>Benutzer :</b> ");
                        // Whenever the flag is true, this relies on AuditLogSelected and its
                        // LoggedOnUser being set; AddContent HTML-encodes the text, unlike the
                        // AddMarkupContent labels around it.
                        content.AddContent(11, AuditLogSelected.LoggedOnUser.LogonName);
                        content.AddMarkupContent(12, "\r\n<br><br>\r\n");
                        content.AddMarkupContent(13, "<b>Data change Record</b> :\r\n<br><br>\r\n");
                        // A pre element keeps the record's line breaks and indentation as stored.
                        content.OpenElement(14, "pre");
                        content.AddContent(15, AuditLogSelected.DataChangeRecord);
                        content.CloseElement();
                        // These three closes end the nested divs, innermost first; their count
                        // must match the OpenElement calls above or the render tree is malformed.
                        content.CloseElement();
                        content.CloseElement();
                        content.CloseElement();
                    }
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
    #endregion
}
