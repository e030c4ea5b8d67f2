/*
 * Builds the whole matching page in code by overriding BuildRenderTree instead of using markup: a
 * title, a heading, a style block and a Syncfusion tab control with an "Offen" tab and a
 * "Zugewiesen" tab. The first tab holds a waitlist grid, allocation controls and a transplant
 * grid; the second holds a grid of existing matchings with a toolbar and dialogs. Small static
 * helpers each emit one Syncfusion component using a fixed block of sequence numbers, and the
 * builders call them at steps of ten so the blocks never overlap within one fragment. Data,
 * selection indexes, search terms, dialog flags and button states are read from fields each time a
 * fragment renders. Callbacks and reference captures write back into fields, and because every
 * callback uses this component as receiver, Blazor re-renders the page after each handled event.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Layouts;
using Grids = Syncfusion.Blazor.Grids;
using Navigations = Syncfusion.Blazor.Navigations;
using Popups = Syncfusion.Blazor.Popups;
using Action = System.Action;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Matching
{
    public partial class MathingMainPage2 : ComponentBase
    {
        /// <summary>
        /// Sequence numbers at this top level are 0 to 8 and must stay constant for each frame,
        /// because Blazor's diff matches frames by sequence. Nested RenderFragment lambdas start
        /// their own numbering again at 0.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            // PageTitle takes its text as child content, so the fixed string goes in through a
            // nested fragment rather than as a parameter.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(0, "Zalreto Spectrum")));
            builder.CloseComponent();

            builder.OpenElement(2, "h3");
            // The heading is not fixed text: it is looked up in StrRec by key at render time, like
            // the other localized headers and dialog texts on this page.
            builder.AddContent(3, (string)StrRec["MatchingPage"]);
            builder.CloseElement();
            builder.AddMarkupContent(4, "\r\n<br>\r\n");
            // The stylesheet is added as raw markup and is not escaped. The string must therefore
            // stay well-formed HTML and CSS, or the markup rendered after it breaks.
            builder.AddMarkupContent(5,
                "<style>\r\n" +
                "    .UI_Response {\r\n    color: red;\r\n    }\r\n\r\n" +
                "    .UI_Response_black {\r\n    color: black;\r\n    }\r\n\r\n" +
                "    .UI_Response_darkgreen_f {\r\n    color: darkgreen;\r\n    font-weight: bold;\r\n    font-size: larger;\r\n    }\r\n\r\n" +
                "    .UI_Response_red_f {\r\n    color: red;\r\n    font-weight: bold;\r\n    font-size: larger;\r\n    }\r\n\r\n" +
                "    #UI_Response {\r\n    color: red;\r\n    }\r\n\r\n" +
                "    #UI_Response_black {\r\n    color: black;\r\n    }\r\n\r\n" +
                "    .trtd_style {\r\n    background-color: #F8F9FA;\r\n    margin: 6px !important;\r\n    padding: 6px !important;\r\n    }\r\n\r\n" +
                "</style>\r\n");

            // The tab control wraps both dashboards. Its child content holds the TabEvents
            // registration and the TabItems, in that order.
            builder.OpenComponent<Navigations.SfTab>(6);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(tab =>
            {
                tab.OpenComponent<Navigations.TabEvents>(0);
                // OnTabSelected receives every tab switch. Because the callback has this component
                // as receiver, the page re-renders after the handler finishes.
                tab.AddComponentParameter(1, "Selected", EventCallback.Factory.Create<Navigations.SelectEventArgs>(this, OnTabSelected));
                tab.CloseComponent();
                tab.OpenComponent<Navigations.TabItems>(2);
                // The tab items are added at sequences 0 and 10. AddTabItem uses sequence,
                // sequence+1 and sequence+2, so 0–2 and 10–12 never collide.
                tab.AddAttribute(3, "ChildContent", (RenderFragment)(items =>
                {
                    // Offen
                    AddTabItem(items, 0, "Offen", BuildOpenTabContent());
                    // Zugewiesen
                    AddTabItem(items, 10, "Zugewiesen", BuildAllocatedTabContent());
                }));
                tab.CloseComponent();
            }));
            // A reference capture must come after all attributes of the component and before
            // CloseComponent. sfTabMain is only filled once the first render has completed, so it
            // is null before that.
            builder.AddComponentReferenceCapture(8, value => sfTabMain = (Navigations.SfTab)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Emits one TabItem and takes three sequence numbers, starting at the one passed in. The
        /// header text goes into a nested TabHeader, and the tab body becomes the ContentTemplate.
        /// </summary>
        private static void AddTabItem(RenderTreeBuilder items, int sequence, string header, RenderFragment content)
        {
            items.OpenComponent<Navigations.TabItem>(sequence);
            items.AddAttribute(sequence + 1, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<Navigations.TabHeader>(0);
                item.AddComponentParameter(1, "Text", header);
                item.CloseComponent();
            }));
            // The content fragment is passed through unchanged, so it runs only when the tab
            // control renders that template.
            items.AddAttribute(sequence + 2, "ContentTemplate", content);
            items.CloseComponent();
        }

        /// <summary>
        /// Both tabs use this wrapper with 13 columns, and the panel widths in each tab add up to
        /// exactly 13. Sequence numbers sequence through sequence+7 are used, and the caller's
        /// capture delegate decides which field receives the layout reference.
        /// </summary>
        private static void AddDashboard(RenderTreeBuilder builder, int sequence, RenderFragment panels, Action<SfDashboardLayout> capture)
        {
            builder.OpenComponent<SfDashboardLayout>(sequence);
            builder.AddComponentParameter(sequence + 1, "ID", "dashboardMatching");
            builder.AddComponentParameter(sequence + 2, "Columns", 13);
            // Resizing, dragging and floating are all off, so panels stay at the Column and Row
            // given in AddDashboardPanel.
            builder.AddComponentParameter(sequence + 3, "AllowResizing", false);
            builder.AddComponentParameter(sequence + 4, "AllowDragging", false);
            builder.AddComponentParameter(sequence + 5, "AllowFloating", false);
            builder.AddAttribute(sequence + 6, "ChildContent", (RenderFragment)(layout =>
            {
                layout.OpenComponent<DashboardLayoutPanels>(0);
                layout.AddAttribute(1, "ChildContent", panels);
                layout.CloseComponent();
            }));
            // The cast is done here so the capture delegate can be typed: the open tab stores into
            // dashboardMatching and the allocated tab into dashboardAllocations.
            builder.AddComponentReferenceCapture(sequence + 7, value => capture((SfDashboardLayout)value));
            builder.CloseComponent();
        }

        /// <summary>
        /// Places one dashboard panel at a grid position and size, using sequence through
        /// sequence+7. A caller at sequence 20 therefore occupies 20–27, which is why panel calls
        /// are spaced by ten.
        /// </summary>
        private static void AddDashboardPanel(RenderTreeBuilder panels, int sequence, string id, int column, int row, int sizeX, int sizeY, string header, RenderFragment content)
        {
            panels.OpenComponent<DashboardLayoutPanel>(sequence);
            panels.AddComponentParameter(sequence + 1, "Id", id);
            panels.AddComponentParameter(sequence + 2, "Column", column);
            panels.AddComponentParameter(sequence + 3, "Row", row);
            panels.AddComponentParameter(sequence + 4, "SizeX", sizeX);
            panels.AddComponentParameter(sequence + 5, "SizeY", sizeY);
            // A null header leaves out the HeaderTemplate entirely. The grid and
            // allocation-control panels pass null because they draw their own toolbar or content.
            if (header != null)
                panels.AddAttribute(sequence + 6, "HeaderTemplate", (RenderFragment)(title => title.AddContent(0, header)));
            // The number sequence+7 is used whether or not sequence+6 was emitted, so the frame
            // keeps the same sequence in both cases.
            panels.AddAttribute(sequence + 7, "ContentTemplate", content);
            panels.CloseComponent();
        }

        /// <summary>
        /// The open tab is laid out across 13 columns. Columns 0–2 hold the two stacked 3×3
        /// previews, then come the waitlist (3 wide), the allocation controls (1 wide at column 6),
        /// the transplant grid (3 wide at 7) and the transplant preview (3 wide at 10). That gives
        /// 3+3+1+3+3 = 13.
        /// </summary>
        private RenderFragment BuildOpenTabContent() => content =>
            AddDashboard(content, 0, panels =>
            {
                // Linkes Panel
                AddDashboardPanel(panels, 0, "dashboardMatchingRecipientPrev", 0, 0, 3, 3, "Empfänger / OP-Eintrag", preview =>
                {
                    // GetPatientPreview is called inside the fragment, so its output is rebuilt on
                    // each render and follows the current selection fields rather than the state
                    // when the tab was first built.
                    preview.OpenElement(0, "div");
                    preview.AddAttribute(1, "style", "padding: 10px;");
                    preview.AddContent(2, GetPatientPreview());
                    preview.CloseElement();
                });
                // OP-Eintrag / Planungsdaten
                AddDashboardPanel(panels, 10, "dashboardMatchingRecipientPrev", 0, 3, 3, 3, "OP-Planung", preview =>
                {
                    // Same padded wrapper as the patient preview, filled from GetSurgeryPreview
                    // and placed below it at row 3.
                    preview.OpenElement(0, "div");
                    preview.AddAttribute(1, "style", "padding: 10px;");
                    preview.AddContent(2, GetSurgeryPreview());
                    preview.CloseElement();
                });
                // Warteliste
                AddDashboardPanel(panels, 20, "dashboardMatchingRecipients", 3, 0, 3, 6, "Warteliste", BuildWaitlistGrid());
                // Mittleres Panel
                AddDashboardPanel(panels, 30, "dashboardMatchingLink", 6, 0, 1, 6, null, BuildAllocationControls());
                // Transplantat
                AddDashboardPanel(panels, 40, "dashboardMatchingTransplantats", 7, 0, 3, 6, null, BuildTransplantGrid());
                // Zweites Panel rechts
                AddDashboardPanel(panels, 50, "dashboardMatchingTransplantatPrev", 10, 0, 3, 6, "Transplantat", preview =>
                {
                    // The right-hand preview takes the last three columns (10–12), completing the
                    // 13-column row.
                    preview.OpenElement(0, "div");
                    preview.AddAttribute(1, "style", "padding: 10px;");
                    preview.AddContent(2, GetTransplantPreview());
                    preview.CloseElement();
                });
            }, layout => dashboardMatching = layout);

        /// <summary>
        /// Builds the grid of WarteListeKomplett rows. It is wrapped in a scrolling div of fixed
        /// height, and the grid fills that div at 100%.
        /// </summary>
        private RenderFragment BuildWaitlistGrid() => content =>
        {
            content.OpenElement(0, "div");
            content.AddAttribute(1, "style", "overflow-y:scroll;height:780px;");
            content.OpenComponent<SfGrid<WarteListeKomplett>>(2);
            content.AddComponentParameter(3, "RowHeight", 25d);
            content.AddComponentParameter(4, "EnableHover", false);
            // SelectedRowIndex is read from selectedOPGridIndex at render time, so changing that
            // field and re-rendering moves the highlighted row.
            content.AddComponentParameter(5, "SelectedRowIndex", selectedOPGridIndex);
            // The grid binds directly to AllRecordsOfTypeWaitlist. Replacing that collection and
            // re-rendering is what refreshes the rows.
            content.AddComponentParameter(6, "DataSource", AllRecordsOfTypeWaitlist);
            content.AddComponentParameter(7, "Height", "100%");
            content.AddAttribute(8, "ChildContent", (RenderFragment)(grid =>
            {
                AddFilterSettings(grid, 0);
                // Only the fields in InitSearchOp take part in the toolbar search. The search
                // matches "contains" and ignores case, as set in AddSearchSettings.
                AddSearchSettings(grid, 10, InitSearchOp);
                grid.OpenComponent<GridEvents<WarteListeKomplett>>(20);
                // Selecting a row calls OpRecordSelected. Because toggle selection is on, clicking
                // the same row again calls OpRecordDeselected instead.
                grid.AddComponentParameter(21, "RowSelected", EventCallback.Factory.Create<RowSelectEventArgs<WarteListeKomplett>>(this, OpRecordSelected));
                grid.AddComponentParameter(22, "RowDeselected", EventCallback.Factory.Create<RowDeselectEventArgs<WarteListeKomplett>>(this, OpRecordDeselected));
                grid.CloseComponent();
                AddPageSettings(grid, 30);
                AddToggleSelectionSettings(grid, 40);
                grid.OpenComponent<GridColumns>(50);
                grid.AddAttribute(51, "ChildContent", (RenderFragment)(columns =>
                {
                    // The hidden OpRecordNumber key column is what lets the persisted selection
                    // find the same row again after paging.
                    AddKeyColumn(columns, 0, nameof(WarteListeKomplett.OpRecordNumber));
                    // Each searchable column also puts its header into a title attribute. Some
                    // headers come from StrRec and others are fixed German text.
                    AddSearchableColumn(columns, 10, nameof(WarteListeKomplett.EmpfRecordLabel), StrRec["MatchingPageOPColumnTitle"], Grids.TextAlign.Left, null, "90");
                    AddSearchableColumn(columns, 20, nameof(WarteListeKomplett.EmpfRecordLabelText5), "Vorname", Grids.TextAlign.Center, null, "90");
                    AddSearchableColumn(columns, 30, nameof(WarteListeKomplett.OpDateCreated), StrRec["MatchingPageCreated"], Grids.TextAlign.Center, "d", "100");
                    AddSearchableColumn(columns, 40, nameof(WarteListeKomplett.OpRecordLabelText5), StrRec["MatchingPageOPEye"], Grids.TextAlign.Center, "d", "100");
                }));
                grid.CloseComponent();
                // The toolbar holds one search box and button. The getter/setter pair binds
                // OPSearchTerm, OpSearch runs when the text changes, OnClickOpSearch runs on
                // button click, and the two captures store the box and button references.
                AddToolbarTemplate(grid, 60, BuildSearchToolbar(BuildSearchTemplate(() => OPSearchTerm, value => OPSearchTerm = value, OpSearch, box => OPSearchBox = box, OnClickOpSearch, button => SearchOp = button)));
            }));
            // sfgridOPRecords is the handle other code on this component uses to reach the
            // waitlist grid once it has rendered.
            content.AddComponentReferenceCapture(9, value => sfgridOPRecords = (SfGrid<WarteListeKomplett>)value);
            content.CloseComponent();
            content.CloseElement();
        };

        /// <summary>
        /// Middle column of the open tab: a date picker and the allocation button. Their spacing
        /// and centring come from raw br and center markup.
        /// </summary>
        private RenderFragment BuildAllocationControls() => content =>
        {
            content.AddMarkupContent(0, "<br>\r\n<br>\r\n<br>\r\n<br>\r\n");
            content.OpenElement(1, "center");
            content.AddMarkupContent(2, "\r\nOP-Datum:<br>");
            content.OpenComponent<SfDatePicker<DateTime?>>(3);
            content.AddComponentParameter(4, "Placeholder", "Wählen Sie ein Datum aus.");
            // Value, ValueChanged and ValueExpression together spell out a two-way binding.
            // ValueChanged writes the picked date into dtSurgeryDate, and the next render passes
            // it back as Value.
            content.AddComponentParameter(5, "Value", dtSurgeryDate);
            content.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => dtSurgeryDate = value));
            // ValueExpression names the bound field for the component's validation and field
            // identification. It must point at the same field that ValueChanged writes.
            content.AddComponentParameter(7, "ValueExpression", (Expression<Func<DateTime?>>)(() => dtSurgeryDate));
            content.CloseComponent();
            content.AddMarkupContent(8, "<br>\r\n<br>\r\n");
            content.OpenComponent<SfButton>(9);
            // The CSS class and disabled state are computed on every render by the two getters, so
            // the button follows selection changes without extra bookkeeping.
            content.AddComponentParameter(10, "CssClass", GetCssClassForAllocationButton());
            // doAllocationAction is the only action bound to the button. Its MouseEventArgs are
            // passed on by the callback.
            content.AddComponentParameter(11, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, doAllocationAction));
            content.AddComponentParameter(12, "Disabled", GetAllocationButtonDisabledState());
            content.AddAttribute(13, "ChildContent", (RenderFragment)(button => button.AddContent(0, "Allokieren")));
            content.CloseComponent();
            content.AddMarkupContent(14, "\r\n<br>");
            content.CloseElement();
        };

        /// <summary>
        /// Mirrors the waitlist grid for Record items from AllRecordsOfTypeTransplantant, but
        /// without a bound SelectedRowIndex. The selection is kept only by the grid's own persisted
        /// selection.
        /// </summary>
        private RenderFragment BuildTransplantGrid() => content =>
        {
            content.OpenElement(0, "div");
            content.AddAttribute(1, "style", "overflow-y:scroll;height:780px;");
            content.OpenComponent<SfGrid<Record>>(2);
            content.AddComponentParameter(3, "RowHeight", 25d);
            content.AddComponentParameter(4, "DataSource", AllRecordsOfTypeTransplantant);
            content.AddComponentParameter(5, "Height", "100%");
            content.AddAttribute(6, "ChildContent", (RenderFragment)(grid =>
            {
                AddFilterSettings(grid, 0);
                AddSearchSettings(grid, 10, InitSearchTrans);
                grid.OpenComponent<GridEvents<Record>>(20);
                // TransplantSelected and TransplantDeselected pair with the waitlist handlers, so
                // the allocation state can depend on one row chosen in each grid.
                grid.AddComponentParameter(21, "RowSelected", EventCallback.Factory.Create<RowSelectEventArgs<Record>>(this, TransplantSelected));
                grid.AddComponentParameter(22, "RowDeselected", EventCallback.Factory.Create<RowDeselectEventArgs<Record>>(this, TransplantDeselected));
                grid.CloseComponent();
                AddPageSettings(grid, 30);
                AddToggleSelectionSettings(grid, 40);
                grid.OpenComponent<GridColumns>(50);
                grid.AddAttribute(51, "ChildContent", (RenderFragment)(columns =>
                {
                    AddKeyColumn(columns, 0, nameof(Record.RecordNumber));
                    // Both visible transplant columns use a tooltip cell template. The cell text
                    // and the tooltip text are the same string, produced by the selector given
                    // here.
                    AddSearchableColumn(columns, 10, nameof(Record.RecordLabel), StrRec["MatchingPageTransplant"], Grids.TextAlign.Left, null, "180",
                        BuildTooltipCell(transplant => transplant.RecordLabel));
                    AddSearchableColumn(columns, 20, nameof(Record.DateCreated), StrRec["MatchingPageCreated"], Grids.TextAlign.Center, "d", "180",
                        BuildTooltipCell(transplant => transplant.DateCreated.ToShortDateString()));
                }));
                grid.CloseComponent();
                AddToolbarTemplate(grid, 60, BuildSearchToolbar(BuildSearchTemplate(() => TransplantatSearchTerm, value => TransplantatSearchTerm = value, TransplantSearch, box => TransSearchBox = box, OnClickTransplantatSearch, button => SearchTrans = button)));
            }));
            content.AddComponentReferenceCapture(7, value => sfgridTransplantatRecords = (SfGrid<Record>)value);
            content.CloseComponent();
            content.CloseElement();
        };

        /// <summary>
        /// Returns a column Template that turns a row context into a span wrapped in a tooltip. The
        /// outer lambda receives the row, and the inner one renders it.
        /// </summary>
        private static RenderFragment<object> BuildTooltipCell(Func<Record, string> text) => context => cell =>
        {
            // The grid hands the row as object. It is converted with as Record and passed to the
            // selector, which computes the text once and uses it twice.
            var transplant = context as Record;
            string sOutput = text(transplant);

            cell.OpenComponent<Popups.SfTooltip>(0);
            cell.AddComponentParameter(1, "Position", Popups.Position.BottomLeft);
            cell.AddAttribute(2, "ContentTemplate", (RenderFragment)(tip => tip.AddContent(0, sOutput)));
            cell.AddAttribute(3, "ChildContent", (RenderFragment)(child =>
            {
                child.OpenElement(0, "span");
                child.AddContent(1, sOutput);
                child.CloseElement();
            }));
            cell.CloseComponent();
        };

        /// <summary>
        /// The allocated tab also spans 13 columns: 4 for the stacked previews, 5 for the matching
        /// grid starting at column 4, and 4 for the transplant preview starting at column 9. That
        /// gives 4+5+4 = 13.
        /// </summary>
        private RenderFragment BuildAllocatedTabContent() => content =>
        {
            AddDashboard(content, 0, panels =>
            {
                // Linkes Panel
                AddDashboardPanel(panels, 0, "dashboardMatchingRecipientPrev", 0, 0, 4, 3, "Empfänger / OP-Eintrag", preview =>
                {
                    // Uses the Alloc variants of the preview getters, so this tab shows the
                    // selected matching rather than the open-tab selection.
                    preview.OpenElement(0, "div");
                    preview.AddAttribute(1, "style", "padding: 10px;");
                    preview.AddContent(2, GetPatientPreviewAlloc());
                    preview.CloseElement();
                });
                // OP-Eintrag / Planungsdaten
                AddDashboardPanel(panels, 10, "dashboardMatchingRecipientPrev", 0, 3, 4, 3, "OP-Planung", preview =>
                {
                    preview.OpenElement(0, "div");
                    preview.AddAttribute(1, "style", "padding: 10px;");
                    preview.AddContent(2, GetSurgeryPreviewAlloc());
                    preview.CloseElement();
                });
                // Rechtes Panel
                AddDashboardPanel(panels, 20, "dashboardMatchingRecipients", 4, 0, 5, 6, null, BuildMatchingGrid());
                AddDashboardPanel(panels, 30, "dashboardMatchingTransplantatPrev", 9, 0, 4, 6, "Transplantat", preview =>
                {
                    preview.OpenElement(0, "div");
                    preview.AddAttribute(1, "style", "padding: 10px;");
                    preview.AddContent(2, GetTransplantPreviewAlloc());
                    preview.CloseElement();
                });
            }, layout => dashboardAllocations = layout);

            // Zuweisung aufheben
            AddConfirmationDialog(content, 10, VisibilityDeAlloc, value => VisibilityDeAlloc = value,
                "AllocationSecurityDialogHeader", "AllocationSecurityDialogText", DeAllocButtonClick, DeAllocButtonCancelClick);

            // Zuweisung HHD aufheben
            AddConfirmationDialog(content, 30, VisibilityDeAllocHHDefect, value => VisibilityDeAllocHHDefect = value,
                "AllocationSecurityDialogHeaderHHDefect", "AllocationSecurityDialogTextHHDefect", DeAllocButtonClickHHDefect, DeAllocButtonCancelClickHHDefect);

            // Dialog erzeuge Pdf
            content.OpenComponent<Popups.SfDialog>(50);
            // After the dashboard come two confirmation dialogs at sequences 10 and 30, each using
            // up to +8 (10–18 and 30–38). This dialog starts at 50 and uses 50–59.
            content.AddComponentParameter(51, "Width", "380px");
            content.AddComponentParameter(52, "MinHeight", "150px");
            // There is no close icon and the dialog is modal, so the user cannot dismiss the
            // message. It goes away only when showAppeasement is set back to false.
            content.AddComponentParameter(53, "ShowCloseIcon", false);
            content.AddComponentParameter(54, "AllowPrerender", true);
            content.AddComponentParameter(55, "IsModal", true);
            // Visible is read from showAppeasement at render time, and VisibleChanged writes
            // changes made by the dialog back into the same field.
            content.AddComponentParameter(56, "Visible", showAppeasement);
            content.AddComponentParameter(57, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => showAppeasement = value));
            content.AddAttribute(58, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<Popups.DialogTemplates>(0);
                dialog.AddAttribute(1, "Header", (RenderFragment)(header => header.AddContent(0, "Information")));
                dialog.AddAttribute(2, "Content", (RenderFragment)(text =>
                    text.AddMarkupContent(0, "<div>Pdf wird erzeugt...<br>Dies kann einen kurzen Moment in Anspruch nehmen.</div>")));
                dialog.CloseComponent();
            }));
            // The appeasementDialog reference lets code on this component show or hide the dialog
            // directly, in addition to using the showAppeasement flag.
            content.AddComponentReferenceCapture(59, value => appeasementDialog = (Popups.SfDialog)value);
            content.CloseComponent();
        };

        /// <summary>
        /// Grid of MatchingsWithDetail rows from AllMatchingRecords. It has sorting, paging,
        /// filtering and dialog-mode editing, inside the same fixed-height scrolling wrapper as the
        /// other grids.
        /// </summary>
        private RenderFragment BuildMatchingGrid() => content =>
        {
            content.OpenElement(0, "div");
            content.AddAttribute(1, "style", "overflow-y:scroll;height:780px;");
            content.OpenComponent<SfGrid<MatchingsWithDetail>>(2);
            content.AddComponentParameter(3, "RowHeight", 25d);
            content.AddComponentParameter(4, "AllowSelection", true);
            content.AddComponentParameter(5, "AllowSorting", true);
            content.AddComponentParameter(6, "AllowPaging", true);
            content.AddComponentParameter(7, "AllowFiltering", true);
            // selectedAllocRecordIndex sets the highlighted row on each render, like
            // selectedOPGridIndex does for the waitlist.
            content.AddComponentParameter(8, "SelectedRowIndex", selectedAllocRecordIndex);
            content.AddComponentParameter(9, "DataSource", AllMatchingRecords);
            content.AddComponentParameter(10, "Height", "100%");
            content.AddAttribute(11, "ChildContent", (RenderFragment)(grid =>
            {
                AddFilterSettings(grid, 0);
                grid.OpenComponent<GridEvents<MatchingsWithDetail>>(10);
                grid.AddComponentParameter(11, "RowSelected", EventCallback.Factory.Create<RowSelectEventArgs<MatchingsWithDetail>>(this, AllocSelected));
                grid.AddComponentParameter(12, "RowDeselected", EventCallback.Factory.Create<RowDeselectEventArgs<MatchingsWithDetail>>(this, AllocDeselected));
                grid.CloseComponent();
                grid.OpenComponent<GridEditSettings>(20);
                grid.AddComponentParameter(21, "AllowAdding", true);
                grid.AddComponentParameter(22, "AllowEditing", true);
                grid.AddComponentParameter(23, "AllowDeleting", true);
                grid.AddComponentParameter(24, "Mode", Grids.EditMode.Dialog);
                grid.CloseComponent();
                AddSearchSettings(grid, 30, InitSearchMatching);
                // The initial sort is ShortCutCreatedAt descending, so the newest allocations
                // appear first.
                grid.OpenComponent<GridSortSettings>(40);
                grid.AddAttribute(41, "ChildContent", (RenderFragment)(sort =>
                {
                    sort.OpenComponent<GridSortColumns>(0);
                    sort.AddAttribute(1, "ChildContent", (RenderFragment)(sortColumns =>
                    {
                        sortColumns.OpenComponent<GridSortColumn>(0);
                        sortColumns.AddComponentParameter(1, "Field", nameof(MatchingsWithDetail.ShortCutCreatedAt));
                        sortColumns.AddComponentParameter(2, "Direction", Grids.SortDirection.Descending);
                        sortColumns.CloseComponent();
                    }));
                    sort.CloseComponent();
                }));
                grid.CloseComponent();
                AddPageSettings(grid, 50);
                grid.OpenComponent<GridSelectionSettings>(60);
                // Single-row selection kept across pages. Unlike the open-tab grids, toggle is not
                // enabled, so clicking a selected row does not deselect it.
                grid.AddComponentParameter(61, "PersistSelection", true);
                grid.AddComponentParameter(62, "CellSelectionMode", Grids.CellSelectionMode.Box);
                grid.AddComponentParameter(63, "Type", Grids.SelectionType.Single);
                grid.CloseComponent();
                grid.OpenComponent<GridColumns>(70);
                grid.AddAttribute(71, "ChildContent", (RenderFragment)(columns =>
                {
                    // MatchingId is the hidden primary key that PersistSelection uses to find the
                    // selected row again.
                    AddKeyColumn(columns, 0, nameof(MatchingsWithDetail.MatchingId));
                    AddPlainColumn(columns, 10, nameof(MatchingsWithDetail.EmpfRecordLabel), "Nachname", null, "150");
                    AddPlainColumn(columns, 20, nameof(MatchingsWithDetail.EmpfRecordLabelText5), "Vorname", null, "150");
                    // Date columns use the pattern "dd. MMM yyyy"; for example, 5 March 2024 shows
                    // as "05. Mar 2024" in an English culture.
                    AddPlainColumn(columns, 30, nameof(MatchingsWithDetail.EmpfRecordLabelDate1), "Geburtsdatum", "dd. MMM yyyy", "120");
                    AddPlainColumn(columns, 40, nameof(MatchingsWithDetail.TrRecordLabel), "Transplantat", null, "170");
                    AddPlainColumn(columns, 50, nameof(MatchingsWithDetail.ShortCutCreatedAt), "Allok.-Datum", "dd. MMM yyyy", "120");
                }));
                grid.CloseComponent();
                // Unlike the other grids, this one gets a full toolbar with action buttons and a
                // search item rather than the search-only toolbar.
                AddToolbarTemplate(grid, 80, BuildMatchingToolbar());
            }));
            content.AddComponentReferenceCapture(12, value => sfgridMatchedRecords = (SfGrid<MatchingsWithDetail>)value);
            content.CloseComponent();
            content.CloseElement();
        };

        /// <summary>
        /// Builds the matching grid toolbar. It is scrollable and 700 wide, and its items are read
        /// from the current button flags each time the template renders.
        /// </summary>
        private RenderFragment<object> BuildMatchingToolbar() => context => toolbar =>
        {
            toolbar.OpenComponent<Navigations.SfToolbar>(0);
            toolbar.AddComponentParameter(1, "Width", "700");
            toolbar.AddComponentParameter(2, "OverflowMode", Navigations.OverflowMode.Scrollable);
            toolbar.AddAttribute(3, "ChildContent", (RenderFragment)(bar =>
            {
                bar.OpenComponent<Navigations.ToolbarEvents>(0);
                // All five buttons share MatchingToolbarClicked, so their Id values are what tell
                // them apart.
                bar.AddComponentParameter(1, "Clicked", EventCallback.Factory.Create<Navigations.ClickEventArgs>(this, MatchingToolbarClicked));
                bar.CloseComponent();
                bar.OpenComponent<Navigations.ToolbarItems>(2);
                bar.AddAttribute(3, "ChildContent", (RenderFragment)(items =>
                {
                    // The two remove buttons follow allocationButtondisabled, and the three print
                    // buttons follow allocationButtonPDFdisabled, so each group can be enabled on
                    // its own.
                    AddToolbarButton(items, 0, allocationButtondisabled, StrRec["RecordsPageRemoveMatching"], "RemoveMatching", "e-icons e-link-remove", "Entfernen der Zuweisung des Transplantats");
                    AddToolbarButton(items, 10, allocationButtondisabled, StrRec["RecordsPageRemoveMatchingHHDefect"], "RemoveMatchingHHDefect", "e-icons e-link-remove", "Entfernen der Zuweisung des Transplantats");
                    AddToolbarButton(items, 20, allocationButtonPDFdisabled, StrRec["RecordsPagePrintRelease"], "Export2PDF", "e-icons e-export-pdf", "Ausdruck des Freigabeprotokolls erzeugen");
                    AddToolbarButton(items, 30, allocationButtonPDFdisabled, StrRec["MatchingPrintTransplantatForm"], "PrintTransplantatForm", "e-icons e-export-pdf", "Druck des Transplantatbogens");
                    AddToolbarButton(items, 40, allocationButtonPDFdisabled, StrRec["MatchingPrintManufacturerForm"], "PrintManufacturerForm", "e-icons e-export-pdf", "Druck des Herstellerprotokolls");
                    // The search item is added last at sequence 50, after the buttons at 0–40
                    // (each uses up to +6). It binds MatchedSearchTerm and searches through
                    // AllocSearch.
                    AddSearchToolbarItem(items, 50, BuildSearchTemplate(() => MatchedSearchTerm, value => MatchedSearchTerm = value, AllocSearch, box => MatchingSearchBox = box, OnClickMatchingSearch, button => SearchMatch = button));
                }));
                bar.CloseComponent();
            }));
            toolbar.CloseComponent();
        };

        /// <summary>
        /// Wraps a single search template into a toolbar for the waitlist and transplant grids. The
        /// grid's template context is not used.
        /// </summary>
        private static RenderFragment<object> BuildSearchToolbar(RenderFragment searchTemplate) => context => toolbar =>
        {
            toolbar.OpenComponent<Navigations.SfToolbar>(0);
            toolbar.AddAttribute(1, "ChildContent", (RenderFragment)(bar =>
            {
                bar.OpenComponent<Navigations.ToolbarItems>(0);
                bar.AddAttribute(1, "ChildContent", (RenderFragment)(items => AddSearchToolbarItem(items, 0, searchTemplate)));
                bar.CloseComponent();
            }));
            toolbar.CloseComponent();
        };

        /// <summary>
        /// Builds a text box and a button bound to one search term. The expression serves both for
        /// reading the value and as ValueExpression, and the delegates supply writing, searching,
        /// click handling and reference capture.
        /// </summary>
        private RenderFragment BuildSearchTemplate(Expression<Func<string>> term, Action<string> setTerm, Func<Task> search, Action<SfTextBox> captureBox, Func<MouseEventArgs, Task> onClick, Action<SfButton> captureButton)
        {
            // The expression is compiled once for each BuildSearchTemplate call, and the compiled
            // getter is reused on every render of the returned fragment.
            var readTerm = term.Compile();
            return template =>
            {
                template.OpenComponent<SfTextBox>(0);
                template.AddComponentParameter(1, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
                template.AddComponentParameter(2, "Placeholder", "Suche");
                template.AddComponentParameter(3, "Value", readTerm());
                // The new value is stored through setTerm before search is awaited. The term field
                // therefore already holds the typed text when the search runs.
                template.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, async value =>
                {
                    setTerm(value);
                    await search();
                }));
                // The same expression that supplied the value is passed as ValueExpression, so the
                // binding metadata matches the field that setTerm writes.
                template.AddComponentParameter(5, "ValueExpression", term);
                template.AddComponentReferenceCapture(6, value => captureBox((SfTextBox)value));
                template.CloseComponent();
                template.OpenComponent<SfButton>(7);
                template.AddComponentParameter(8, "id", "Search");
                // The click handler is passed as a component parameter named "onclick". The search
                // also runs when the text box value changes.
                template.AddComponentParameter(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
                template.AddAttribute(10, "ChildContent", (RenderFragment)(button => button.AddContent(0, "Suchen")));
                // The captured button lands in SearchOp, SearchTrans or SearchMatch, depending on
                // which grid built the template.
                template.AddComponentReferenceCapture(11, value => captureButton((SfButton)value));
                template.CloseComponent();
            };
        }

        /// <summary>
        /// Adds a right-aligned input toolbar item whose body is the search template, using
        /// sequence through sequence+6.
        /// </summary>
        private static void AddSearchToolbarItem(RenderTreeBuilder items, int sequence, RenderFragment template)
        {
            items.OpenComponent<Navigations.ToolbarItem>(sequence);
            items.AddComponentParameter(sequence + 1, "Type", Navigations.ItemType.Input);
            items.AddComponentParameter(sequence + 2, "Align", Navigations.ItemAlign.Right);
            items.AddComponentParameter(sequence + 3, "Text", "Suchen");
            items.AddComponentParameter(sequence + 4, "Id", "SearchMatchingtxt");
            items.AddComponentParameter(sequence + 5, "PrefixIcon", "e-icons e-link-remove");
            items.AddAttribute(sequence + 6, "Template", template);
            items.CloseComponent();
        }

        /// <summary>
        /// Adds one button toolbar item with sequence through sequence+6. The disabled flag is
        /// fixed at render time, so a change only takes effect after a re-render.
        /// </summary>
        private static void AddToolbarButton(RenderTreeBuilder items, int sequence, bool disabled, string text, string id, string prefixIcon, string tooltip)
        {
            items.OpenComponent<Navigations.ToolbarItem>(sequence);
            items.AddComponentParameter(sequence + 1, "Type", Navigations.ItemType.Button);
            items.AddComponentParameter(sequence + 2, "Disabled", disabled);
            items.AddComponentParameter(sequence + 3, "Text", text);
            items.AddComponentParameter(sequence + 4, "Id", id);
            items.AddComponentParameter(sequence + 5, "PrefixIcon", prefixIcon);
            items.AddComponentParameter(sequence + 6, "TooltipText", tooltip);
            items.CloseComponent();
        }

        /// <summary>
        /// Grids take their toolbar through GridTemplates.ToolbarTemplate as a
        /// RenderFragment&lt;object&gt;, which is why every toolbar builder has that type.
        /// </summary>
        private static void AddToolbarTemplate(RenderTreeBuilder grid, int sequence, RenderFragment<object> toolbar)
        {
            grid.OpenComponent<GridTemplates>(sequence);
            grid.AddAttribute(sequence + 1, "ToolbarTemplate", toolbar);
            grid.CloseComponent();
        }

        /// <summary>
        /// Every grid here uses checkbox-list filtering.
        /// </summary>
        private static void AddFilterSettings(RenderTreeBuilder grid, int sequence)
        {
            grid.OpenComponent<GridFilterSettings>(sequence);
            grid.AddComponentParameter(sequence + 1, "Type", Grids.FilterType.CheckBox);
            grid.CloseComponent();
        }

        /// <summary>
        /// Search is limited to the given field names, matches substrings and ignores case; for
        /// example, "mü" matches "Müller".
        /// </summary>
        private static void AddSearchSettings(RenderTreeBuilder grid, int sequence, string[] fields)
        {
            grid.OpenComponent<GridSearchSettings>(sequence);
            grid.AddComponentParameter(sequence + 1, "Fields", fields);
            grid.AddComponentParameter(sequence + 2, "Operator", Syncfusion.Blazor.Operator.Contains);
            grid.AddComponentParameter(sequence + 3, "IgnoreCase", true);
            grid.CloseComponent();
        }

        /// <summary>
        /// All three grids show 15 rows per page.
        /// </summary>
        private static void AddPageSettings(RenderTreeBuilder grid, int sequence)
        {
            grid.OpenComponent<GridPageSettings>(sequence);
            grid.AddComponentParameter(sequence + 1, "PageSize", 15);
            grid.CloseComponent();
        }

        /// <summary>
        /// Toggle selection: clicking a selected row again deselects it, which raises the
        /// RowDeselected handlers. The selection persists across pages through the primary-key
        /// column.
        /// </summary>
        private static void AddToggleSelectionSettings(RenderTreeBuilder grid, int sequence)
        {
            grid.OpenComponent<GridSelectionSettings>(sequence);
            grid.AddComponentParameter(sequence + 1, "EnableToggle", true);
            grid.AddComponentParameter(sequence + 2, "PersistSelection", true);
            grid.AddComponentParameter(sequence + 3, "Mode", Grids.SelectionMode.Row);
            grid.AddComponentParameter(sequence + 4, "CellSelectionMode", Grids.CellSelectionMode.Box);
            grid.CloseComponent();
        }

        /// <summary>
        /// The key column is never shown. With IsPrimaryKey it identifies rows for persisted
        /// selection and for editing.
        /// </summary>
        private static void AddKeyColumn(RenderTreeBuilder columns, int sequence, string field)
        {
            columns.OpenComponent<GridColumn>(sequence);
            columns.AddComponentParameter(sequence + 1, "Field", field);
            columns.AddComponentParameter(sequence + 2, "Visible", false);
            columns.AddComponentParameter(sequence + 3, "IsPrimaryKey", true);
            columns.CloseComponent();
        }

        /// <summary>
        /// Emits a searchable column using sequence through sequence+8. Format and Template are
        /// added only when given, but their sequence numbers stay reserved, so a later call at +10
        /// stays clear.
        /// </summary>
        private static void AddSearchableColumn(RenderTreeBuilder columns, int sequence, string field, string header, Grids.TextAlign align, string format, string width, RenderFragment<object> template = null)
        {
            columns.OpenComponent<GridColumn>(sequence);
            columns.AddComponentParameter(sequence + 1, "AllowSearching", true);
            columns.AddComponentParameter(sequence + 2, "Field", field);
            columns.AddComponentParameter(sequence + 3, "HeaderText", header);
            // The header is repeated as an HTML title attribute on the column's cells.
            columns.AddComponentParameter(sequence + 4, "CustomAttributes", new Dictionary<string, object> { { "title", header } });
            columns.AddComponentParameter(sequence + 5, "TextAlign", align);
            if (format != null)
                columns.AddComponentParameter(sequence + 6, "Format", format);
            columns.AddComponentParameter(sequence + 7, "Width", width);
            if (template != null)
                columns.AddAttribute(sequence + 8, "Template", template);
            columns.CloseComponent();
        }

        /// <summary>
        /// Emits a left-aligned column without search flags or template, using sequence through
        /// sequence+5. Format is added only when given.
        /// </summary>
        private static void AddPlainColumn(RenderTreeBuilder columns, int sequence, string field, string header, string format, string width)
        {
            columns.OpenComponent<GridColumn>(sequence);
            columns.AddComponentParameter(sequence + 1, "Field", field);
            columns.AddComponentParameter(sequence + 2, "HeaderText", header);
            if (format != null)
                columns.AddComponentParameter(sequence + 3, "Format", format);
            columns.AddComponentParameter(sequence + 4, "TextAlign", Grids.TextAlign.Left);
            columns.AddComponentParameter(sequence + 5, "Width", width);
            columns.CloseComponent();
        }

        /// <summary>
        /// Builds a modal yes/no dialog whose header and body come from StrRec by key. Visible is a
        /// value read at render time, and VisibleChanged writes any change back through setVisible.
        /// </summary>
        private void AddConfirmationDialog(RenderTreeBuilder builder, int sequence, bool visible, Action<bool> setVisible, string headerKey, string textKey, Action onYes, Action onNo)
        {
            builder.OpenComponent<Popups.SfDialog>(sequence);
            builder.AddComponentParameter(sequence + 1, "Width", "350px");
            builder.AddComponentParameter(sequence + 2, "MinHeight", "150px");
            builder.AddComponentParameter(sequence + 3, "ShowCloseIcon", true);
            builder.AddComponentParameter(sequence + 4, "AllowPrerender", true);
            builder.AddComponentParameter(sequence + 5, "IsModal", true);
            builder.AddComponentParameter(sequence + 6, "Visible", visible);
            // setVisible is wrapped with this component as receiver, so closing the dialog with
            // its close icon updates the flag and triggers a re-render.
            builder.AddComponentParameter(sequence + 7, "VisibleChanged", EventCallback.Factory.Create<bool>(this, setVisible));
            builder.AddAttribute(sequence + 8, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<Popups.DialogTemplates>(0);
                // Header and text are looked up when the dialog templates render, not when
                // AddConfirmationDialog is called.
                dialog.AddAttribute(1, "Header", (RenderFragment)(header => header.AddContent(0, (string)StrRec[headerKey])));
                dialog.AddAttribute(2, "Content", (RenderFragment)(text =>
                {
                    text.OpenElement(0, "div");
                    text.AddContent(1, (string)StrRec[textKey]);
                    text.CloseElement();
                }));
                dialog.CloseComponent();
                dialog.OpenComponent<Popups.DialogButtons>(3);
                dialog.AddAttribute(4, "ChildContent", (RenderFragment)(buttons =>
                {
                    // The yes button at 0–3 and the no button at 10–13 stay apart, because each
                    // button uses four sequence numbers.
                    AddDialogButton(buttons, 0, StrRec["ButtonTextYes"], onYes);
                    AddDialogButton(buttons, 10, StrRec["ButtonTextNo"], onNo);
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Both buttons are marked primary. The Action is wrapped in a MouseEventArgs callback,
        /// whose arguments are discarded, and this component is the receiver, so the page
        /// re-renders after onClick runs.
        /// </summary>
        private void AddDialogButton(RenderTreeBuilder buttons, int sequence, string text, Action onClick)
        {
            buttons.OpenComponent<Popups.DialogButton>(sequence);
            buttons.AddComponentParameter(sequence + 1, "Content", text);
            buttons.AddComponentParameter(sequence + 2, "IsPrimary", true);
            buttons.AddComponentParameter(sequence + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            buttons.CloseComponent();
        }
    }
}
