/*
 * Manages companies in a grid whose edit dialog is bound to supplydata rather than to the row. Add
 * and BeginEdit fill sCompanyName and iCompanyType; Save validates them, copies them into the row
 * and writes through Management; ActionComplete reloads the company lists after a save or delete.
 * isAddMode, set at Add or BeginEdit, chooses between Add and Update on Save and picks the audit
 * key on Save and Cancel. A click or double-click on a company fills the details grid with the
 * catalogue entries that name it.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using GridAction = Syncfusion.Blazor.Grids.Action;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.SupplyManagement
{
    /// <summary>
    /// Companies ("Hersteller/Lieferanten"): the grid adds, edits and deletes them in its dialog,
    /// whose fields edit supplydata; a click on a company lists its products beside it.
    /// </summary>
    public class SupplyBasedataComponentBase : SuppliesComponentBase
    {
        protected object ToolbarItems { get; set; } = new List<string> { "Add", "Edit", "Delete", "Search" };
        protected object ToolbarItemsDetailsPane { get; set; } = new List<string> { "Search" };
        protected SfGrid<SuppliesCompany> CompanyGrid { get; set; }
        protected SfGrid<SuppliesCatalog> CompanyDetailsGrid { get; set; }
        protected SfDropDownList<int, DDLCompanyTypeItem> DDLCompanyTypesForDialog { get; set; }
        protected bool isAddMode { get; set; }
        /// <summary>
        /// Grid search looks only at the company name.
        /// </summary>
        protected string[] searchableFileds { get; set; } = { "SuppliesCompanyName" };
        protected IEnumerable<DDLCompanyTypeItem> lCompanyTypeItems { get; set; }
        protected bool showCompanyCatalogs { get; set; }
        protected bool detailsPaneVisible { get; set; }

        protected override void OnInitialized()
        {
            // The base runs first because it creates supplydata, which is read in the next line.
            base.OnInitialized();
            lCompanyTypeItems = supplydata.CompanyTypeItemsForAddEdit;
        }

        protected void ToolbarClickHandler(ClickEventArgs args) { }

        protected void Grid_DataBound(object args) { }

        /// <summary>
        /// Every applied filter is logged, without details.
        /// </summary>
        protected void OnFilterApplied(FilteredEventArgs args) => Audit("VMHerstellerFilter");

        protected Task CompanyActionBeginHandlerAsync(ActionEventArgs<SuppliesCompany> args)
        {
            switch (args.RequestType)
            {
                case GridAction.Add:
                    isAddMode = true;
                    err_label = "";
                    // A new company starts with an empty name and type 1, the manufacturer.
                    supplydata.sCompanyName = "";
                    supplydata.iCompanyType = 1;
                    Audit("VMHerstellerAddStart");
                    break;
                case GridAction.BeginEdit:
                    isAddMode = false;
                    err_label = "";
                    // The dialog fields are copied from the row; the row itself changes only on
                    // Save.
                    supplydata.sCompanyName = args.Data.SuppliesCompanyName;
                    supplydata.iCompanyType = args.Data.SuppliesCompanyType;
                    Audit("VMHerstellerEditStart", args.Data.SuppliesCompanyName);
                    break;
                case GridAction.Save:
                    // Type 0 means no type was chosen. When both are missing, the name message
                    // wins because the name is checked first.
                    if (string.IsNullOrWhiteSpace(supplydata.sCompanyName) || supplydata.iCompanyType == 0)
                    {
                        err_label = StrRec[string.IsNullOrWhiteSpace(supplydata.sCompanyName) ? "SuppliesPageCompanyNameMissing" : "SuppliesPageCompanyTypeNameMissing"];
                        // Cancelling stops the grid's save, so nothing is written.
                        args.Cancel = true;
                        break;
                    }
                    // The dialog values are copied into the row before the write, so Add or Update
                    // stores what the dialog shows.
                    args.Data.SuppliesCompanyName = supplydata.sCompanyName;
                    args.Data.SuppliesCompanyType = supplydata.iCompanyType;
                    // A failed write cancels the grid action and leaves its message in
                    // UI_ErrorResponse.
                    args.Cancel = !Write(() => { if (isAddMode) Management.Add(args.Data); else Management.Update(args.Data); });
                    Audit(isAddMode ? "VMHerstellerAdd" : "VMHerstellerEdit", supplydata.sCompanyName);
                    break;
                case GridAction.Delete:
                    // Delete uses the same rule: a failed write cancels the delete and the row
                    // stays.
                    args.Cancel = !Write(() => Management.Delete(args.Data));
                    break;
                case GridAction.Cancel:
                    Audit(isAddMode ? "VMHerstellerAddAbbruch" : "VMHerstellerEditAbbruch");
                    break;
                case GridAction.Searching:
                    Audit("VMHerstellerSuche");
                    break;
            }
            return Task.CompletedTask;
        }

        protected Task CompanyActionCompleteHandlerAsync(ActionEventArgs<SuppliesCompany> args)
        {
            if (args.RequestType is GridAction.Save or GridAction.Delete)
                supplydata.suppliesCompaniesgrid = supplydata.suppliesCompanies = Management.RetrieveCompanies();
            return Task.CompletedTask;
        }

        /// <summary>
        /// A double-click selects the company just as a single click does.
        /// </summary>
        protected void OnCompanySelectionChanged2(RecordDoubleClickEventArgs<SuppliesCompany> args) => ShowCatalogs(args.RowData);

        protected void OnCompanySelectionChanged(RecordClickEventArgs<SuppliesCompany> args) => ShowCatalogs(args.RowData);

        private void ShowCatalogs(SuppliesCompany company)
        {
            if (company == null) return;
            // Catalogues are read fresh and kept where the company is the manufacturer or the
            // supplier; an entry naming it in both roles still appears once.
            supplydata.suppliesCatalogsgrid = Management.RetrieveCatalogs()
                .Where(c => c.Manufacturer == company.SuppliesCompanyId || c.Supplier == company.SuppliesCompanyId).ToList();
            // Sets both flags, which open the details pane with the list.
            showCompanyCatalogs = detailsPaneVisible = true;
            Audit("VMHerstellerSelected", company.SuppliesCompanyName);
        }

        /// <summary>
        /// The chosen drop-down value goes into iCompanyType, which the next Save validates and
        /// copies into the row.
        /// </summary>
        protected void sourceSelcet(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, DDLCompanyTypeItem> args) => supplydata.iCompanyType = args.Value;

        protected void ToolbarClickHandlerDetails(ClickEventArgs args) { }

        protected void OnCatalogSelectionChanged(RecordClickEventArgs<SuppliesCatalog> args) { }

        protected void OnCatalogSelectionChanged2(RecordDoubleClickEventArgs<SuppliesCatalog> args) { }

        /// <summary>
        /// An unknown id shows an empty text, through CompanyName.
        /// </summary>
        protected string GetManufacturerDisplayText(int companyId) => CompanyName(companyId);
    }
}
