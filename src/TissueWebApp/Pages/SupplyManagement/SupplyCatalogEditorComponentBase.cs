/*
 * Keeps the product grid, its add/edit dialog and the details pane in step, moving every value
 * through the shared Supplydata object. Choosing a source type stores its id and rebuilds
 * Supplydata.suppliesCatalogs through LoadCatalogs. The grid's begin handler copies a product into
 * Supplydata on Add or BeginEdit, then on Save checks those values and copies them back onto the
 * row. The complete handler reloads the list after Save or Delete. Clicking a product puts its
 * lots into Supplydata.suppliesInventoriesgrid, and clicking a lot fills the detail fields from
 * that lot.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using GridAction = Syncfusion.Blazor.Grids.Action;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.SupplyManagement
{
    /// <summary>
    /// The product catalogue: products with manufacturer, type and supplier by name, narrowed by
    /// the source type; the grid's dialog adds and edits a product through Supplydata. A click on a
    /// product lists its inventory lots, a click on a lot shows its details.
    /// </summary>
    public class SupplyCatalogEditorComponentBase : SuppliesComponentBase
    {
        /// <summary>
        /// Gives the inherited supplydata a property name, so the markup and every handler here
        /// read and write the same dialog and detail values.
        /// </summary>
        protected SuppliesDataObject Supplydata => supplydata;
        /// <summary>
        /// 0 means no source type is chosen; LoadCatalogs then keeps every product.
        /// </summary>
        protected int selectedCompanyTypeId { get; set; }
        protected SfDropDownList<int, DDLCompanyTypeItem> DDLCompanyTypes { get; set; }
        protected SfDropDownList<int, SuppliesCompany> DDLCompanies { get; set; }
        protected SfDropDownList<int, SuppliesCompany> DDLSuppliers { get; set; }
        protected SfDropDownList<int, SuppliesType> DDLTypes { get; set; }
        protected SfGrid<SuppliesCatalog> CatalogGrid { get; set; }
        protected SfGrid<SuppliesInventory> InventoryGrid { get; set; }
        protected object ToolbarItems { get; set; } = new List<string> { "Add", "Edit", "Delete", "Search" };
        protected object ToolbarItemsDetailsPane { get; set; } = new List<string>();
        protected bool isAdd { get; set; }
        protected bool isInventoryAdd { get; set; }
        protected bool detailsPaneVisible { get; set; }
        protected string[] searchableFileds { get; set; } = { "ProductName", "FilterCatalogManufacturerDisplayText", "FilterCatalogSupplierDisplayText", "ManufacturerSku", "SupplierSku" };

        protected void opencomptype(BeforeOpenEventArgs args) { }

        /// <summary>Shows the products whose manufacturer or supplier is of the chosen source type.</summary>
        protected void OnCompanyTypeValueChangeSource(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, DDLCompanyTypeItem> args)
        {
            // Stored before LoadCatalogs runs, because the filter reads selectedCompanyTypeId and
            // not the event argument.
            selectedCompanyTypeId = args.Value;
            LoadCatalogs();
            Audit("VMCatalogFilter", GetTypeDisplayText(args.Value, true));
        }

        /// <summary>
        /// Maps each company id to its company type, then keeps a product when no type is chosen or
        /// when its manufacturer's or its supplier's type matches. For example, with type 2
        /// selected, a product made by a type-1 company but supplied by a type-2 company is kept.
        /// GetValueOrDefault gives 0 for a company id that is not in the map, so that company never
        /// matches a chosen type.
        /// </summary>
        private void LoadCatalogs()
        {
            var types = Management.RetrieveCompanies().ToDictionary(c => c.SuppliesCompanyId, c => c.SuppliesCompanyType);
            // Supplier is nullable, so a product without a supplier is judged by its manufacturer
            // alone.
            Supplydata.suppliesCatalogs = Management.RetrieveCatalogs().Where(c => selectedCompanyTypeId == 0
                || types.GetValueOrDefault(c.Manufacturer) == selectedCompanyTypeId
                || (c.Supplier != null && types.GetValueOrDefault(c.Supplier.Value) == selectedCompanyTypeId)).ToList();
        }

        protected void Grid_DataBound(BeforeDataBoundArgs<SuppliesCatalog> args) { }

        protected void OnFilterApplied(FilteredEventArgs args) => Audit("VMCatalogFilter");

        /// <summary>
        /// Add and BeginEdit load the dialog values into Supplydata. Save validates them and writes
        /// the row. Setting args.Cancel stops the grid from completing the action.
        /// </summary>
        protected Task CatalogActionBeginHandlerAsync(ActionEventArgs<SuppliesCatalog> args)
        {
            switch (args.RequestType)
            {
                case GridAction.Add:
                    // isAdd is read again at Save and Cancel to pick Add or Update and the audit
                    // keys, so it must be set when the dialog opens.
                    isAdd = true;
                    err_label = "";
                    // A new SuppliesCatalog has zero ids and null texts, so the dialog opens empty
                    // with no company type.
                    Fill(new SuppliesCatalog());
                    Audit("VMCatalogAddProductStart");
                    break;
                case GridAction.BeginEdit:
                    isAdd = false;
                    err_label = "";
                    Fill(args.Data);
                    Audit("VMCatalogEditProductStart", args.Data.ProductName);
                    break;
                case GridAction.Save:
                    // The checks run in order and only the first failure is reported. With neither
                    // a manufacturer nor a name, only the manufacturer message shows. The last
                    // check passes when at least one of the two SKUs is filled.
                    string missing = Supplydata.iCompanyId == 0 ? "SuppliesNoManufacturerErrorMessage"
                        : string.IsNullOrWhiteSpace(Supplydata.sProductName) ? "SuppliesPageCatalogProductNameMissing"
                        : Supplydata.iProductType == 0 ? "SuppliesPageCatalogProductTypeMissing"
                        : string.IsNullOrWhiteSpace(Supplydata.sSupplierSKU) && string.IsNullOrWhiteSpace(Supplydata.sManufacturerSKU) ? "SuppliesPageCatalogAnbieterSKUorHerstellerSKUMissing"
                        : null;
                    if (missing != null)
                    {
                        err_label = StrRec[missing];
                        // Cancels the save, so nothing is written; err_label carries the localized
                        // reason.
                        args.Cancel = true;
                        break;
                    }
                    // The values go onto the grid's own row object, which is the object handed to
                    // Management.Add or Management.Update.
                    var c = args.Data;
                    c.Manufacturer = Supplydata.iCompanyId;
                    c.ProductName = Supplydata.sProductName;
                    c.ProductType = Supplydata.iProductType;
                    c.SupplierSku = Supplydata.sSupplierSKU;
                    c.ManufacturerSku = Supplydata.sManufacturerSKU;
                    // 0 in the supplier dropdown means no supplier and is stored as null; Fill
                    // turns null back into 0.
                    c.Supplier = Supplydata.iSupplier == 0 ? null : Supplydata.iSupplier;
                    // When Write returns false, the save is cancelled and neither the success
                    // message nor the audit entry follows.
                    args.Cancel = !Write(() => { if (isAdd) Management.Add(c); else Management.Update(c); });
                    if (args.Cancel) break;
                    UI_Response = StrRec[isAdd ? "SuppliesPageProductCatalogAddSuccess" : "SuppliesPageProductCatalogEditSuccess"];
                    Audit(isAdd ? "VMCatalogAddProduct" : "VMCatalogEditProduct", c.ProductName);
                    break;
                case GridAction.Delete:
                    args.Cancel = !Write(() => Management.Delete(args.Data));
                    break;
                case GridAction.Cancel:
                    // isAdd still holds the mode of the dialog being closed, so the audit key
                    // names the right dialog.
                    Audit(isAdd ? "VMCatalogAddProductAbbruch" : "VMCatalogEditProductAbbruch");
                    break;
                case GridAction.Searching:
                    Audit("VMCatalogSuche");
                    break;
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Copies a product into Supplydata. The company type is taken from the manufacturer's
        /// entry in suppliesCompanies, or is 0 when none matches, as for a new product whose
        /// Manufacturer is 0.
        /// </summary>
        private void Fill(SuppliesCatalog c)
        {
            Supplydata.iCompanyId = c.Manufacturer;
            Supplydata.iCompanyType = Supplydata.suppliesCompanies.FirstOrDefault(s => s.SuppliesCompanyId == c.Manufacturer)?.SuppliesCompanyType ?? 0;
            Supplydata.sProductName = c.ProductName;
            Supplydata.iProductType = c.ProductType;
            Supplydata.sSupplierSKU = c.SupplierSku;
            Supplydata.sManufacturerSKU = c.ManufacturerSku;
            Supplydata.iSupplier = c.Supplier ?? 0;
        }

        protected Task CatalogActionCompleteHandlerAsync(ActionEventArgs<SuppliesCatalog> args)
        {
            // Rebuilds the list from storage after Save or Delete so the grid shows stored rows
            // under the current source-type filter; other actions leave the list unchanged.
            if (args.RequestType is GridAction.Save or GridAction.Delete) LoadCatalogs();
            return Task.CompletedTask;
        }

        protected void OnCatalogSelectionChanged2(RecordDoubleClickEventArgs<SuppliesCatalog> args) { }

        protected void OnCatalogSelectionChanged(RecordClickEventArgs<SuppliesCatalog> args)
        {
            // Fetches all inventory rows and keeps only the lots of the clicked product.
            Supplydata.suppliesInventoriesgrid = Management.RetrieveInventories().Where(i => i.CatalogId == args.RowData.CatalogId).ToList();
            // the details show the chosen product until one of its lots is clicked
            Supplydata.sProductName = args.RowData.ProductName;
            // Nulled so that no figures from a lot clicked earlier stay in the details.
            Supplydata.iNumberOfUnits = Supplydata.iAvailableUnits = null;
            Supplydata.dDateOfDelivery = Supplydata.dExpirationDate = null;
            detailsPaneVisible = true;
            Audit("VMCatalogSelected", args.RowData.ProductName);
        }

        protected void ToolbarClickHandler(ClickEventArgs args) { }

        protected void ToolbarClickHandlerDetails(ClickEventArgs args) { }

        /// <summary>
        /// Resolves the manufacturer id through the base class's CompanyName.
        /// </summary>
        protected string _GetManufacturerDisplayText(int? companyId) => CompanyName(companyId);

        /// <summary>The filter value of a display-text column is already the text.</summary>
        protected string GetManufacturerDisplayText(string value) => value;

        /// <summary>
        /// Gives an empty text for a type id that is not in suppliesTypes.
        /// </summary>
        protected string _GetProductTypeDisplayText(int typeId) =>
            Supplydata.suppliesTypes.FirstOrDefault(t => t.SuppliesTypeId == typeId)?.SuppliesTypeDisplayName ?? "";

        protected string GetProductTypeDisplayText(string value) => value;

        /// <summary>
        /// Keeps iCompanyType matching the newly picked manufacturer; 0 when the id is not among
        /// the loaded companies.
        /// </summary>
        protected void SetSourceTypeAfterSourceValueChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, SuppliesCompany> args) =>
            Supplydata.iCompanyType = Supplydata.suppliesCompanies.FirstOrDefault(c => c.SuppliesCompanyId == args.Value)?.SuppliesCompanyType ?? 0;

        protected void OnAddEditCompanyTypeValueChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, SuppliesCompany> args) { }

        protected void OnAddEditSupplierValueChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, SuppliesCompany> args) { }

        protected Task InventoryActionBeginHandlerAsync(ActionEventArgs<SuppliesInventory> args) => Task.CompletedTask;

        protected Task InventoryActionCompleteHandlerAsync(ActionEventArgs<SuppliesInventory> args) => Task.CompletedTask;

        protected void OnInventorySelectionChanged(RecordClickEventArgs<SuppliesInventory> args)
        {
            var lot = args.RowData;
            // The name comes from the loaded, filtered catalogue list; it is null if the lot's
            // product is not in that list.
            Supplydata.sProductName = Supplydata.suppliesCatalogs.FirstOrDefault(c => c.CatalogId == lot.CatalogId)?.ProductName;
            Supplydata.iNumberOfUnits = lot.NumberOfUnits;
            Supplydata.iAvailableUnits = lot.QuantityAvailable;
            Supplydata.dDateOfDelivery = lot.DateOfDelivery;
            Supplydata.dExpirationDate = lot.ExpirationDate;
        }

        /// <summary>
        /// Returns "Ja" only when the type exists and its Reusable is true; an unknown type id
        /// gives "Nein".
        /// </summary>
        protected string getReusability(int typeId) =>
            Supplydata.suppliesTypes.FirstOrDefault(t => t.SuppliesTypeId == typeId)?.Reusable == true ? "Ja" : "Nein";
    }
}
