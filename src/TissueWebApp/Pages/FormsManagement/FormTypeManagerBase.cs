/*
 * Backs a grid whose rows are edited in a dialog rather than inline. On Add or BeginEdit the row's
 * name and namespace are copied into the text-box fields and its description is queued;
 * OnAfterRender hands the queued description to the editor component once the dialog has rendered
 * it. On Save the handler copies the text boxes and the editor's description back onto the row and
 * writes it, as an add or an update chosen by isAddOperation, and ActionCompleteHandlerAsync
 * reloads and toasts. Any exception cancels the grid action and shows its message.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.Grids;
using GridAction = Syncfusion.Blazor.Grids.Action;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.FormsManagement
{
    /// <summary>
    /// /formtypemanager: a form type is added or edited in the grid's dialog, its name and namespace
    /// in the page's text boxes and its structure in the FormtypeEditorComponent, which gives the
    /// description XML on save.
    /// </summary>
    public class FormTypeManagerBase : ToastBase
    {
        [Inject]
        protected IHttpContextAccessor HttpContextAccessor { get; set; }

        protected FormTypeManagement Management { get; set; }

        protected List<FormType> FormTypes { get; set; }

        protected List<object> ToolbarItems { get; } = new() { "Add", "Edit", "Delete", "Update", "Cancel" };

        protected DialogSettings DialogParams { get; } = new();

        /// <summary>
        /// Set at Add or BeginEdit and read at Save, which decides between AddWithNextId and
        /// Update, e.g. BeginEdit on a row makes it false so Save calls Update.
        /// </summary>
        protected bool isAddOperation;

        protected string txtDisplayName;

        protected string txtNamespace;

        protected FormtypeEditorComponent FormtypeEditorComponentRef { get; set; }

        protected SfGrid<FormType> FormTypeGrid { get; set; }

        /// <summary>The description the dialog's editor is to show once it has rendered.</summary>
        private string descriptionToLoad;

        private string message;

        protected override void OnInitialized()
        {
            Management = new FormTypeManagement(HttpContextAccessor);
            FormTypes = Management.RetrieveAll();
        }

        protected override void OnAfterRender(bool firstRender)
        {
            // At BeginEdit the dialog has not rendered yet, so the editor reference can still be
            // null; the description waits here until a render has the reference. Clearing it after
            // loading keeps later renders from overwriting what the user typed in the editor.
            if (descriptionToLoad == null || FormtypeEditorComponentRef == null) return;
            FormtypeEditorComponentRef.Load(descriptionToLoad);
            descriptionToLoad = null;
        }

        protected Task ActionBeginHandlerAsync(ActionEventArgs<FormType> args)
        {
            message = null;
            try
            {
                switch (args.RequestType)
                {
                    case GridAction.Add:
                    case GridAction.BeginEdit:
                        isAddOperation = args.RequestType == GridAction.Add;
                        txtDisplayName = args.Data?.FormTypeDisplayname;
                        txtNamespace = args.Data?.FormTypeNamespace;
                        // A row without a description, or no row at all, queues an empty string,
                        // so the editor is still reloaded and does not keep the previous row's
                        // content.
                        descriptionToLoad = args.Data?.FormTypeDescription ?? "";
                        break;
                    case GridAction.Save:
                        args.Data.FormTypeDisplayname = txtDisplayName;
                        args.Data.FormTypeNamespace = txtNamespace;
                        // The grid's own values for these three fields are replaced by the page's
                        // text boxes and the editor's output.
                        args.Data.FormTypeDescription = FormtypeEditorComponentRef.GetFormtypeDescription();
                        if (isAddOperation) Management.AddWithNextId(args.Data);
                        else Management.Update(args.Data);
                        message = txtDisplayName + " gespeichert";
                        break;
                    case GridAction.Delete:
                        Management.Delete(args.Data);
                        message = args.Data.FormTypeDisplayname + " gelöscht";
                        break;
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
            // Null when the action failed or was not a save or delete.
            if (message == null) return Task.CompletedTask;
            FormTypes = Management.RetrieveAll();
            return ShowToast("Formulartypen", message);
        }
    }
}
