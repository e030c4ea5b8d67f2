/*
 * Renders a supplies page with hand-written Blazor render-tree code. The page has a product
 * catalog grid with a source filter drop-down, an inventory grid for the chosen catalog entry and
 * a details table, laid out as panels of a Syncfusion dashboard. Data and event handlers live in
 * the base class: the render methods read the shared Supplydata object and base fields such as
 * selectedCompanyTypeId, isAdd and detailsPaneVisible on each render. The edit forms write user
 * input straight back into Supplydata through ValueChanged callbacks, and reference captures hand
 * grid and drop-down instances to base fields for its handlers. Small fragment factories build the
 * repeated form fields and table rows, each inside its own sequence region.
 */
#pragma warning disable 1591

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.SupplyManagement
{
    using System;
    using System.Linq;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Routing;
    using Syncfusion.Blazor.Charts;
    using Syncfusion.Blazor.Grids;
    using Syncfusion.Blazor.Inputs;
    using Syncfusion.Blazor.Kanban;
    using Syncfusion.Blazor.Popups;
    using Syncfusion.Blazor.Notifications;
    using Syncfusion.Blazor.Charts;
    using Syncfusion.Blazor.Navigations;
    using MudBlazor;
    using Newtonsoft.Json;
    using System.Linq.Expressions;
    using System.Net.Http;
    using Microsoft.Extensions.Localization;
    using Syncfusion.Blazor.Layouts;
    using System.Net.Http.Headers;
    using Microsoft.AspNetCore.Http.Extensions;
    using Syncfusion.Blazor.Lists;
    using Syncfusion.Blazor.Cards;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Charts;
    using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
    /// <summary>
    /// Adds only rendering on top of SupplyCatalogEditorComponentBase; apart from the injected
    /// NavigationManager, the fields, localizer and handlers it names come from the base class
    /// chain.
    /// </summary>
    public class SupplyCatalogEditorComponent : SupplyCatalogEditorComponentBase
    {
        [Inject]
        private NavigationManager Navigation { get; set; }

        /// <summary>
        /// Produces one of three outputs: a fixed loading line while Supplydata is null, the
        /// dashboard when showCatalogViewport is set, and otherwise nothing between the leading br
        /// and the style block. The numeric arguments are Blazor sequence numbers used to diff
        /// renders and should stay fixed per call site, so each branch has its own range (1, then 2
        /// to 9) and the style block keeps 10 whichever branch ran.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<br>");
            if (Supplydata == null)
            {
                // The loading text is a fixed string and does not go through Localized.
                builder.AddMarkupContent(1, "<div class=\"row\"><div class=\"col-md-12\"><h3><p><em>Lade Produktkatalog ...</em></p></h3></div></div>");
            }
            else if (Supplydata.showCatalogViewport)
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "col-lg-12 control-section");
                builder.AddAttribute(4, "id", "target");
                // Dragging and resizing are off, so panel placement comes only from the Column,
                // Row, SizeX and SizeY values set in RenderPanels on a 12-column layout.
                builder.OpenComponent<SfDashboardLayout>(5);
                builder.AddComponentParameter(6, "AllowDragging", false);
                builder.AddComponentParameter(7, "Columns", 12);
                builder.AddComponentParameter(8, "AllowResizing", false);
                // The layout's child content is a nested builder whose sequence numbers start
                // again at 0; it wraps RenderPanels in DashboardLayoutPanels.
                builder.AddAttribute(9, "ChildContent", (RenderFragment)(layout =>
                {
                    layout.OpenComponent<DashboardLayoutPanels>(0);
                    layout.AddAttribute(1, "ChildContent", (RenderFragment)RenderPanels);
                    layout.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }
            // The style rules for the panel header and content classes are emitted on every
            // render, including while the catalog is still loading.
            builder.AddMarkupContent(10, "<style>\r\n    .e-panel-header {\r\n        background-color: rgba(0, 0, 0, .1);\r\n        text-align: left;\r\n    }\r\n\r\n    .e-panel-content {\r\n        margin: 10px;\r\n    }\r\n\r\n</style>");
        }

        /// <summary>
        /// Looks the key up in StrRec and returns what the indexer gives; every caption, header and
        /// placeholder on this page goes through here.
        /// </summary>
        private string Localized(string key) => StrRec[key];

        /// <summary>
        /// Panels one and two are always added; panel three, the details table, is added only once
        /// suppliesInventoriesgrid has been filled. The Supplydata null test repeats a condition
        /// already met, because this method is only wired into the showCatalogViewport branch.
        /// </summary>
        private void RenderPanels(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DashboardLayoutPanel>(0);
            builder.AddComponentParameter(1, "Id", "one");
            builder.AddComponentParameter(2, "Column", 0);
            builder.AddComponentParameter(3, "Row", 0);
            builder.AddComponentParameter(4, "SizeX", 8);
            builder.AddComponentParameter(5, "SizeY", 6);
            builder.AddAttribute(6, "HeaderTemplate", PanelHeader("SuppliesPageProductCatalog"));
            builder.AddAttribute(7, "ContentTemplate", (RenderFragment)RenderCatalogPanel);
            builder.CloseComponent();

            builder.OpenComponent<DashboardLayoutPanel>(8);
            builder.AddComponentParameter(9, "Id", "two");
            builder.AddComponentParameter(10, "Column", 8);
            builder.AddComponentParameter(11, "Row", 0);
            builder.AddComponentParameter(12, "SizeX", 4);
            builder.AddComponentParameter(13, "SizeY", 6);
            builder.AddAttribute(14, "HeaderTemplate", PanelHeader("SuppliesPageInventoryItem"));
            builder.AddAttribute(15, "ContentTemplate", (RenderFragment)RenderInventoryPanel);
            builder.CloseComponent();

            if (Supplydata != null && Supplydata.suppliesInventoriesgrid != null)
            {
                builder.OpenComponent<DashboardLayoutPanel>(16);
                builder.AddComponentParameter(17, "Id", "three");
                builder.AddComponentParameter(18, "Column", 8);
                builder.AddComponentParameter(19, "Row", 1);
                builder.AddComponentParameter(20, "SizeX", 8);
                builder.AddComponentParameter(21, "SizeY", 6);
                builder.AddAttribute(22, "HeaderTemplate", PanelHeader("SuppliesPageInventoryDetails"));
                builder.AddAttribute(23, "ContentTemplate", (RenderFragment)RenderInventoryDetails);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Returns a fragment with the localized text followed by a colon, so the key
        /// SuppliesPageProductCatalog renders as its translation plus a colon.
        /// </summary>
        private RenderFragment PanelHeader(string key) => builder =>
        {
            builder.AddContent(0, Localized(key));
            builder.AddContent(1, ":");
        };

        /// <summary>
        /// Picks the dialog title key, GridAddDialogCaption when adding is true and
        /// GridEditDialogCaption otherwise. The catalog grid passes isAdd and the inventory grid
        /// isInventoryAdd, each read at the moment the dialog header renders.
        /// </summary>
        private RenderFragment DialogCaption(bool adding) => builder =>
        {
            builder.OpenElement(0, "span");
            builder.AddContent(1, Localized(adding ? "GridAddDialogCaption" : "GridEditDialogCaption"));
            builder.CloseElement();
        };

        /// <summary>
        /// Builds the left panel: three status lines from UI_Response, UI_ErrorResponse and
        /// UI_Response2, then the source filter drop-down and the catalog grid inside a div styled
        /// by gridStyle. Supplydata is read without a null test because this panel is only reached
        /// from the dashboard branch.
        /// </summary>
        private void RenderCatalogPanel(RenderTreeBuilder builder)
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

            // The source filter lists CompanyTypeItems, showing displayText and keyed by the type
            // field of each DDLCompanyTypeItem.
            builder.OpenComponent<SfDropDownList<int, DDLCompanyTypeItem>>(14);
            builder.AddComponentParameter(15, "ID", "CompanyTypeListDDL");
            builder.AddComponentParameter(16, "Enabled", true);
            builder.AddComponentParameter(17, "Placeholder", Localized("SuppliesPageSource"));
            builder.AddComponentParameter(18, "DataSource", Supplydata.CompanyTypeItems);
            builder.AddComponentParameter(19, "Width", "210px");
            builder.AddComponentParameter(20, "Value", selectedCompanyTypeId);
            // ValueChanged only stores the new id in selectedCompanyTypeId. The separate
            // ValueChange event below hands the full change arguments to
            // OnCompanyTypeValueChangeSource, and OnOpen calls opencomptype before the list opens.
            builder.AddComponentParameter(21, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { selectedCompanyTypeId = value; }));
            builder.AddComponentParameter(22, "ValueExpression", (Expression<Func<int>>)(() => selectedCompanyTypeId));
            builder.AddAttribute(23, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(0);
                content.AddComponentParameter(1, "Text", "displayText");
                content.AddComponentParameter(2, "Value", "type");
                content.CloseComponent();
                content.OpenComponent<DropDownListEvents<int, DDLCompanyTypeItem>>(3);
                content.AddComponentParameter(4, "OnOpen", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.BeforeOpenEventArgs>(this, opencomptype));
                content.AddComponentParameter(5, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, DDLCompanyTypeItem>>(this, OnCompanyTypeValueChangeSource));
                content.CloseComponent();
            }));
            // The instance goes to DDLCompanyTypes, the same field CompanyTypeDropDown writes, so
            // that field holds whichever of the two drop-downs was captured last.
            builder.AddComponentReferenceCapture(24, reference => DDLCompanyTypes = (SfDropDownList<int, DDLCompanyTypeItem>)reference);
            builder.CloseComponent();

            builder.AddMarkupContent(25, "<br>\r\n<br>");

            // Catalog grid over suppliesCatalogs, narrowed by GridQuery, with filtering, paging,
            // sorting, selection and resizable columns. Its instance is stored in CatalogGrid for
            // the base handlers.
            builder.OpenComponent<SfGrid<SuppliesCatalog>>(26);
            builder.AddComponentParameter(27, "RowHeight", 25d);
            builder.AddComponentParameter(28, "Query", GridQuery);
            builder.AddComponentParameter(29, "AllowFiltering", true);
            builder.AddComponentParameter(30, "DataSource", Supplydata.suppliesCatalogs);
            builder.AddComponentParameter(31, "Toolbar", ToolbarItems);
            builder.AddComponentParameter(32, "AllowPaging", true);
            builder.AddComponentParameter(33, "AllowSorting", true);
            builder.AddComponentParameter(34, "AllowSelection", true);
            builder.AddComponentParameter(35, "AllowResizing", true);
            builder.AddAttribute(36, "ChildContent", (RenderFragment)RenderCatalogGridSettings);
            builder.AddComponentReferenceCapture(37, grid => CatalogGrid = (SfGrid<SuppliesCatalog>)grid);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Wires grid events to base handlers: data bound, filter applied, action begin and
        /// complete around add, edit and delete, single and double row clicks, and toolbar clicks.
        /// The edit, selection, filter, search, page and column settings follow.
        /// </summary>
        private void RenderCatalogGridSettings(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridEvents<SuppliesCatalog>>(0);
            builder.AddComponentParameter(1, "OnDataBound", EventCallback.Factory.Create<BeforeDataBoundArgs<SuppliesCatalog>>(this, Grid_DataBound));
            builder.AddComponentParameter(2, "Filtered", EventCallback.Factory.Create<FilteredEventArgs>(this, OnFilterApplied));
            builder.AddComponentParameter(3, "OnActionBegin", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<SuppliesCatalog>>(this, CatalogActionBeginHandlerAsync));
            builder.AddComponentParameter(4, "OnActionComplete", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<SuppliesCatalog>>(this, CatalogActionCompleteHandlerAsync));
            builder.AddComponentParameter(5, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<SuppliesCatalog>>(this, OnCatalogSelectionChanged2));
            builder.AddComponentParameter(6, "OnRecordClick", EventCallback.Factory.Create<RecordClickEventArgs<SuppliesCatalog>>(this, OnCatalogSelectionChanged));
            builder.AddComponentParameter(7, "OnToolbarClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClickHandler));
            builder.CloseComponent();

            // Editing happens in a dialog with a delete confirmation, and DialogParams is passed
            // through as the dialog settings.
            builder.OpenComponent<GridEditSettings>(8);
            builder.AddComponentParameter(9, "AllowAdding", true);
            builder.AddComponentParameter(10, "AllowEditing", true);
            builder.AddComponentParameter(11, "AllowDeleting", true);
            builder.AddComponentParameter(12, "Mode", Syncfusion.Blazor.Grids.EditMode.Dialog);
            builder.AddComponentParameter(13, "Dialog", DialogParams);
            builder.AddComponentParameter(14, "ShowDeleteConfirmDialog", true);
            builder.AddAttribute(15, "HeaderTemplate", (RenderFragment<object>)(context => DialogCaption(isAdd)));
            // The dialog body ignores the row the grid passes as context and renders
            // RenderCatalogEditForm from the values currently in Supplydata, so it shows whatever
            // the base has copied there.
            builder.AddAttribute(16, "Template", (RenderFragment<object>)(context => RenderCatalogEditForm));
            builder.CloseComponent();

            builder.OpenComponent<GridSelectionSettings>(17);
            // One row at a time can be selected, and the selection is not persisted.
            builder.AddComponentParameter(18, "Type", Syncfusion.Blazor.Grids.SelectionType.Single);
            builder.AddComponentParameter(19, "Mode", Syncfusion.Blazor.Grids.SelectionMode.Row);
            builder.AddComponentParameter(20, "PersistSelection", false);
            builder.CloseComponent();

            builder.OpenComponent<GridFilterSettings>(21);
            // Checkbox filters list the column's values; for the foreign columns, the
            // FilterItemTemplate turns each value into display text.
            builder.AddComponentParameter(22, "Type", Syncfusion.Blazor.Grids.FilterType.CheckBox);
            builder.CloseComponent();

            builder.OpenComponent<GridSearchSettings>(23);
            // The grid search looks for the text inside any of the searchableFileds fields.
            builder.AddComponentParameter(24, "Fields", searchableFileds);
            builder.AddComponentParameter(25, "Operator", Syncfusion.Blazor.Operator.Contains);
            builder.CloseComponent();

            builder.OpenComponent<GridPageSettings>(26);
            // Twenty catalog rows per page.
            builder.AddComponentParameter(27, "PageSize", 20);
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(28);
            builder.AddAttribute(29, "ChildContent", (RenderFragment)RenderCatalogColumns);
            builder.CloseComponent();
        }

        /// <summary>
        /// CatalogId is the primary key, hidden and marked as identity, which keeps it out of the
        /// edit dialog. The three foreign columns follow, each in its own region at sequences 10,
        /// 11 and 12.
        /// </summary>
        private void RenderCatalogColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(0);
            builder.AddComponentParameter(1, "Field", "CatalogId");
            builder.AddComponentParameter(2, "IsPrimaryKey", true);
            builder.AddComponentParameter(3, "IsIdentity", true);
            builder.AddComponentParameter(4, "AllowFiltering", true);
            builder.AddComponentParameter(5, "Visible", false);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(6);
            builder.AddComponentParameter(7, "Field", "ProductName");
            builder.AddComponentParameter(8, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
            builder.AddComponentParameter(9, "HeaderText", Localized("SuppliesPageProductName"));
            builder.CloseComponent();

            // The manufacturer and supplier columns share suppliesCompanies and the same display
            // helpers; only the catalog property read for the cell differs (Manufacturer or
            // Supplier). Cells call _GetManufacturerDisplayText on the row's id, and filter items
            // call GetManufacturerDisplayText on the value as a string.
            AddForeignColumn<SuppliesCompany>(builder, 10, "FilterCatalogManufacturerDisplayText", Localized("SuppliesPageManufacturer"), Supplydata.suppliesCompanies,
                catalog => _GetManufacturerDisplayText(catalog.Manufacturer),
                value => GetManufacturerDisplayText(value));

            AddForeignColumn<SuppliesType>(builder, 11, "FilterCatalogToProductTypeReferenceDisplayText", Localized("SuppliesPageProductType"), Supplydata.suppliesTypes,
                catalog => _GetProductTypeDisplayText(catalog.ProductType),
                value => GetProductTypeDisplayText(value));

            AddForeignColumn<SuppliesCompany>(builder, 12, "FilterCatalogSupplierDisplayText", Localized("SuppliesPageSuppliers"), Supplydata.suppliesCompanies,
                catalog => _GetManufacturerDisplayText(catalog.Supplier),
                value => GetManufacturerDisplayText(value));
        }

        /// <summary>
        /// Renders one GridForeignColumn inside a region so the inner sequence numbers 0 to 8 can
        /// repeat for each call. The same field name serves as Field, ForeignKeyField and
        /// ForeignKeyValue. The cell template casts the context to SuppliesCatalog and shows
        /// cellText of it; the filter item template converts the checkbox value to a string and
        /// shows filterText of it, so names appear instead of raw keys in both places.
        /// </summary>
        private void AddForeignColumn<TForeign>(RenderTreeBuilder builder, int sequence, string field, string headerText, object dataSource, Func<SuppliesCatalog, string> cellText, Func<string, string> filterText)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridForeignColumn<TForeign>>(0);
            builder.AddComponentParameter(1, "Field", field);
            builder.AddComponentParameter(2, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
            builder.AddComponentParameter(3, "HeaderText", headerText);
            builder.AddComponentParameter(4, "ForeignKeyField", field);
            builder.AddComponentParameter(5, "ForeignKeyValue", field);
            builder.AddComponentParameter(6, "ForeignDataSource", dataSource);
            builder.AddAttribute(7, "Template", (RenderFragment<object>)(context => cell =>
            {
                cell.OpenElement(0, "div");
                cell.AddContent(1, cellText(context as SuppliesCatalog));
                cell.CloseElement();
            }));
            builder.AddAttribute(8, "FilterItemTemplate", (RenderFragment<object>)(context => item =>
            {
                FilterItemTemplateContext filterItem = context as FilterItemTemplateContext;
                item.OpenElement(0, "div");
                item.AddContent(1, filterText(filterItem.Value.ToString()));
                item.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Catalog add and edit form with seven rows, each wrapped by AddFormRow in its own region
        /// 0 to 6, then a red error line from err_label. Picking a source company runs
        /// SetSourceTypeAfterSourceValueChange, the type drop-down reports to
        /// OnAddEditCompanyTypeValueChange and the supplier drop-down to
        /// OnAddEditSupplierValueChange; each input writes back into Supplydata.
        /// </summary>
        private void RenderCatalogEditForm(RenderTreeBuilder builder)
        {
            // The current Supplydata value is passed by value when the form renders, so changes
            // made elsewhere reach the control only on the next render of the form.
            AddFormRow(builder, 0, CompanyDropDown("CompanyListAdd", Localized("SuppliesPageSource"), true,
                Supplydata.iCompanyId, value => Supplydata.iCompanyId = value, () => Supplydata.iCompanyId,
                true, SetSourceTypeAfterSourceValueChange, dropDown => DDLCompanies = dropDown));
            AddFormRow(builder, 1, CompanyTypeDropDown("Bezugsquelle", OnAddEditCompanyTypeValueChange));
            AddFormRow(builder, 2, TextField("ProductNameTB", Localized("SuppliesPageProductName"), true,
                Supplydata.sProductName, value => Supplydata.sProductName = value, () => Supplydata.sProductName));
            AddFormRow(builder, 3, ProductTypeDropDown(true));
            AddFormRow(builder, 4, TextField("ProductNameTB", Localized("SuppliesPageSupplierSKU"), true,
                Supplydata.sSupplierSKU, value => Supplydata.sSupplierSKU = value, () => Supplydata.sSupplierSKU));
            AddFormRow(builder, 5, TextField("ProductNameTB", Localized("SuppliesPageManufacturerSKU"), true,
                Supplydata.sManufacturerSKU, value => Supplydata.sManufacturerSKU = value, () => Supplydata.sManufacturerSKU));
            AddFormRow(builder, 6, CompanyDropDown("CompanyList", Localized("SuppliesPageNote"), true,
                Supplydata.iSupplier, value => Supplydata.iSupplier = value, () => Supplydata.iSupplier,
                true, OnAddEditSupplierValueChange, dropDown => DDLSuppliers = dropDown));

            // The error line uses sequences 7 to 11 at this level, which stay apart from the row
            // regions because each region numbers its own content.
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "form-row");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "style", "color:red;font-weight:bold;");
            builder.AddContent(11, err_label);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The inventory grid renders only when inventory rows are loaded and detailsPaneVisible is
        /// set; otherwise the panel holds an empty div. The grid instance is stored in
        /// InventoryGrid.
        /// </summary>
        private void RenderInventoryPanel(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            if (Supplydata != null && Supplydata.suppliesInventoriesgrid != null && detailsPaneVisible)
            {
                builder.OpenComponent<SfGrid<SuppliesInventory>>(1);
                builder.AddComponentParameter(2, "Toolbar", ToolbarItemsDetailsPane);
                builder.AddComponentParameter(3, "AllowFiltering", true);
                builder.AddComponentParameter(4, "DataSource", Supplydata.suppliesInventoriesgrid);
                builder.AddComponentParameter(5, "AllowPaging", true);
                builder.AddComponentParameter(6, "AllowSorting", true);
                builder.AddComponentParameter(7, "AllowSelection", false);
                builder.AddComponentParameter(8, "AllowResizing", true);
                builder.AddAttribute(9, "ChildContent", (RenderFragment)RenderInventoryGridSettings);
                builder.AddComponentReferenceCapture(10, grid => InventoryGrid = (SfGrid<SuppliesInventory>)grid);
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        private void RenderInventoryGridSettings(RenderTreeBuilder builder)
        {
            // Add, edit and delete are off in these settings. The templates take the dialog
            // caption from isInventoryAdd and the body from RenderInventoryEditForm, and toolbar
            // clicks from ToolbarItemsDetailsPane go to ToolbarClickHandlerDetails.
            builder.OpenComponent<GridEditSettings>(0);
            builder.AddComponentParameter(1, "AllowAdding", false);
            builder.AddComponentParameter(2, "AllowEditing", false);
            builder.AddComponentParameter(3, "AllowDeleting", false);
            builder.AddAttribute(4, "HeaderTemplate", (RenderFragment<object>)(context => DialogCaption(isInventoryAdd)));
            builder.AddAttribute(5, "Template", (RenderFragment<object>)(context => RenderInventoryEditForm));
            builder.CloseComponent();

            builder.OpenComponent<GridEvents<SuppliesInventory>>(6);
            builder.AddComponentParameter(7, "OnToolbarClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClickHandlerDetails));
            builder.AddComponentParameter(8, "OnActionBegin", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<SuppliesInventory>>(this, InventoryActionBeginHandlerAsync));
            builder.AddComponentParameter(9, "OnActionComplete", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<SuppliesInventory>>(this, InventoryActionCompleteHandlerAsync));
            builder.AddComponentParameter(10, "OnRecordClick", EventCallback.Factory.Create<RecordClickEventArgs<SuppliesInventory>>(this, OnInventorySelectionChanged));
            builder.CloseComponent();

            builder.OpenComponent<GridFilterSettings>(11);
            builder.AddComponentParameter(12, "Type", Syncfusion.Blazor.Grids.FilterType.CheckBox);
            builder.CloseComponent();

            builder.OpenComponent<GridPageSettings>(13);
            // Fifteen inventory rows per page.
            builder.AddComponentParameter(14, "PageSize", 15);
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(15);
            builder.AddAttribute(16, "ChildContent", (RenderFragment)RenderInventoryColumns);
            builder.CloseComponent();
        }

        private void RenderInventoryColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(0);
            builder.AddComponentParameter(1, "Field", "SerialNumber");
            builder.AddComponentParameter(2, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
            builder.AddComponentParameter(3, "HeaderText", Localized("SuppliesPageSerialNumber"));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(4);
            builder.AddComponentParameter(5, "Field", "DateOfDelivery");
            builder.AddComponentParameter(6, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
            builder.AddComponentParameter(7, "HeaderText", Localized("SuppliesPageDateOfDelivery"));
            builder.CloseComponent();

            // Bound to CatalogId but shows reusability: the template maps the inventory row to its
            // catalog, the catalog to its product type, and that type id to getReusability.
            // Filtering on this column is off.
            builder.OpenComponent<GridColumn>(8);
            builder.AddComponentParameter(9, "Field", "CatalogId");
            builder.AddComponentParameter(10, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Justify);
            builder.AddComponentParameter(11, "Visible", true);
            builder.AddComponentParameter(12, "AllowFiltering", false);
            builder.AddComponentParameter(13, "HeaderText", Localized("SuppliesTypeReusable"));
            builder.AddAttribute(14, "Template", (RenderFragment<object>)(context => cell =>
            {
                SuppliesInventory inventory = context as SuppliesInventory;
                // Both lookups use First, so a catalog id missing from suppliesCatalogs, or a
                // product type missing from suppliesTypes, throws InvalidOperationException during
                // render. Example: CatalogId 7 whose catalog has ProductType 3 finds type 3 and
                // calls getReusability(3). The second lookup returns the id it was given and only
                // confirms that the type exists.
                int productType = Supplydata.suppliesCatalogs.First(o => o.CatalogId == inventory.CatalogId).ProductType;
                int typeId = Supplydata.suppliesTypes.First(i => i.SuppliesTypeId == productType).SuppliesTypeId;
                cell.OpenElement(0, "div");
                cell.AddContent(1, getReusability(typeId));
                cell.CloseElement();
            }));
            builder.AddAttribute(15, "FilterItemTemplate", (RenderFragment<object>)(context => item =>
            {
                FilterItemTemplateContext filterItem = context as FilterItemTemplateContext;
                item.OpenElement(0, "div");
                // The filter value's text must parse as an int, or int.Parse throws.
                item.AddContent(1, getReusability(int.Parse(filterItem.Value.ToString())));
                item.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Inventory form with thirteen rows in regions 0 to 12. Company, source type, product
        /// name, product type, both SKU fields and the supplier are shown disabled, which leaves
        /// the unit counts, serial number, lot number and the two dates for input. No change
        /// handlers are attached here, and the supplier drop-down gets an events component without
        /// a ValueChange.
        /// </summary>
        private void RenderInventoryEditForm(RenderTreeBuilder builder)
        {
            // The company and supplier instances overwrite DDLCompanies and DDLSuppliers, the same
            // fields the catalog form fills.
            AddFormRow(builder, 0, CompanyDropDown("CompanyList", Localized("SuppliesPageManuSupp"), false,
                Supplydata.iCompanyId, value => Supplydata.iCompanyId = value, () => Supplydata.iCompanyId,
                false, null, dropDown => DDLCompanies = dropDown));
            AddFormRow(builder, 1, CompanyTypeDropDown(Localized("SuppliesPageSource"), null));
            AddFormRow(builder, 2, TextField("ProductNameTB", Localized("SuppliesPageProductName"), false,
                Supplydata.sProductName, value => Supplydata.sProductName = value, () => Supplydata.sProductName));
            AddFormRow(builder, 3, ProductTypeDropDown(false));
            AddFormRow(builder, 4, UnitsField(Localized("SuppliesPageNumberOfUnits"),
                Supplydata.iNumberOfUnits, value => Supplydata.iNumberOfUnits = value, () => Supplydata.iNumberOfUnits));
            AddFormRow(builder, 5, UnitsField(Localized("SuppliesPageAvailableUnits"),
                Supplydata.iAvailableUnits, value => Supplydata.iAvailableUnits = value, () => Supplydata.iAvailableUnits));
            AddFormRow(builder, 6, TextField("SerialNrTB", Localized("SuppliesPageSerialNumber"), true,
                Supplydata.sSerialNumber, value => Supplydata.sSerialNumber = value, () => Supplydata.sSerialNumber));
            AddFormRow(builder, 7, TextField("LotNrTB", Localized("SuppliesPageLotNumber"), true,
                Supplydata.sLotNumber, value => Supplydata.sLotNumber = value, () => Supplydata.sLotNumber));
            AddFormRow(builder, 8, TextField("sSupplierSKU", Localized("SuppliesPageSupplierSKU"), false,
                Supplydata.sSupplierSKU, value => Supplydata.sSupplierSKU = value, () => Supplydata.sSupplierSKU));
            AddFormRow(builder, 9, TextField("sManufacturerSKU", Localized("SuppliesPageManufacturerSKU"), false,
                Supplydata.sManufacturerSKU, value => Supplydata.sManufacturerSKU = value, () => Supplydata.sManufacturerSKU));
            AddFormRow(builder, 10, DateField("Lieferdatum", Localized("SuppliesPageDateOfDelivery"), Localized("SuppliesPageDeliveryOn"),
                Supplydata.dDateOfDelivery, value => Supplydata.dDateOfDelivery = value, () => Supplydata.dDateOfDelivery));
            AddFormRow(builder, 11, DateField("Ablaufdatum", Localized("SuppliesPageExpirationDate"), Localized("SuppliesPageBestBefore"),
                Supplydata.dExpirationDate, value => Supplydata.dExpirationDate = value, () => Supplydata.dExpirationDate));
            AddFormRow(builder, 12, CompanyDropDown("CompanyList", Localized("SuppliesPageNote"), false,
                Supplydata.iSupplier, value => Supplydata.iSupplier = value, () => Supplydata.iSupplier,
                true, null, dropDown => DDLSuppliers = dropDown));
        }

        /// <summary>
        /// Details table: a header row with the product name spanning three columns, then four
        /// caption and value rows in regions 11 to 14, all read from Supplydata at render time.
        /// </summary>
        private void RenderInventoryDetails(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.OpenElement(1, "table");
            builder.AddAttribute(2, "border", "1");
            builder.AddAttribute(3, "style", "border:1px solid #c4c4c0;");

            builder.OpenElement(4, "tr");
            builder.OpenElement(5, "td");
            builder.AddAttribute(6, "colspan", "3");
            builder.AddAttribute(7, "style", "height:38px;");
            builder.AddAttribute(8, "class", "trtd_style");
            builder.OpenElement(9, "b");
            builder.AddContent(10, Supplydata.sProductName);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // The caption ends in a colon. Available units come from iAvailableUnits, which the
            // inventory form edits.
            AddDetailsRow(builder, 11, Localized("SuppliesPageNumberOfUnits") + ":", Supplydata.iNumberOfUnits);
            AddDetailsRow(builder, 12, Localized("SuppliesPageAvailableUnits") + ":", Supplydata.iAvailableUnits);
            // The delivery date is turned into text with ToString, while the expiration date is
            // passed as an object for AddContent to convert.
            AddDetailsRow(builder, 13, Localized("SuppliesPageDateOfDelivery") + ":", Supplydata.dDateOfDelivery.ToString());
            // This caption is a fixed string and is not looked up through Localized.
            AddDetailsRow(builder, 14, "BBE:", Supplydata.dExpirationDate);

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders a two-cell row with a bold caption and its value, both styled trtd_style. The
        /// region lets each call reuse the inner sequence numbers 0 to 7, while the caller's
        /// sequence tells the rows apart.
        /// </summary>
        private void AddDetailsRow(RenderTreeBuilder builder, int sequence, string caption, object value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "tr");
            builder.OpenElement(1, "td");
            builder.AddAttribute(2, "class", "trtd_style");
            builder.OpenElement(3, "b");
            builder.AddContent(4, caption);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(5, "td");
            builder.AddAttribute(6, "class", "trtd_style");
            builder.AddContent(7, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps one field fragment in a form-row div and a half-width form-group column; the
        /// region keeps the field's own sequence numbers apart from the caller's.
        /// </summary>
        private void AddFormRow(RenderTreeBuilder builder, int sequence, RenderFragment field)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "form-group col-md-6");
            builder.AddContent(4, field);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds a bound SfTextBox. Enabled is emitted only when false, so an enabled box keeps
        /// the component's default. Value, ValueChanged and ValueExpression form a two-way binding:
        /// typing calls setValue, and the expression names the bound member for form validation.
        /// </summary>
        private RenderFragment TextField(string id, string placeholder, bool enabled, string value, Action<string> setValue, Expression<Func<string>> valueExpression) => builder =>
        {
            builder.OpenComponent<SfTextBox>(0);
            builder.AddComponentParameter(1, "ID", id);
            builder.AddComponentParameter(2, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
            if (!enabled)
            {
                builder.AddComponentParameter(3, "Enabled", false);
            }
            builder.AddComponentParameter(4, "Placeholder", placeholder);
            builder.AddComponentParameter(5, "Value", value);
            builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create(this, setValue));
            builder.AddComponentParameter(7, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// The same binding pattern applied to a nullable int numeric box, so the bound member can
        /// hold null.
        /// </summary>
        private RenderFragment UnitsField(string placeholder, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression) => builder =>
        {
            builder.OpenComponent<SfNumericTextBox<int?>>(0);
            builder.AddComponentParameter(1, "Placeholder", placeholder);
            builder.AddComponentParameter(2, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
            builder.AddComponentParameter(3, "Value", value);
            builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create(this, setValue));
            builder.AddComponentParameter(5, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// Puts a label whose for attribute is labelFor in front of a nullable DateOnly picker. The
        /// label text comes from label, the picker hint from placeholder and the display format
        /// from FormatString, and ValidateOnInput makes the picker check text as it is typed.
        /// </summary>
        private RenderFragment DateField(string labelFor, string label, string placeholder, DateOnly? value, Action<DateOnly?> setValue, Expression<Func<DateOnly?>> valueExpression) => builder =>
        {
            builder.OpenElement(0, "label");
            builder.AddAttribute(1, "for", labelFor);
            builder.AddAttribute(2, "class", "example-label");
            builder.AddContent(3, label);
            builder.CloseElement();
            builder.OpenComponent<Syncfusion.Blazor.Calendars.SfDatePicker<DateOnly?>>(4);
            builder.AddComponentParameter(5, "Placeholder", placeholder);
            builder.AddComponentParameter(6, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
            builder.AddComponentParameter(7, "ValidateOnInput", true);
            builder.AddComponentParameter(8, "Format", FormatString);
            builder.AddComponentParameter(9, "Value", value);
            builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create(this, setValue));
            builder.AddComponentParameter(11, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// Company drop-down over suppliesCompanies, showing SuppliesCompanyName and keyed by
        /// SuppliesCompanyId. The events component is added only when withEvents is true, and
        /// ValueChange only when valueChange is not null, so withEvents with a null handler still
        /// renders an empty events component. setReference receives the rendered instance, so the
        /// caller chooses which base field holds it.
        /// </summary>
        private RenderFragment CompanyDropDown(string id, string placeholder, bool enabled, int value, Action<int> setValue, Expression<Func<int>> valueExpression,
            bool withEvents, Action<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, SuppliesCompany>> valueChange, Action<SfDropDownList<int, SuppliesCompany>> setReference) => builder =>
        {
            builder.OpenComponent<SfDropDownList<int, SuppliesCompany>>(0);
            builder.AddComponentParameter(1, "ID", id);
            builder.AddComponentParameter(2, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
            if (!enabled)
            {
                builder.AddComponentParameter(3, "Enabled", false);
            }
            builder.AddComponentParameter(4, "Placeholder", placeholder);
            builder.AddComponentParameter(5, "DataSource", Supplydata.suppliesCompanies);
            builder.AddComponentParameter(6, "Width", "220px");
            builder.AddComponentParameter(7, "Value", value);
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create(this, setValue));
            builder.AddComponentParameter(9, "ValueExpression", valueExpression);
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(0);
                content.AddComponentParameter(1, "Text", "SuppliesCompanyName");
                content.AddComponentParameter(2, "Value", "SuppliesCompanyId");
                content.CloseComponent();
                if (withEvents)
                {
                    content.OpenComponent<DropDownListEvents<int, SuppliesCompany>>(3);
                    if (valueChange != null)
                    {
                        content.AddComponentParameter(4, "ValueChange", EventCallback.Factory.Create(this, valueChange));
                    }
                    content.CloseComponent();
                }
            }));
            builder.AddComponentReferenceCapture(11, reference => setReference((SfDropDownList<int, SuppliesCompany>)reference));
            builder.CloseComponent();
        };

        /// <summary>
        /// Source-type drop-down for the edit forms. It is always disabled and bound to
        /// Supplydata.iCompanyType over CompanyTypeItemsForAddEdit, a different list from the
        /// filter's CompanyTypeItems. The events component is added only when valueChange is given,
        /// so the inventory form, which passes null, gets none.
        /// </summary>
        private RenderFragment CompanyTypeDropDown(string placeholder, Action<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, SuppliesCompany>> valueChange) => builder =>
        {
            builder.OpenComponent<SfDropDownList<int, DDLCompanyTypeItem>>(0);
            builder.AddComponentParameter(1, "style", "width:95% !important;");
            builder.AddComponentParameter(2, "ID", "CompanyTypeList");
            builder.AddComponentParameter(3, "Enabled", false);
            builder.AddComponentParameter(4, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
            builder.AddComponentParameter(5, "Placeholder", placeholder);
            builder.AddComponentParameter(6, "DataSource", Supplydata.CompanyTypeItemsForAddEdit);
            builder.AddComponentParameter(7, "Width", "220px");
            builder.AddComponentParameter(8, "Value", Supplydata.iCompanyType);
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { Supplydata.iCompanyType = value; }));
            builder.AddComponentParameter(10, "ValueExpression", (Expression<Func<int>>)(() => Supplydata.iCompanyType));
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(0);
                content.AddComponentParameter(1, "Text", "displayText");
                content.AddComponentParameter(2, "Value", "type");
                content.CloseComponent();
                if (valueChange != null)
                {
                    content.OpenComponent<DropDownListEvents<int, SuppliesCompany>>(3);
                    content.AddComponentParameter(4, "ValueChange", EventCallback.Factory.Create(this, valueChange));
                    content.CloseComponent();
                }
            }));
            builder.AddComponentReferenceCapture(12, reference => DDLCompanyTypes = (SfDropDownList<int, DDLCompanyTypeItem>)reference);
            builder.CloseComponent();
        };

        /// <summary>
        /// Product-type drop-down bound to Supplydata.iProductType over suppliesTypesDDL, showing
        /// SuppliesTypeDisplayName and keyed by SuppliesTypeId, and disabled when enabled is false.
        /// Its events component carries no handlers, and the instance is stored in DDLTypes.
        /// </summary>
        private RenderFragment ProductTypeDropDown(bool enabled) => builder =>
        {
            builder.OpenComponent<SfDropDownList<int, SuppliesType>>(0);
            if (!enabled)
            {
                builder.AddComponentParameter(1, "Enabled", false);
            }
            builder.AddComponentParameter(2, "ID", "TypeList");
            builder.AddComponentParameter(3, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
            builder.AddComponentParameter(4, "Placeholder", Localized("SuppliesPageProductType"));
            builder.AddComponentParameter(5, "DataSource", Supplydata.suppliesTypesDDL);
            builder.AddComponentParameter(6, "Width", "220px");
            builder.AddComponentParameter(7, "Value", Supplydata.iProductType);
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { Supplydata.iProductType = value; }));
            builder.AddComponentParameter(9, "ValueExpression", (Expression<Func<int>>)(() => Supplydata.iProductType));
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(0);
                content.AddComponentParameter(1, "Text", "SuppliesTypeDisplayName");
                content.AddComponentParameter(2, "Value", "SuppliesTypeId");
                content.CloseComponent();
                content.OpenComponent<DropDownListEvents<int, SuppliesType>>(3);
                content.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(11, reference => DDLTypes = (SfDropDownList<int, SuppliesType>)reference);
            builder.CloseComponent();
        };
    }
}
#pragma warning restore 1591
