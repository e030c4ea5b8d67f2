/*
 * Backs a grid where form types are added, edited and deleted inline. OnInitialized loads all
 * rows. ActionBeginHandlerAsync writes a save or delete to the database before the grid applies it
 * and leaves a toast text in message; ActionCompleteHandlerAsync then reloads the rows and shows
 * that text. A failure cancels the grid action and shows the exception's message in a toast
 * instead, so the grid keeps no row the database refused.
 */
using System.Xml;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.Grids;
using GridAction = Syncfusion.Blazor.Grids.Action;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.FormsManagement
{
    /// <summary>
    /// /formtype: the form types edited inline in the grid, the description as its XML text.
    /// </summary>
    public class FormTypeBase : ToastBase
    {
        [Inject]
        protected IHttpContextAccessor HttpContextAccessor { get; set; }

        protected FormTypeManagement Management { get; set; }

        protected List<FormType> FormTypes { get; set; }

        protected List<string> ToolbarItems { get; } = new() { "Add", "Edit", "Delete", "Update", "Cancel" };

        protected SfGrid<FormType> FormTypeGrid { get; set; }

        private string message;

        protected override void OnInitialized()
        {
            Management = new FormTypeManagement(HttpContextAccessor);
            FormTypes = Management.RetrieveAll();
        }

        protected Task ActionBeginHandlerAsync(ActionEventArgs<FormType> args)
        {
            // Cleared first so only an action that succeeded in this call leaves a text. Each
            // branch sets it as its last step, so a throw anywhere before keeps it null.
            message = null;
            try
            {
                if (args.RequestType == GridAction.Save)
                {
                    // The description column is XML (the database refuses other text).
                    new XmlDocument().LoadXml(args.Data.FormTypeDescription);
                    // Reached only if LoadXml parsed the description; malformed text throws above
                    // and nothing is written. The grid's Action "Add" tells a new row from an
                    // edited one.
                    if (args.Action == "Add") Management.AddWithNextId(args.Data);
                    else Management.Update(args.Data);
                    message = args.Data.FormTypeDisplayname + " gespeichert";
                }
                else if (args.RequestType == GridAction.Delete)
                {
                    Management.Delete(args.Data);
                    message = args.Data.FormTypeDisplayname + " gelöscht";
                }
            }
            catch (Exception ex)
            {
                args.Cancel = true;
                return ShowToast("Formulartypen", "Nicht gespeichert: " + ex.Message, true);
            }
            return Task.CompletedTask;
        }

        protected Task ActionCompleteHandlerAsync(ActionEventArgs<FormType> args)
        {
            // Null for a cancelled or failed action and for request types other than save and
            // delete; those neither reload nor toast.
            if (message == null) return Task.CompletedTask;
            FormTypes = Management.RetrieveAll();
            return ShowToast("Formulartypen", message);
        }
    }
}
