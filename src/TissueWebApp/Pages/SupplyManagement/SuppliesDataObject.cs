using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.SupplyManagement
{
    /// <summary>
    /// What the supply components show and edit: the lists of the five supply tables and the
    /// fields of the one company, product or lot being added or edited in a dialog.
    /// </summary>
    public class SuppliesDataObject
    {
        public IEnumerable<DDLCompanyTypeItem> CompanyTypeItems { get; set; }
        public IEnumerable<DDLCompanyTypeItem> CompanyTypeItemsForAddEdit { get; set; }
        public List<SuppliesCompany> suppliesCompaniesgrid { get; set; }
        public List<SuppliesCompany> suppliesCompanies { get; set; }
        public List<SuppliesCatalog> suppliesCatalogsgrid { get; set; }
        public List<SuppliesCatalog> suppliesCatalogs { get; set; }
        public List<SuppliesType> suppliesTypes { get; set; }
        public List<SuppliesType> suppliesTypesDDL { get; set; }
        public List<SuppliesInventory> suppliesInventoriesgrid { get; set; }
        public List<SuppliesTransaction> suppliesTransactionsgrid { get; set; }
        public bool showCatalogViewport { get; set; } = true;

        public int iCompanyId { get; set; }
        public int iCompanyType { get; set; }
        public int iProductType { get; set; }
        public int iSupplier { get; set; }
        public int iCatalogId { get; set; }
        public string sCompanyName { get; set; }
        public string sSupplyTypeDisplayName { get; set; }
        public string sCompanyTypeDisplayName { get; set; }
        public string sProductName { get; set; }
        public string sSupplierSKU { get; set; }
        public string sManufacturerSKU { get; set; }
        public string sSerialNumber { get; set; }
        public string sLotNumber { get; set; }
        public int? iNumberOfUnits { get; set; }
        public int? iAvailableUnits { get; set; }
        public DateOnly? dDateOfDelivery { get; set; }
        public DateOnly? dExpirationDate { get; set; }
    }

    /// <summary>A company type ("Bezugsquelle": manufacturer, supplier or both) in a drop-down list.</summary>
    public class DDLCompanyTypeItem
    {
        public int type { get; set; }
        public string displayText { get; set; }
    }
}

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Service
{
    /// <summary>Named by a using static of the catalogue menu, which takes nothing from it.</summary>
    public static class States
    {
    }
}
