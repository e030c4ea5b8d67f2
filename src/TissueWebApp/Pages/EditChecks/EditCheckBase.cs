/*
 * Two inline-editing grid pages, one for edit checks and one for check sets. Each writes the
 * grid's save or delete to the store in its action-begin handler. If that write succeeded, its
 * action-complete handler re-reads the rows and shows a toast. The private message field carries
 * that success from the begin handler to the complete handler: it is cleared at the start of each
 * begin call and set only after a write returns. On an exception the grid action is cancelled and
 * an error toast is shown instead.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.Grids;
using GridAction = Syncfusion.Blazor.Grids.Action;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.EditChecks
{
    /// <summary>The edit checks as stored, edited inline; the set is shown by its name.</summary>
    public class EditCheckBase : ToastBase
    {
        [Inject]
        protected IHttpContextAccessor HttpContextAccessor { get; set; }

        protected EntityManagement<EditCheck> Management { get; set; }

        protected List<EditCheck> EditChecks { get; set; }

        protected List<EditCheckSet> EditCheckSets { get; set; }

        protected List<string> ToolbarItems { get; } = new() { "Add", "Edit", "Delete", "Update", "Cancel" };

        private string message;

        protected override void OnInitialized()
        {
            Management = new EntityManagement<EditCheck>(HttpContextAccessor);
            ReadAll();
        }

        private void ReadAll()
        {
            EditChecks = Management.RetrieveAll();
            // The set list feeds getEditCheckSetName, so it is loaded together with the checks.
            EditCheckSets = new EntityManagement<EditCheckSet>(HttpContextAccessor).RetrieveAll();
        }

        /// <summary>
        /// An unknown id and a set without a name both give an empty string, so such a check shows
        /// a blank set name.
        /// </summary>
        protected string getEditCheckSetName(int editCheckSetId) => EditCheckSets.FirstOrDefault(s => s.Id == editCheckSetId)?.EditCheckSetName ?? "";

        protected Task ActionBeginHandlerAsync(ActionEventArgs<EditCheck> args)
        {
            message = null;
            try
            {
                // Sets added beside this grid (EditCheckPage) are offered as soon as a row is edited.
                if (args.RequestType is GridAction.Add or GridAction.BeginEdit) EditCheckSets = new EntityManagement<EditCheckSet>(HttpContextAccessor).RetrieveAll();
                // A Save whose Action is "Add" is a new row; any other Save is an edited row.
                // Every other request, including Add and BeginEdit after the set refresh above,
                // returns early with message still null.
                if (args.RequestType == GridAction.Save && args.Action == "Add") Management.Add(args.Data);
                else if (args.RequestType == GridAction.Save) Management.Update(args.Data);
                else if (args.RequestType == GridAction.Delete) Management.Delete(args.Data);
                else return Task.CompletedTask;
                // For example, a deleted check named X yields "X gelöscht" (deleted), and a saved
                // one yields "X gespeichert" (saved).
                message = args.Data.EditCheckName + (args.RequestType == GridAction.Delete ? " gelöscht" : " gespeichert");
            }
            catch (Exception ex)
            {
                // Cancelling keeps the grid from showing the failed change; message stays null, so
                // the complete handler neither reloads nor toasts.
                args.Cancel = true;
                return ShowToast("Prüfungen", "Nicht gespeichert: " + ex.Message, true);
            }
            return Task.CompletedTask;
        }

        protected Task ActionCompleteHandlerAsync(ActionEventArgs<EditCheck> args)
        {
            // A message is present only when the begin call's write succeeded; only then are
            // checks and sets read again, so the grid shows the stored state.
            if (message == null) return Task.CompletedTask;
            ReadAll();
            return ShowToast("Prüfungen", message);
        }
    }

    /// <summary>The check sets, edited inline; a set still in use is not deleted.</summary>
    public class EditCheckSetBase : ToastBase
    {
        [Inject]
        protected IHttpContextAccessor HttpContextAccessor { get; set; }

        protected EditCheckManagement Management { get; set; }

        protected List<EditCheckSet> EditCheckSets { get; set; }

        protected List<string> ToolbarItems { get; } = new() { "Add", "Edit", "Delete", "Update", "Cancel", "ColumnChooser" };

        private string message;

        protected override void OnInitialized()
        {
            Management = new EditCheckManagement(HttpContextAccessor);
            EditCheckSets = Management.RetrieveAll();
        }

        protected Task ActionBeginHandlerAsync(ActionEventArgs<EditCheckSet> args)
        {
            message = null;
            try
            {
                if (args.RequestType == GridAction.Save && args.Action == "Add") Management.AddWithGuid(args.Data);
                else if (args.RequestType == GridAction.Save) Management.Update(args.Data);
                else if (args.RequestType == GridAction.Delete && !Management.DeleteSetIfUnused(args.Data))
                {
                    // When DeleteSetIfUnused returns false the set was kept, so the grid delete is
                    // cancelled and a warning toast says the set is still in use and stays.
                    args.Cancel = true;
                    return ShowToast("Prüfungsgruppen", args.Data.EditCheckSetName + ": wird noch verwendet und bleibt bestehen", true);
                }
                else if (args.RequestType != GridAction.Delete) return Task.CompletedTask;
                // This line is reached only after a Save, or after a Delete that removed the set;
                // every other request returned above.
                message = args.Data.EditCheckSetName + (args.RequestType == GridAction.Delete ? " gelöscht" : " gespeichert");
            }
            catch (Exception ex)
            {
                args.Cancel = true;
                return ShowToast("Prüfungsgruppen", "Nicht gespeichert: " + ex.Message, true);
            }
            return Task.CompletedTask;
        }

        protected Task ActionCompleteHandlerAsync(ActionEventArgs<EditCheckSet> args)
        {
            if (message == null) return Task.CompletedTask;
            EditCheckSets = Management.RetrieveAll();
            return ShowToast("Prüfungsgruppen", message);
        }
    }
}
