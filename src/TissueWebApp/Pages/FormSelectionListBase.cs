/*
 * Keeps the selection lists and all their items in memory and writes changes from two grids, one
 * for lists and a nested one for items, through FormSelectionListManagement. Saves are written in
 * the grids' action-begin handlers and followed by a reload in the action-complete handlers.
 * Deletes are cancelled in the grid: the row is remembered, a dialog opens, and only its OK
 * handler deletes and reloads. Every outcome goes through Report, which sets the response texts
 * and shows a toast.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using GridAction = Syncfusion.Blazor.Grids.Action;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages
{
    /// <summary>
    /// /formSelectionLists: the selection lists (added and renamed in the grid's dialog, deleted with
    /// their items through the page's own confirmation dialog) and, expanded, the items of a list.
    /// </summary>
    public class FormSelectionListBase : ToastBase
    {
        [Inject]
        protected IHttpContextAccessor HttpContextAccessor { get; set; }

        [Inject]
        protected IStringLocalizer<StringResources> Localizer { get; set; }

        protected FormSelectionListManagement Management { get; set; }

        protected List<FormSelectionList> formSelectionLists { get; set; }

        protected List<FormSelectionListItem> formSelectionListItems { get; set; }

        /// <summary>
        /// After Report, one of UI_Response and UI_ErrorResponse holds the message and the other is
        /// empty.
        /// </summary>
        protected string UI_Response { get; set; }

        protected string UI_ErrorResponse { get; set; }

        protected List<string> ToolbarItemsLists { get; } = new() { "Add", "Edit", "Delete", "Update", "Cancel" };

        protected List<string> ToolbarItemsListItems { get; } = new() { "Add", "Edit", "Delete", "Update", "Cancel" };

        /// <summary>
        /// True while a new list is being added, false while an existing one is edited.
        /// </summary>
        protected bool isAddListOperation;

        protected SfGrid<FormSelectionList> formSellistGrid { get; set; }

        protected SfGrid<FormSelectionListItem> formSellistItemGrid { get; set; }

        protected SfDialog DialogList { get; set; }

        protected SfDialog DialogListItem { get; set; }

        /// <summary>
        /// The list that a confirmed delete removes; it is replaced by each row click that carries
        /// data and by each delete request.
        /// </summary>
        protected FormSelectionList SelectedListData { get; set; } = new();

        protected FormSelectionListItem SelectedListItemData { get; set; } = new();

        /// <summary>The list whose item toolbar was used last: a new item belongs to it.</summary>
        private int currentListId;

        protected override void OnInitialized()
        {
            Management = new FormSelectionListManagement(HttpContextAccessor);
            ReadAll();
        }

        private void ReadAll()
        {
            formSelectionLists = Management.RetrieveAll();
            // All items of all lists are read at once, not only those of one list.
            formSelectionListItems = Management.RetrieveItems();
        }

        private Task Report(string message, bool isError = false)
        {
            UI_Response = isError ? "" : message;
            UI_ErrorResponse = isError ? message : "";
            // The same localized title is used for list messages and item messages alike.
            return ShowToast(Localizer["FormSelectListPageLists"], message, isError);
        }

        protected void Grid_OnDataBound(BeforeDataBoundArgs<FormSelectionList> args) { }

        protected void DetailsCollapsededEvent(DetailsCollapsedEventArgs<FormSelectionList> args) { }

        protected void DetailsExpandedEvent(DetailsExpandedEventArgs<FormSelectionList> args) { }

        /// <summary>
        /// Items are read again before a detail row opens, so it shows the current ones.
        /// </summary>
        protected void DetailsExpandingEvent(DetailsExpandingEventArgs<FormSelectionList> args) =>
            formSelectionListItems = Management.RetrieveItems();

        protected Task selectionlistselect(RecordClickEventArgs<FormSelectionList> args)
        {
            // A click without row data keeps the earlier selection.
            SelectedListData = args.RowData ?? SelectedListData;
            return Task.CompletedTask;
        }

        protected async Task ActionBeginHandlerAsyncList(ActionEventArgs<FormSelectionList> args)
        {
            try
            {
                switch (args.RequestType)
                {
                    case GridAction.Add: isAddListOperation = true; break;
                    case GridAction.BeginEdit: isAddListOperation = false; break;
                    case GridAction.Delete:
                        // Deleted only after the page's own confirmation (OkClickAsyncList).
                        args.Cancel = true;
                        // Remembered for the dialog, so the OK handler deletes this row even if
                        // another row was clicked before.
                        SelectedListData = args.Data;
                        await DialogList.ShowAsync();
                        break;
                    case GridAction.Save when args.Action == "Add":
                        // A new list is stored with AddWithGuid and an edited one with Update.
                        Management.AddWithGuid(args.Data);
                        await Report(Localizer["FormselectionlistAddSuccess"]);
                        break;
                    case GridAction.Save:
                        Management.Update(args.Data);
                        await Report(Localizer["FormselectionlistEditSuccess"]);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failed write cancels the grid action, so the grid does not keep the unsaved
                // row, and the exception text is reported as an error.
                args.Cancel = true;
                await Report(ex.Message, true);
            }
        }

        protected Task ActionCompleteHandlerAsyncList(ActionEventArgs<FormSelectionList> args)
        {
            // Only saves reload here; deletes are reloaded by the dialog's OK handler.
            if (args.RequestType == GridAction.Save) ReadAll();
            return Task.CompletedTask;
        }

        protected async Task OkClickAsyncList(MouseEventArgs args)
        {
            try
            {
                // The list is deleted together with its items. On success both lists and items are
                // read again; on failure nothing is reloaded and the error is reported.
                Management.DeleteWithItems(SelectedListData);
                ReadAll();
                await Report(SelectedListData.FormSelectionListName + " gelöscht");
            }
            catch (Exception ex)
            {
                await Report(ex.Message, true);
            }
            // The dialog closes whether the delete succeeded or not.
            await DialogList.HideAsync();
        }

        protected Task CancelClickList(MouseEventArgs args) => DialogList.HideAsync();

        protected Task CancelClickListItem(MouseEventArgs args) => DialogListItem.HideAsync();

        protected void Closed(CloseEventArgs args) { }

        protected Task ToolbarClickHandlerListItem(ClickEventArgs args, int formSelectionListId)
        {
            // Remembered so that a following Add save assigns the new item to this list.
            currentListId = formSelectionListId;
            return Task.CompletedTask;
        }

        protected async Task ActionBeginHandlerAsyncListItem(ActionEventArgs<FormSelectionListItem> args)
        {
            try
            {
                switch (args.RequestType)
                {
                    case GridAction.Delete:
                        // As with lists, an item delete waits for the item dialog, whose OK
                        // handler removes SelectedListItemData.
                        args.Cancel = true;
                        SelectedListItemData = args.Data;
                        await DialogListItem.ShowAsync();
                        break;
                    case GridAction.Save when args.Action == "Add":
                        // The new item belongs to the list whose item toolbar was clicked last, or
                        // to 0 if none has been clicked since the page opened.
                        args.Data.FormSelectionListId = currentListId;
                        // Items are written through SaveItem with the Entity Framework state that
                        // says what to do: Added here, Modified for an edit and Deleted after
                        // confirmation.
                        Management.SaveItem(args.Data, EntityState.Added);
                        await Report(Localizer["FormselectionlistitemAddSuccess"]);
                        break;
                    case GridAction.Save:
                        Management.SaveItem(args.Data, EntityState.Modified);
                        await Report(Localizer["FormselectionlistitemEditSuccess"]);
                        break;
                }
            }
            catch (Exception ex)
            {
                args.Cancel = true;
                await Report(ex.Message, true);
            }
        }

        protected Task ActionCompleteHandlerAsyncListItem(ActionEventArgs<FormSelectionListItem> args)
        {
            // Only the items are read again after an item save; the lists are unchanged.
            if (args.RequestType == GridAction.Save) formSelectionListItems = Management.RetrieveItems();
            return Task.CompletedTask;
        }

        protected async Task OkClickAsyncListItem(MouseEventArgs args)
        {
            try
            {
                Management.SaveItem(SelectedListItemData, EntityState.Deleted);
                formSelectionListItems = Management.RetrieveItems();
                await Report(SelectedListItemData.FormSelectionListItemText + " gelöscht");
            }
            catch (Exception ex)
            {
                // On failure the items are not reloaded and the error is reported, and the dialog
                // still closes.
                await Report(ex.Message, true);
            }
            await DialogListItem.HideAsync();
        }
    }
}
