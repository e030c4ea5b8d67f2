/*
 * Runs two small editors, one that adds a company of a chosen source type and one that adds a
 * product type, both working on the shared supplydata object. Choosing a source type stores its
 * id, clears the name and the messages, and switches isEditCompoanyMode on. saveCompany checks the
 * name and the type, writes a new SuppliesCompany and reloads supplydata.suppliesCompanies.
 * saveSupplyType does the same for a SuppliesType and supplydata.suppliesTypes. The close handlers
 * switch their mode off and clear the entered text and the messages.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.DropDowns;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.SupplyManagement
{
    /// <summary>
    /// The catalogue menu: picking a source type ("Bezugsquelle") opens the editor for a new
    /// company of that type; the product-type editor adds a product type. Save writes the entry,
    /// Back leaves the editor. The host chooses which sections show through the mode parameters.
    /// </summary>
    public class SupplyCatalogMenuComponentBase : SuppliesComponentBase
    {
        /// <summary>
        /// These flags are set by the host, but the handlers below also switch the two edit modes
        /// themselves.
        /// </summary>
        [Parameter] public bool isViewMode { get; set; } = true;
        [Parameter] public bool isEditCompoanyMode { get; set; }
        [Parameter] public bool isEditSupplyTypeMode { get; set; }

        protected int selectedCompanyTypeId { get; set; }
        protected SfDropDownList<int, DDLCompanyTypeItem> DDLCompanyTypes { get; set; }

        protected void opencomptype(BeforeOpenEventArgs args) { }

        protected void OnCompanyTypeValueChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, DDLCompanyTypeItem> args)
        {
            // Kept for saveCompany, which refuses type 0.
            selectedCompanyTypeId = args.Value;
            supplydata.sCompanyName = "";
            UI_Response = UI_ErrorResponse = "";
            isEditCompoanyMode = true;
            Audit("VMHerstellerAddStart", GetTypeDisplayText(args.Value, false));
        }

        protected Task saveCompany(MouseEventArgs args)
        {
            if (string.IsNullOrWhiteSpace(supplydata.sCompanyName) || selectedCompanyTypeId == 0)
            {
                // When both the name and the type are missing, the name message shows, because the
                // name is tested first.
                UI_ErrorResponse = StrRec[string.IsNullOrWhiteSpace(supplydata.sCompanyName) ? "SuppliesPageCompanyNameMissing" : "SuppliesPageCompanyTypeNameMissing"];
                return Task.CompletedTask;
            }
            var company = new SuppliesCompany { SuppliesCompanyName = supplydata.sCompanyName, SuppliesCompanyType = selectedCompanyTypeId };
            // The company list is reloaded only after a successful write, so lists built from
            // supplydata.suppliesCompanies include the new entry. The entered name stays in the
            // box after saving.
            if (Write(() => Management.Add(company)))
            {
                UI_Response = supplydata.sCompanyName + ": " + StrRec["GlobalSave"];
                Audit("VMHerstellerAdd", supplydata.sCompanyName);
                supplydata.suppliesCompanies = Management.RetrieveCompanies();
            }
            return Task.CompletedTask;
        }

        protected Task closeCompanyEditDialog(MouseEventArgs args)
        {
            isEditCompoanyMode = false;
            supplydata.sCompanyName = "";
            UI_Response = UI_ErrorResponse = "";
            return Task.CompletedTask;
        }

        protected Task saveSupplyType(MouseEventArgs args)
        {
            if (string.IsNullOrWhiteSpace(supplydata.sSupplyTypeDisplayName))
            {
                UI_ErrorResponse = StrRec["SuppliesMissingProductTypeErrorMessage"];
                return Task.CompletedTask;
            }
            // Only the display name is set; the other SuppliesType properties, such as Reusable,
            // keep their defaults.
            var type = new SuppliesType { SuppliesTypeDisplayName = supplydata.sSupplyTypeDisplayName };
            if (Write(() => Management.Add(type)))
            {
                UI_Response = supplydata.sSupplyTypeDisplayName + ": " + StrRec["GlobalSave"];
                Audit("VMProdukttypAdd", supplydata.sSupplyTypeDisplayName);
                // Reloaded so that product-type dropdowns built from supplydata.suppliesTypes show
                // the new type.
                supplydata.suppliesTypes = Management.RetrieveTypes();
            }
            return Task.CompletedTask;
        }

        protected Task closeSupplyTypeDialog(MouseEventArgs args)
        {
            // Turning the mode off hides the editor; clearing the name and the messages makes the
            // next open start blank.
            isEditSupplyTypeMode = false;
            supplydata.sSupplyTypeDisplayName = "";
            UI_Response = UI_ErrorResponse = "";
            return Task.CompletedTask;
        }
    }
}
