/*
 * Drives the inventory grid and its add/edit dialog through the shared supplydata object.
 * OnInitialized loads every lot. In the dialog, selectCompany narrows the product dropdown to that
 * company's products, and selectProduct copies the chosen product and its type into supplydata,
 * which also sets isReusable. The grid's begin handler prepares supplydata on Add or BeginEdit,
 * then on Save checks it and copies it onto the row; the complete handler reloads the lots after
 * Save or Delete. The toolbar and search handlers clear the grid's filters or search it and write
 * audit entries.
 */
using Microsoft.AspNetCore.Components.Web;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using GridAction = Syncfusion.Blazor.Grids.Action;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.SupplyManagement
{
    /// <summary>
    /// The inventory list ("Inventarliste"): lots grouped by product type. A new lot is entered by
    /// picking the company, then one of its products; units, serial, lot and dates are typed, the
    /// expiry date only for products whose type is not reusable.
    /// </summary>
    public class SupplyInventoryMenuComponentBase : SuppliesComponentBase
    {
        protected List<string> ToolbarItems { get; set; } = new() { "Add", "Edit", "Delete" };
        protected bool isAddMode { get; set; }
        /// <summary>
        /// Null when no product is chosen or its type is unknown. Only true clears the expiry date
        /// on Save.
        /// </summary>
        protected bool? isReusable { get; set; }
        protected string Wiederverwendbar { get; set; }
        /// <summary>
        /// Stays off until a known company is picked; the product dropdown then offers
        /// ddlEditProductsList.
        /// </summary>
        protected bool ProductDDLEnabled { get; set; }
        protected IEnumerable<SuppliesCatalog> ddlEditProductsList { get; set; } = new List<SuppliesCatalog>();
        /// <summary>
        /// The grid starts grouped by the product type's display text.
        /// </summary>
        protected string[] InitialGroup { get; set; } = { "FilterCatalogToProductTypeReferenceDisplayText" };
        protected string[] searchableFileds { get; set; } = { "ProductNameDisplayText", "FilterCatalogToProductTypeReferenceDisplayText", "SerialNumber", "LotNumber" };
        protected SfDropDownList<int, SuppliesCompany> DDLCompanies { get; set; }
        protected SfDropDownList<int, SuppliesCompany> DDLSuppliers { get; set; }
        protected SfDropDownList<int, SuppliesCompany> DDLEditCompanies { get; set; }
        protected SfDropDownList<int, DDLCompanyTypeItem> DDLCompanyTypes { get; set; }
        protected SfDropDownList<int, SuppliesType> DDLTypes { get; set; }
        protected SfDropDownList<int, SuppliesCatalog> DDLEditProducts { get; set; }
        protected SfTextBox SearchBox { get; set; }
        protected SfButton Search { get; set; }
        protected SfGrid<SuppliesInventory> InvonteryGrid { get; set; }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            // The localized label is read once, when the component starts.
            Wiederverwendbar = StrRec["SuppliesTypeReusable"];
            supplydata.suppliesInventoriesgrid = Management.RetrieveInventories();
        }

        protected void selectCompany(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, SuppliesCompany> args)
        {
            var company = supplydata.suppliesCompanies.FirstOrDefault(c => c.SuppliesCompanyId == args.Value);
            supplydata.sCompanyTypeDisplayName = company == null ? "" : GetTypeDisplayText(company.SuppliesCompanyType, false);
            // Supplier is an int?, so a product without a supplier can match only through its
            // manufacturer.
            ddlEditProductsList = supplydata.suppliesCatalogs.Where(c => c.Manufacturer == args.Value || c.Supplier == args.Value).ToList();
            // company is null when the value is not among the loaded companies, for example after
            // the selection is cleared; the product dropdown is then disabled.
            ProductDDLEnabled = company != null;
            // Clears the product, so no product of the company picked before stays in the dialog.
            FillProduct(null);
        }

        /// <summary>
        /// Find returns null for an unknown id, which FillProduct treats as no product.
        /// </summary>
        protected void selectProduct(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, SuppliesCatalog> args) =>
            FillProduct(supplydata.suppliesCatalogs.Find(c => c.CatalogId == args.Value));

        private void FillProduct(SuppliesCatalog catalog)
        {
            // With catalog null, no type id equals null, so type is null and every product field
            // below resets to 0 or null.
            var type = supplydata.suppliesTypes.Find(t => t.SuppliesTypeId == catalog?.ProductType);
            supplydata.iCatalogId = catalog?.CatalogId ?? 0;
            supplydata.sProductName = catalog?.ProductName;
            supplydata.iProductType = catalog?.ProductType ?? 0;
            supplydata.sSupplyTypeDisplayName = type?.SuppliesTypeDisplayName;
            supplydata.sSupplierSKU = catalog?.SupplierSku;
            supplydata.sManufacturerSKU = catalog?.ManufacturerSku;
            supplydata.iSupplier = catalog?.Supplier ?? 0;
            isReusable = type?.Reusable;
        }

        protected void DataGrouped(GroupedEventArgs args) { }

        protected void OnFilterApplied(FilteredEventArgs args) => Audit("VMInventarFilter");

        protected Task InventoryActionBeginHandlerAsync(ActionEventArgs<SuppliesInventory> args)
        {
            switch (args.RequestType)
            {
                case GridAction.Add:
                    // Add resets the company and the product and empties the product list. The lot
                    // fields are reset too, with the delivery date set to today.
                    isAddMode = true;
                    err_label = "";
                    supplydata.iCompanyId = 0;
                    supplydata.sCompanyTypeDisplayName = "";
                    ddlEditProductsList = new List<SuppliesCatalog>();
                    ProductDDLEnabled = false;
                    FillProduct(null);
                    Fill(new SuppliesInventory { DateOfDelivery = DateOnly.FromDateTime(DateTime.Today) });
                    Audit("VMInventarAddProductStart");
                    break;
                case GridAction.BeginEdit:
                    isAddMode = false;
                    err_label = "";
                    // Edit looks up the lot's product and shows its manufacturer as the company,
                    // even when the lot was entered through the product's supplier.
                    var catalog = supplydata.suppliesCatalogs.Find(c => c.CatalogId == args.Data.CatalogId);
                    FillProduct(catalog);
                    supplydata.iCompanyId = catalog?.Manufacturer ?? 0;
                    supplydata.iCompanyType = supplydata.suppliesCompanies.FirstOrDefault(c => c.SuppliesCompanyId == supplydata.iCompanyId)?.SuppliesCompanyType ?? 0;
                    Fill(args.Data);
                    Audit("VMInventarEditProductStart", supplydata.sProductName);
                    break;
                case GridAction.Save:
                    // The checks run in order and only the first failure is reported; either a
                    // serial number or a lot number is enough. With the units filled but neither
                    // number given, the serial/lot message shows.
                    string missing = supplydata.iCatalogId == 0 ? "SuppliesPageCatalogIdMissing"
                        : supplydata.iNumberOfUnits == null ? "SuppliesdeliveredUnitsmissingErrorMessage"
                        : supplydata.iAvailableUnits == null ? "SuppliesAvailableUnitsmissingErrorMessage"
                        : string.IsNullOrWhiteSpace(supplydata.sSerialNumber) && string.IsNullOrWhiteSpace(supplydata.sLotNumber) ? "SuppliesEitherLotNumberOrSerialErrorMessage"
                        : supplydata.dDateOfDelivery == null ? "SuppliesdeliverydateErrorMessage"
                        : null;
                    if (missing != null)
                    {
                        err_label = StrRec[missing];
                        args.Cancel = true;
                        break;
                    }
                    var lot = args.Data;
                    lot.CatalogId = supplydata.iCatalogId;
                    // The .Value reads are safe here, because the checks above have refused nulls.
                    lot.NumberOfUnits = supplydata.iNumberOfUnits.Value;
                    lot.QuantityAvailable = supplydata.iAvailableUnits.Value;
                    lot.SerialNumber = supplydata.sSerialNumber;
                    lot.LotNumber = supplydata.sLotNumber;
                    lot.DateOfDelivery = supplydata.dDateOfDelivery.Value;
                    // A reusable type stores no expiry date, whatever was entered. An unknown type
                    // (isReusable null) keeps the entered date.
                    lot.ExpirationDate = isReusable == true ? null : supplydata.dExpirationDate;
                    // When Write returns false, the save is cancelled and neither the success
                    // message nor the audit entry follows.
                    args.Cancel = !Write(() => { if (isAddMode) Management.Add(lot); else Management.Update(lot); });
                    if (args.Cancel) break;
                    UI_Response = StrRec[isAddMode ? "SuppliesPageProductInventoryAddSuccess" : "SuppliesPageProductInventoryEditSuccess"];
                    Audit(isAddMode ? "VMInventarAddProduct" : "VMInventarEditProduct", supplydata.sProductName);
                    break;
                case GridAction.Delete:
                    args.Cancel = !Write(() => Management.Delete(args.Data));
                    break;
                case GridAction.Cancel:
                    Audit(isAddMode ? "VMInventarAddProductAbbruch" : "VMInventarEditProductAbbruch");
                    break;
            }
            return Task.CompletedTask;
        }

        private void Fill(SuppliesInventory lot)
        {
            // Id 0 marks a new lot. The unit boxes then stay null instead of showing 0, so Save
            // requires them to be typed.
            supplydata.iNumberOfUnits = lot.Id == 0 ? null : lot.NumberOfUnits;
            supplydata.iAvailableUnits = lot.Id == 0 ? null : lot.QuantityAvailable;
            supplydata.sSerialNumber = lot.SerialNumber;
            supplydata.sLotNumber = lot.LotNumber;
            supplydata.dDateOfDelivery = lot.DateOfDelivery;
            supplydata.dExpirationDate = lot.ExpirationDate;
        }

        protected Task InventoryActionCompleteHandlerAsync(ActionEventArgs<SuppliesInventory> args)
        {
            // Reloads every lot after Save or Delete so the grid shows stored values.
            if (args.RequestType is GridAction.Save or GridAction.Delete)
                supplydata.suppliesInventoriesgrid = Management.RetrieveInventories();
            return Task.CompletedTask;
        }

        protected void InventoryActionFailureHandler(FailureEventArgs args) { }

        /// <summary>
        /// A null row gives a null text in the audit entry.
        /// </summary>
        protected void OnInventorySelectionChanged(RecordClickEventArgs<SuppliesInventory> args) => Audit("VMInventarSelected", args.RowData?.ProductNameDisplayText);

        protected void BindGrid(BeforeDataBoundArgs<SuppliesInventory> args) { }

        protected async Task ToolbarClickHandler(ClickEventArgs args)
        {
            // Only the clear-all-filters item is handled here; any other toolbar item returns
            // without effect.
            if (args.Item?.Id != "RemoveAllExcelStyleFilters") return;
            await InvonteryGrid.ClearFilteringAsync();
            Audit("VMInventarAlleFilterLoeschen");
        }

        /// <summary>
        /// Searches as the box value changes, without an audit entry; the search button below also
        /// audits.
        /// </summary>
        protected Task OnValueChanged(ChangedEventArgs args) => InvonteryGrid.SearchAsync(args.Value);

        protected async Task onSearchClick(MouseEventArgs args)
        {
            await InvonteryGrid.SearchAsync(RecordSearchTerm);
            Audit("VMInventarSuche", RecordSearchTerm);
        }

        /// <summary>
        /// Dispose does nothing.
        /// </summary>
        public void Dispose() { }
    }
}
