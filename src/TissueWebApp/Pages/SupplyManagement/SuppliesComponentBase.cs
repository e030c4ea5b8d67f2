/*
 * Base of the supply pages. OnInitialized creates a SuppliesManagement unless one is already set,
 * reads companies, product types and catalogues once into a new supplydata, and points the company
 * grid list and the type drop-down list at those same lists. Derived components read and edit
 * supplydata, log through Audit, and wrap database writes in Write, whose result they use to
 * cancel a grid action. Audit turns each key's position in AuditKeys into its event id.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;
using PelleNia.TissueServer.TissueServerAuditingClassLibrary.ExternalDb_Logging;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.SupplyManagement
{
    /// <summary>
    /// What the five supply components share: the supply tables read through SuppliesManagement
    /// into supplydata, the status lines, the company types and the audit entries.
    /// </summary>
    public class SuppliesComponentBase : ComponentBase
    {
        [Inject]
        protected IHttpContextAccessor HttpContextAccessor { get; set; }

        [Inject]
        protected IStringLocalizer<StringResources> StrRec { get; set; }

        protected SuppliesManagement Management { get; set; }

        protected SuppliesDataObject supplydata { get; set; }

        protected string UI_Response { get; set; } = "";
        protected string UI_ErrorResponse { get; set; } = "";
        protected string UI_Response2 { get; set; } = "";
        protected string err_label { get; set; } = "";
        protected string gridStyle { get; set; } = "";
        /// <summary>
        /// Day, month and four-digit year, separated by dots.
        /// </summary>
        protected string FormatString { get; set; } = "dd.MM.yyyy";
        protected DialogSettings DialogParams { get; set; } = new();
        protected Query GridQuery { get; set; } = new();
        protected string RecordSearchTerm { get; set; } = "";

        /// <summary>Audit event ids of the supply page, numbered from 3000 in this order.</summary>
        private static readonly string[] AuditKeys =
        {
            "VMMainAufruf", "VMMainTabSelected",
            "VMHerstellerAddStart", "VMHerstellerAdd", "VMHerstellerAddAbbruch", "VMHerstellerEditStart", "VMHerstellerEdit",
            "VMHerstellerEditAbbruch", "VMHerstellerFilter", "VMHerstellerSelected", "VMHerstellerSuche", "VMHerstellerAlleFilterLoeschen",
            "VMProdukttypAddStart", "VMProdukttypAdd", "VMHProdukttypAddAbbruch", "VMProdukttypEdit",
            "VMCatalogAddProductStart", "VMCatalogAddProduct", "VMCatalogAddProductAbbruch", "VMCatalogEditProductStart", "VMCatalogEditProduct",
            "VMCatalogEditProductAbbruch", "VMCatalogFilter", "VMCatalogSelected", "VMCatalogSuche",
            "VMInventarAddProductStart", "VMInventarAddProduct", "VMInventarAddProductAbbruch", "VMInventarEditProductStart", "VMInventarEditProduct",
            "VMInventarEditProductAbbruch", "VMInventarFilter", "VMInventarSelected", "VMInventarSuche", "VMInventarAlleFilterLoeschen",
            "VMTransAddStart", "VMTransAdd", "VMTransAddAbbruch", "VMTransEditStart", "VMTransEdit", "VMTransEditAbbruch",
            "VMTransFilter", "VMTransSelected", "VMTransSortierung", "VMTransSuche", "VMTransAlleFilterLoeschen", "VMDeleteTransaction",
        };

        protected override void OnInitialized()
        {
            // ??= keeps a manager that was assigned before initialization; otherwise one is
            // created per component.
            Management ??= new SuppliesManagement(HttpContextAccessor);
            // One list instance serves both the filter list and the dialog list.
            var types = CompanyTypes();
            supplydata = new SuppliesDataObject
            {
                CompanyTypeItems = types,
                CompanyTypeItemsForAddEdit = types,
                suppliesCompanies = Management.RetrieveCompanies(),
                suppliesTypes = Management.RetrieveTypes(),
                suppliesCatalogs = Management.RetrieveCatalogs(),
            };
            // The company grid list and the type drop-down list start as the very same list
            // objects as the full lists; the catalogue, inventory and transaction grid lists stay
            // null here.
            supplydata.suppliesCompaniesgrid = supplydata.suppliesCompanies;
            supplydata.suppliesTypesDDL = supplydata.suppliesTypes;
        }

        /// <summary>A company is a manufacturer (1, the table's default), a supplier (2) or both (3).</summary>
        protected List<DDLCompanyTypeItem> CompanyTypes() => new()
        {
            new() { type = 1, displayText = StrRec["SuppliesPageManufacturer"] },
            new() { type = 2, displayText = StrRec["SuppliesPageSuppliers"] },
            new() { type = 3, displayText = StrRec["SuppliesPageManuSupp"] },
        };

        /// <summary>
        /// A type with no entry shows its number, e.g. 4 shows "4"; forFilter does not change the
        /// result.
        /// </summary>
        protected string GetTypeDisplayText(int companyType, bool forFilter) =>
            CompanyTypes().FirstOrDefault(t => t.type == companyType)?.displayText ?? companyType.ToString();

        /// <summary>
        /// A null id or an id with no matching company gives an empty string.
        /// </summary>
        protected string CompanyName(int? companyId) =>
            supplydata?.suppliesCompanies?.FirstOrDefault(c => c.SuppliesCompanyId == companyId)?.SuppliesCompanyName ?? "";

        /// <summary>Writes the audit entry of that key; the details fill its message after the user.</summary>
        protected void Audit(string key, params string[] details)
        {
            // The details go into InformationDetails under the SuppliesManagement log source.
            var ali = new AuditLogInformation { InformationDetails = details, _logSourceName = "SuppliesManagement" };
            // Event id is 3000 plus the key's index: VMMainAufruf gives 3000, VMMainTabSelected
            // 3001, VMHerstellerAddStart 3002. Each entry gets a new GUID.
            new CorneaDb01_AuditLogManagement(HttpContextAccessor).AddAuditLogEvent(3000 + Array.IndexOf(AuditKeys, key), LogEventSeverity.Information, key, ali, "", Guid.NewGuid());
        }

        /// <summary>Runs a write; a failure (e.g. a row still referenced) is shown and cancels the grid action.</summary>
        protected bool Write(System.Action write)
        {
            try
            {
                // The write runs synchronously inside the try, so any exception it throws lands in
                // the catch below.
                write();
                // A previous error message is cleared only by a successful write.
                UI_ErrorResponse = "";
                return true;
            }
            catch (Exception ex)
            {
                // Shows the inner exception's message when there is one, otherwise the exception's
                // own message.
                UI_ErrorResponse = (ex.InnerException ?? ex).Message;
                return false;
            }
        }
    }
}
