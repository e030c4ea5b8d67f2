/*
 * Keeps the transactions grid, its add/edit dialog and a separate delete confirmation in step with
 * the lots the transactions draw on. Load fetches all lots, builds the lot dropdown from them and
 * fetches the transactions. It runs at start, after a grid Save or Delete, and after a confirmed
 * delete, so the lots, the dropdown and maxAmount use current quantities. The grid's begin handler
 * fills the dialog fields on Add or BeginEdit; on Save it copies them onto the row and lets
 * Management accept or refuse the amount. The Loeschen toolbar item opens either an error prompt
 * or the confirmation, and ConfirmDeleteButtonClick deletes the selected transaction.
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
    /// Stock movements: each takes an amount out of an inventory lot, never more than the lot has
    /// available. Movements are added and edited in the grid's dialog; only a movement of today
    /// may be deleted, after a confirmation, which gives its amount back to the lot.
    /// </summary>
    public class SupplyTransactionsComponentBase : SuppliesComponentBase
    {
        /// <summary>
        /// Shown in place of an unknown reason or user.
        /// </summary>
        protected string notAvalaibleText { get; set; } = "-";
        protected string PromptErrorMessage { get; set; } = "";
        protected object ToolbarItems { get; set; } = new List<string> { "Add", "Edit" };
        protected SortDirection SoertDirection { get; set; } = SortDirection.Ascending;
        protected string[] InitialGroups { get; set; } = { "FilterCatalogToProductTypeReferenceDisplayText" };
        protected bool isAddMode { get; set; }
        protected bool ProductDDLEnabled { get; set; }
        protected bool enableAmountTBForProductsThatAreStillInStock { get; set; }
        protected bool DeleteTXButtonDisabled { get; set; }
        protected bool VisibilityDeleteTX { get; set; }
        protected bool VisibilityTXErrorMessage { get; set; }
        protected IEnumerable<InventoryItemDropdownItem> inventoryItemDropdownItems { get; set; }
        protected IEnumerable<ReasonDropdownItem> ddlReasons { get; set; }
        protected int selectedInventroyId { get; set; }
        protected int reason { get; set; }
        protected int amount { get; set; }
        /// <summary>
        /// The upper limit for amount; caculateStock compares against it to show a warning.
        /// </summary>
        protected int maxAmount { get; set; }
        protected string comment { get; set; }
        protected SfDropDownList<int, InventoryItemDropdownItem> ddlTransact { get; set; }
        protected SfDropDownList<int, ReasonDropdownItem> ddlReason { get; set; }
        protected SfNumericTextBox<int> numericRef { get; set; }
        protected SfTextBox SearchBox { get; set; }
        protected SfButton Search { get; set; }
        protected SfGrid<SuppliesTransaction> TransactionGrid { get; set; }

        /// <summary>
        /// The lots as last loaded; used for maxAmount and for display texts.
        /// </summary>
        private List<SuppliesInventory> lots;
        /// <summary>
        /// Maps user ids to logon names; loaded once, at start.
        /// </summary>
        private Dictionary<int, string> logonNames;
        /// <summary>
        /// The last clicked row, which the toolbar delete acts on.
        /// </summary>
        private SuppliesTransaction selectedTransaction;

        protected override void OnInitialized()
        {
            base.OnInitialized();
            logonNames = Management.RetrieveLogonNames();
            // Reason values follow the list order starting at 1: Consumed 1, DefectDuringUsage 2,
            // DefectOnArrival 3, ManualInput 4. Value 0 matches no reason, so GetReason shows "-".
            ddlReasons = new[] { "Consumed", "DefectDuringUsage", "DefectOnArrival", "ManualInput" }
                .Select((key, i) => new ReasonDropdownItem { Value = i + 1, Text = StrRec["SuppliesPageTXreason" + key] }).ToList();
            Load();
        }

        private void Load()
        {
            lots = Management.RetrieveInventories();
            // Each entry reads as product name, lot reference and the quantity still available in
            // parentheses, for example "name LOT (5)".
            inventoryItemDropdownItems = lots.Select(l => new InventoryItemDropdownItem
            {
                InventoryId = l.Id,
                DDLText = $"{l.ProductNameDisplayText} {l.InventoryProductReferenceLotNr} ({l.QuantityAvailable})",
            }).ToList();
            supplydata.suppliesTransactionsgrid = Management.RetrieveTransactions();
        }

        protected void observeSorting(SortingEventArgs args) => Audit("VMTransSortierung");

        protected void OnFilterApplied(FilteredEventArgs args) => Audit("VMTransFilter");

        protected async Task ToolbarClickHandler(ClickEventArgs args)
        {
            if (args.Item?.Id == "RemoveAllExcelStyleFilters")
            {
                await TransactionGrid.ClearFilteringAsync();
                Audit("VMTransAlleFilterLoeschen");
            }
            else if (args.Item?.Id == "Loeschen")
            {
                // Only transactions dated today, by local date, pass; a transaction made yesterday
                // at 23:59 cannot be deleted today. A missing selection is reported first.
                if (selectedTransaction == null || selectedTransaction.Timestamp.Date != DateTime.Today)
                {
                    PromptErrorMessage = StrRec[selectedTransaction == null ? "SuppliesPageTXDeleteNoSelectionText" : "SuppliesPageTXDeleteDateErrorText"];
                    VisibilityTXErrorMessage = true;
                }
                else VisibilityDeleteTX = true;
            }
        }

        protected void ActionFailureHandler(FailureEventArgs args) { }

        protected void OnTransactionSelectionChanged(RecordClickEventArgs<SuppliesTransaction> args)
        {
            selectedTransaction = args.RowData;
            Audit("VMTransSelected", args.RowData?.InventoryProductReferenceDisplayText);
        }

        protected Task TransactionActionBeginHandlerAsync(ActionEventArgs<SuppliesTransaction> args)
        {
            switch (args.RequestType)
            {
                case GridAction.Add:
                    // The lot can be chosen only when adding. The amount box stays off until a lot
                    // with stock is picked.
                    isAddMode = ProductDDLEnabled = true;
                    enableAmountTBForProductsThatAreStillInStock = false;
                    selectedInventroyId = reason = amount = maxAmount = 0;
                    comment = err_label = "";
                    Audit("VMTransAddStart");
                    break;
                case GridAction.BeginEdit:
                    isAddMode = ProductDDLEnabled = false;
                    // A transaction without an inventory id is shown with lot 0.
                    selectedInventroyId = args.Data.InventoryId ?? 0;
                    reason = args.Data.Reason;
                    amount = args.Data.Quantity;
                    comment = args.Data.Comment;
                    err_label = "";
                    // The lot's available quantity plus the amount already booked on this
                    // transaction: with 5 left and 3 booked, up to 8 may be entered.
                    maxAmount = (lots.Find(l => l.Id == selectedInventroyId)?.QuantityAvailable ?? 0) + amount;
                    enableAmountTBForProductsThatAreStillInStock = true;
                    Audit("VMTransEditStart", args.Data.InventoryProductReferenceDisplayText);
                    break;
                case GridAction.Save:
                    // The lot is checked first, then the amount; an amount of 0 fails the second
                    // check.
                    string missing = selectedInventroyId == 0 ? "SuppliesTransactionMissingProductErrorMessage"
                        : amount <= 0 ? "SuppliesPageTXAmountTooLow" : null;
                    // The fields go onto the row before the check result is used; a cancelled save
                    // does not store them.
                    var t = args.Data;
                    t.InventoryId = selectedInventroyId;
                    t.Reason = reason;
                    t.Quantity = amount;
                    t.Comment = comment;
                    bool saved = false;
                    // Management is called only when nothing is missing. A false answer from
                    // AddTransaction or UpdateTransaction is reported as an amount that is too
                    // high. If Write itself returns false, saved stays false and the save is
                    // cancelled without a message from here.
                    if (missing == null && Write(() => saved = isAddMode ? Management.AddTransaction(t) : Management.UpdateTransaction(t)) && !saved)
                        missing = "SuppliesPageTXAmountTooHigh";
                    args.Cancel = !saved;
                    if (missing != null) err_label = StrRec[missing];
                    if (!saved) break;
                    UI_Response = StrRec[isAddMode ? "SuppliesPageTransactionAddSuccess" : "SuppliesPageTransactionEditSuccess"];
                    Audit(isAddMode ? "VMTransAdd" : "VMTransEdit", GetInventoryDisplayText(t.InventoryId), amount.ToString());
                    break;
                case GridAction.Delete:
                    args.Cancel = !Write(() => Management.DeleteTransaction(args.Data));
                    break;
                case GridAction.Cancel:
                    Audit(isAddMode ? "VMTransAddAbbruch" : "VMTransEditAbbruch");
                    break;
                case GridAction.Searching:
                    Audit("VMTransSuche");
                    break;
            }
            return Task.CompletedTask;
        }

        protected Task TransactionActionCompleteHandlerAsync(ActionEventArgs<SuppliesTransaction> args)
        {
            // Reloads after Save or Delete, so lot quantities and dropdown texts reflect the
            // change.
            if (args.RequestType is GridAction.Save or GridAction.Delete) Load();
            return Task.CompletedTask;
        }

        protected void OnValueInventoryChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, InventoryItemDropdownItem> args)
        {
            // An unknown lot gives 0. A lot with nothing available keeps the amount box disabled
            // and shows a message.
            maxAmount = lots.Find(l => l.Id == args.Value)?.QuantityAvailable ?? 0;
            enableAmountTBForProductsThatAreStillInStock = maxAmount > 0;
            err_label = maxAmount > 0 ? "" : StrRec["SuppliesTransactionNoAmountInStockErrorMessage"];
        }

        protected void OnValueReasonChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, ReasonDropdownItem> args) { }

        /// <summary>
        /// Only warns; with maxAmount 4 and amount 6 the message shows, but Save still relies on
        /// Management's answer.
        /// </summary>
        protected void caculateStock(Syncfusion.Blazor.Inputs.ChangeEventArgs<int> args) =>
            err_label = amount > maxAmount ? StrRec["SuppliesPageTXAmountTooHigh"] : "";

        /// <summary>The product and lot of an inventory id; a filter value (already the text) is shown as it is.</summary>
        protected string GetInventoryDisplayText(object value)
        {
            // An int is looked up as a lot id. Any other value, such as filter text, or an id with
            // no lot is shown through ToString; null gives null.
            var lot = value is int id ? lots.Find(l => l.Id == id) : null;
            return lot == null ? value?.ToString() : lot.ProductNameDisplayText;
        }

        protected string GetReason(int value) => ddlReasons.FirstOrDefault(r => r.Value == value)?.Text ?? notAvalaibleText;

        protected string GetReferenceFormDisplayText(string formGuid, bool forFilter) => formGuid;

        protected string GetReferenceFieldDisplayText(string field) => field;

        /// <summary>
        /// A null or unknown user id gives "-".
        /// </summary>
        protected string GetLogonName(int? userId) => userId != null && logonNames.TryGetValue(userId.Value, out var name) ? name : notAvalaibleText;

        protected Task OnValueChanged(ChangedEventArgs args) => TransactionGrid.SearchAsync(args.Value);

        protected async Task onSearchClick(MouseEventArgs args)
        {
            await TransactionGrid.SearchAsync(RecordSearchTerm);
            Audit("VMTransSuche", RecordSearchTerm);
        }

        protected void ConfirmDeleteButtonClick(MouseEventArgs args)
        {
            VisibilityDeleteTX = false;
            // The prompt is closed first; if the delete fails, the selection is kept and nothing
            // is reloaded.
            if (!Write(() => Management.DeleteTransaction(selectedTransaction))) return;
            Audit("VMDeleteTransaction", selectedTransaction.InventoryProductReferenceDisplayText, selectedTransaction.Quantity.ToString());
            // Cleared so the next Loeschen click needs a new selection.
            selectedTransaction = null;
            Load();
        }

        protected void CancelDeleteButtonClick(MouseEventArgs args) => VisibilityDeleteTX = false;

        protected void ConfirmDNoSelectionButtonClick(MouseEventArgs args) => VisibilityTXErrorMessage = false;
    }
}
