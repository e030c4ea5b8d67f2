/*
 * Renders a supply master-data page as a hand-written Blazor render tree. Until `supplydata` is
 * set it shows only a loading line; after that it shows a 12-column Syncfusion dashboard with two
 * side-by-side panels. The left panel holds a company grid with a dialog editor. The right panel
 * holds a catalog grid whose manufacturer and supplier columns are resolved against
 * `supplydata.suppliesCompanies`. All data, captions (`StrRec`), flags and event handlers come
 * from the base class. The grids and the dialog drop-down are captured into base-class fields once
 * they render, so those fields stay unset before the first render.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Layouts;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.SupplyManagement
{
    /// <summary>
    /// Overrides `BuildRenderTree` directly instead of using Razor markup, so every element,
    /// attribute and sequence number is written out by hand. Sequence numbers must stay stable for
    /// each call site, because Blazor uses them to match old and new trees when it diffs.
    /// </summary>
    public class SupplyBasedataComponent : SupplyBasedataComponentBase
    {
        [Inject]
        private NavigationManager Navigation { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<br>");
            // While `supplydata` is null only the placeholder below is rendered. Every later
            // render method dereferences `supplydata`, and they are all reached only through the
            // else branch.
            if (supplydata == null)
            {
                // The placeholder uses sequence numbers 1–10 and the dashboard uses 11–21, so the
                // diff never mistakes one branch's frames for the other's when `supplydata`
                // switches from null to set.
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", "row");
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "col-md-12");
                builder.OpenElement(5, "h3");
                builder.OpenElement(6, "p");
                builder.OpenElement(7, "em");
                builder.AddContent(8, "Lade ");
                builder.AddContent(9, (string)StrRec["SuppliesPageBaseData"]);
                builder.AddContent(10, " ...");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "col-lg-12 control-section");
                builder.AddAttribute(13, "id", "target");
                // Resizing, dragging and floating are all off, so the panel positions set in
                // `RenderPanels` are fixed.
                builder.OpenComponent<SfDashboardLayout>(14);
                builder.AddAttribute(15, "Columns", 12);
                builder.AddAttribute(16, "AllowResizing", false);
                builder.AddAttribute(17, "AllowDragging", false);
                builder.AddAttribute(18, "AllowFloating", false);
                // The dashboard's content is a nested fragment that gets its own builder
                // (`layout`). `RenderPanels` is passed as a method group rather than being
                // inlined.
                builder.AddAttribute(19, "ChildContent", (RenderFragment)(layout =>
                {
                    layout.OpenComponent<DashboardLayoutPanels>(20);
                    layout.AddAttribute(21, "ChildContent", (RenderFragment)RenderPanels);
                    layout.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }
            // Appended after both branches, so the style block is present in the loading and
            // loaded states alike. It is raw markup added without escaping, and it restyles the
            // dashboard's panel header and content classes.
            builder.AddMarkupContent(22, "<style>\r\n    .e-panel-header {\r\n        background-color: rgba(0, 0, 0, .1);\r\n        text-align: left;\r\n    }\r\n\r\n    .e-panel-content {\r\n        margin: 10px;\r\n    }\r\n\r\n</style>");
        }

        /// <summary>
        /// Lays the two panels across the 12 columns. Panel "one" starts at column 0 with SizeX 4,
        /// covering columns 0–3. Panel "two" starts at column 4 with SizeX 8, covering columns
        /// 4–11. Both sit in row 0 with height 6, so together they fill the row exactly. Changing
        /// one width without moving the other's Column would make the panels overlap or leave a
        /// gap.
        /// </summary>
        private void RenderPanels(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DashboardLayoutPanel>(0);
            builder.AddAttribute(1, "Id", "one");
            builder.AddAttribute(2, "Column", 0);
            builder.AddAttribute(3, "Row", 0);
            builder.AddAttribute(4, "SizeX", 4);
            builder.AddAttribute(5, "SizeY", 6);
            // Header text is read from `StrRec` on each render and cast to string, then followed
            // by a colon.
            builder.AddAttribute(6, "HeaderTemplate", (RenderFragment)(header =>
            {
                header.AddContent(7, (string)StrRec["SuppliesPageManuSupp"]);
                header.AddContent(8, ":");
            }));
            builder.AddAttribute(9, "ContentTemplate", (RenderFragment)RenderCompanyContent);
            builder.CloseComponent();

            builder.OpenComponent<DashboardLayoutPanel>(10);
            builder.AddAttribute(11, "Id", "two");
            builder.AddAttribute(12, "Column", 4);
            builder.AddAttribute(13, "Row", 0);
            builder.AddAttribute(14, "SizeX", 8);
            builder.AddAttribute(15, "SizeY", 6);
            builder.AddAttribute(16, "HeaderTemplate", (RenderFragment)(header =>
            {
                header.AddContent(17, (string)StrRec["SuppliesPageRelatedProduct"]);
                header.AddContent(18, ":");
            }));
            builder.AddAttribute(19, "ContentTemplate", (RenderFragment)RenderCatalogContent);
            builder.CloseComponent();
        }

        /// <summary>
        /// Shows three message areas above the company grid: `UI_Response`, `UI_ErrorResponse` and
        /// `UI_Response2` in bold. Each area is rendered even when its text is empty.
        /// </summary>
        private void RenderCompanyContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "UI_Response_darkgreen_f");
            builder.AddContent(3, UI_Response);
            builder.CloseElement();
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "UI_Response_red_f");
            builder.AddContent(6, UI_ErrorResponse);
            builder.CloseElement();
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "UI_Response_info");
            builder.AddMarkupContent(9, "<br>");
            builder.OpenElement(10, "b");
            builder.AddContent(11, UI_Response2);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "style", gridStyle);
            builder.OpenComponent<SfGrid<SuppliesCompany>>(14);
            builder.AddAttribute(15, "RowHeight", 25d);
            // `supplydata` is known to be non-null here, because this fragment is only reachable
            // from the else branch of `BuildRenderTree`.
            builder.AddAttribute(16, "DataSource", supplydata.suppliesCompaniesgrid);
            builder.AddAttribute(17, "Toolbar", ToolbarItems);
            builder.AddAttribute(18, "AllowPaging", true);
            builder.AddAttribute(19, "AllowFiltering", true);
            builder.AddAttribute(20, "AllowExcelExport", true);
            builder.AddAttribute(21, "AllowPdfExport", true);
            builder.AddAttribute(22, "ChildContent", (RenderFragment)RenderCompanyGridContent);
            // `CompanyGrid` is assigned only when the grid instance is created during rendering.
            // Code in the base class that uses it before then sees no grid.
            builder.AddComponentReferenceCapture(23, value => CompanyGrid = (SfGrid<SuppliesCompany>)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Supplies the grid's configuration children: edit settings, search settings, event
        /// wiring, single-row selection, checkbox filtering, 20 rows per page and the columns.
        /// </summary>
        private void RenderCompanyGridContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridEditSettings>(0);
            builder.AddAttribute(1, "AllowAdding", true);
            builder.AddAttribute(2, "AllowEditing", true);
            builder.AddAttribute(3, "AllowDeleting", true);
            builder.AddAttribute(4, "Mode", Syncfusion.Blazor.Grids.EditMode.Dialog);
            builder.AddAttribute(5, "Dialog", DialogParams);
            builder.AddAttribute(6, "ShowDeleteConfirmDialog", true);
            // The dialog caption is chosen from `isAddMode` each time the header renders. The flag
            // must be set before the dialog opens to get the right caption.
            builder.AddAttribute(7, "HeaderTemplate", (RenderFragment<object>)(context => header =>
            {
                header.OpenElement(8, "span");
                header.AddContent(9, (string)(isAddMode ? StrRec["GridAddDialogCaption"] : StrRec["GridEditDialogCaption"]));
                header.CloseElement();
            }));
            // The template ignores the row context passed in by the grid. The dialog fields bind
            // to `supplydata.sCompanyName` and `supplydata.iCompanyType`, so the dialog shows
            // whatever those properties hold, not the clicked row directly.
            builder.AddAttribute(10, "Template", (RenderFragment<object>)(context => RenderCompanyEditTemplate));
            builder.CloseComponent();

            builder.OpenComponent<GridSearchSettings>(11);
            builder.AddAttribute(12, "Fields", searchableFileds);
            // Searches match when a field contains the search text, rather than only on an exact
            // match.
            builder.AddAttribute(13, "Operator", Syncfusion.Blazor.Operator.Contains);
            builder.CloseComponent();

            builder.OpenComponent<GridEvents<SuppliesCompany>>(14);
            // Routes grid events to base-class handlers. A single row click goes to
            // `OnCompanySelectionChanged` and a double click goes to `OnCompanySelectionChanged2`.
            // Begin and complete actions (add, edit, delete) go to the async company handlers.
            builder.AddAttribute(15, "OnToolbarClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClickHandler));
            builder.AddAttribute(16, "DataBound", EventCallback.Factory.Create<object>(this, Grid_DataBound));
            builder.AddAttribute(17, "Filtered", EventCallback.Factory.Create<FilteredEventArgs>(this, OnFilterApplied));
            builder.AddAttribute(18, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<SuppliesCompany>>(this, CompanyActionBeginHandlerAsync));
            builder.AddAttribute(19, "OnActionComplete", EventCallback.Factory.Create<ActionEventArgs<SuppliesCompany>>(this, CompanyActionCompleteHandlerAsync));
            builder.AddAttribute(20, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<SuppliesCompany>>(this, OnCompanySelectionChanged2));
            builder.AddAttribute(21, "OnRecordClick", EventCallback.Factory.Create<RecordClickEventArgs<SuppliesCompany>>(this, OnCompanySelectionChanged));
            builder.CloseComponent();

            builder.OpenComponent<GridSelectionSettings>(22);
            builder.AddAttribute(23, "Type", Syncfusion.Blazor.Grids.SelectionType.Single);
            builder.AddAttribute(24, "Mode", Syncfusion.Blazor.Grids.SelectionMode.Row);
            builder.AddAttribute(25, "PersistSelection", false);
            builder.CloseComponent();

            builder.OpenComponent<GridFilterSettings>(26);
            builder.AddAttribute(27, "Type", Syncfusion.Blazor.Grids.FilterType.CheckBox);
            builder.CloseComponent();

            builder.OpenComponent<GridPageSettings>(28);
            builder.AddAttribute(29, "PageSize", 20);
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(30);
            builder.AddAttribute(31, "ChildContent", (RenderFragment)RenderCompanyColumns);
            builder.CloseComponent();
        }

        private void RenderCompanyEditTemplate(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "border:thin solid gray;height:90%;width:90%;display:inline-block;");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "mb-2");
            builder.OpenElement(4, "label");
            builder.AddAttribute(5, "for", "tbCompanyName");
            builder.AddContent(6, (string)StrRec["SuppliesPageManufacturer"]);
            builder.AddContent(7, ":");
            builder.CloseElement();
            builder.OpenComponent<SfTextBox>(8);
            builder.AddAttribute(9, "ID", "tbCompanyName");
            builder.AddAttribute(10, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
            builder.AddAttribute(11, "Value", supplydata.sCompanyName);
            // `Value`, `ValueChanged` and `ValueExpression` together are what `@bind-Value`
            // expands to. `ValueChanged` writes the typed text back into `supplydata`, and
            // `ValueExpression` identifies the bound field for validation.
            builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<string>(this, value => supplydata.sCompanyName = value));
            builder.AddAttribute(13, "ValueExpression", (Expression<Func<string>>)(() => supplydata.sCompanyName));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "mb-2");
            builder.OpenElement(16, "label");
            builder.AddContent(17, (string)StrRec["SuppliesPageSource"]);
            builder.CloseElement();
            // The drop-down's value type is `int`, so `iCompanyType` holds the `type` property of
            // the chosen `DDLCompanyTypeItem`.
            builder.OpenComponent<SfDropDownList<int, DDLCompanyTypeItem>>(18);
            builder.AddAttribute(19, "DataSource", lCompanyTypeItems);
            builder.AddAttribute(20, "Width", "220px");
            builder.AddAttribute(21, "Value", supplydata.iCompanyType);
            builder.AddAttribute(22, "ValueChanged", EventCallback.Factory.Create<int>(this, value => supplydata.iCompanyType = value));
            builder.AddAttribute(23, "ValueExpression", (Expression<Func<int>>)(() => supplydata.iCompanyType));
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(dropDown =>
            {
                dropDown.OpenComponent<DropDownListFieldSettings>(25);
                // `Text` and `Value` name properties of `DDLCompanyTypeItem` as strings. Renaming
                // those properties breaks this mapping without a compile error.
                dropDown.AddAttribute(26, "Text", "displayText");
                dropDown.AddAttribute(27, "Value", "type");
                dropDown.CloseComponent();
                dropDown.OpenComponent<DropDownListEvents<int, DDLCompanyTypeItem>>(28);
                // `sourceSelcet` is called on change in addition to the `ValueChanged` write-back
                // above, so both run when the user picks a source.
                dropDown.AddAttribute(29, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, DDLCompanyTypeItem>>(this, sourceSelcet));
                dropDown.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(30, value => DDLCompanyTypesForDialog = (SfDropDownList<int, DDLCompanyTypeItem>)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Closes the bordered container, which leaves the `err_label` line below outside the
            // border.
            builder.CloseElement();

            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "form-row");
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "style", "color:red;font-weight:bold;");
            builder.AddContent(35, err_label);
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderCompanyColumns(RenderTreeBuilder builder)
        {
            // Hidden key column. `IsPrimaryKey` lets the grid identify rows for editing and
            // deleting, and `IsIdentity` means the grid expects no user input for it when a row is
            // added.
            builder.OpenComponent<GridColumn>(0);
            builder.AddAttribute(1, "Field", "SuppliesCompanyId");
            builder.AddAttribute(2, "IsPrimaryKey", true);
            builder.AddAttribute(3, "IsIdentity", true);
            builder.AddAttribute(4, "Visible", false);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(5);
            builder.AddAttribute(6, "Field", "SuppliesCompanyName");
            builder.AddAttribute(7, "HeaderText", (string)StrRec["SuppliesManuSupp"]);
            builder.AddAttribute(8, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(9);
            builder.AddAttribute(10, "Field", "SuppliesCompanyType");
            builder.AddAttribute(11, "HeaderText", "Bezugsquelle");
            // The cell shows text for the integer `SuppliesCompanyType` rather than the raw
            // number. The cell and the filter list both call `GetTypeDisplayText` and differ only
            // in the boolean flag.
            builder.AddAttribute(12, "Template", (RenderFragment<object>)(context => cell =>
            {
                SuppliesCompany company = context as SuppliesCompany;
                cell.OpenElement(13, "div");
                cell.AddContent(14, GetTypeDisplayText(company.SuppliesCompanyType, false));
                cell.CloseElement();
            }));
            builder.AddAttribute(15, "FilterItemTemplate", (RenderFragment<object>)(context => item =>
            {
                FilterItemTemplateContext filterItem = context as FilterItemTemplateContext;
                item.OpenElement(16, "div");
                // Filter values arrive as `object`, so they are turned into text and parsed back
                // into an integer. For example, a boxed 2 becomes "2" and then 2. A value whose
                // text is not an integer makes `int.Parse` throw.
                item.AddContent(17, GetTypeDisplayText(int.Parse(filterItem.Value.ToString()), true));
                item.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The wrapping div is always emitted. The catalog grid inside it appears only when
        /// `showCompanyCatalogs` and `detailsPaneVisible` are both true and the catalog list
        /// exists. Otherwise the panel stays empty.
        /// </summary>
        private void RenderCatalogContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            if (showCompanyCatalogs)
            {
                if (supplydata?.suppliesCatalogsgrid != null && detailsPaneVisible)
                {
                    builder.OpenComponent<SfGrid<SuppliesCatalog>>(1);
                    builder.AddAttribute(2, "AllowSelection", true);
                    builder.AddAttribute(3, "DataSource", supplydata.suppliesCatalogsgrid);
                    builder.AddAttribute(4, "Toolbar", ToolbarItemsDetailsPane);
                    builder.AddAttribute(5, "AllowPaging", true);
                    builder.AddAttribute(6, "AllowFiltering", true);
                    builder.AddAttribute(7, "AllowExcelExport", true);
                    builder.AddAttribute(8, "AllowPdfExport", true);
                    builder.AddAttribute(9, "ChildContent", (RenderFragment)RenderCatalogGridContent);
                    // While the grid is not rendered, `CompanyDetailsGrid` is not reassigned and
                    // keeps whatever reference was captured last.
                    builder.AddComponentReferenceCapture(10, value => CompanyDetailsGrid = (SfGrid<SuppliesCatalog>)value);
                    builder.CloseComponent();
                }
            }
            builder.CloseElement();
        }

        private void RenderCatalogGridContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridEvents<SuppliesCatalog>>(0);
            // Catalog grid events get their own handlers, separate from the company grid's, for
            // the toolbar, single clicks and double clicks.
            builder.AddAttribute(1, "OnToolbarClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClickHandlerDetails));
            builder.AddAttribute(2, "OnRecordClick", EventCallback.Factory.Create<RecordClickEventArgs<SuppliesCatalog>>(this, OnCatalogSelectionChanged));
            builder.AddAttribute(3, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<SuppliesCatalog>>(this, OnCatalogSelectionChanged2));
            builder.CloseComponent();

            builder.OpenComponent<GridSelectionSettings>(4);
            builder.AddAttribute(5, "CheckboxOnly", true);
            builder.AddAttribute(6, "PersistSelection", false);
            builder.CloseComponent();

            builder.OpenComponent<GridFilterSettings>(7);
            // This grid uses menu filtering and 10 rows per page, whereas the company grid uses
            // checkbox filtering and 20 rows per page.
            builder.AddAttribute(8, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
            builder.CloseComponent();

            builder.OpenComponent<GridPageSettings>(9);
            builder.AddAttribute(10, "PageSize", 10);
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(11);
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(13);
                columns.AddAttribute(14, "Field", "ProductName");
                columns.AddAttribute(15, "HeaderText", (string)StrRec["SuppliesPageProductName"]);
                columns.AddAttribute(16, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                columns.CloseComponent();
                // Both calls look up companies in the same `supplydata.suppliesCompanies` list.
                // The third argument names the `SuppliesCompany` property that is matched against
                // the catalog field.
                RenderCompanyForeignColumn(columns, "Manufacturer", (string)StrRec["SuppliesPageManufacturer"], "SuppliesCompanyId");
                RenderCompanyForeignColumn(columns, "Supplier", (string)StrRec["SuppliesPageSuppliers"], "Supplier");
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds one foreign-key column and is called twice within the same parent. Both calls
        /// reuse sequence numbers 0–10, which Blazor accepts the same way it accepts repeated
        /// numbers in a loop. The frames are told apart by their order.
        /// </summary>
        private void RenderCompanyForeignColumn(RenderTreeBuilder builder, string field, string headerText, string foreignKeyField)
        {
            builder.OpenComponent<GridForeignColumn<SuppliesCompany>>(0);
            builder.AddAttribute(1, "Field", field);
            builder.AddAttribute(2, "HeaderText", headerText);
            builder.AddAttribute(3, "ForeignDataSource", supplydata.suppliesCompanies);
            builder.AddAttribute(4, "ForeignKeyField", foreignKeyField);
            builder.AddAttribute(5, "Template", (RenderFragment<object>)(context => cell =>
            {
                SuppliesCatalog catalog = context as SuppliesCatalog;
                cell.OpenElement(6, "div");
                // The `field` string, not `foreignKeyField`, decides which catalog property is
                // shown. `Supplier` is nullable and falls back to 0. For example, a catalog with
                // no supplier renders `GetManufacturerDisplayText(0)`. `Manufacturer` is used as
                // it is.
                cell.AddContent(7, GetManufacturerDisplayText(field == "Supplier" ? catalog.Supplier ?? 0 : catalog.Manufacturer));
                cell.CloseElement();
            }));
            builder.AddAttribute(8, "FilterItemTemplate", (RenderFragment<object>)(context => item =>
            {
                FilterItemTemplateContext filterItem = context as FilterItemTemplateContext;
                item.OpenElement(9, "div");
                // The filter list goes through the same object-to-text-to-int conversion as the
                // company type filter. Its labels come from `GetManufacturerDisplayText`, so the
                // filter entries match the text shown in the cells.
                item.AddContent(10, GetManufacturerDisplayText(int.Parse(filterItem.Value.ToString())));
                item.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
