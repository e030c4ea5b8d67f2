/*
 * Edit-check assignments are read from EditCheckManagement and flattened into grid rows, each
 * paired with its first matching check. Choosing a record type narrows the form list to that
 * type's forms, and choosing a form fills the field list from the prompts in its description XML.
 * On Add and BeginEdit the grid's begin handler prepares the dialog; on Save and Delete it writes,
 * leaving a message that the complete handler uses to reload all rows and show a toast. Failures
 * cancel the grid action and show the error.
 */
using System.Xml.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using GridAction = Syncfusion.Blazor.Grids.Action;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.EditChecks
{
    /// <summary>
    /// /edit-checks: the edit-check assignments of form fields with their checks; added and edited in
    /// the grid's dialog, whose EditConfigComponent gives the check's configuration XML.
    /// </summary>
    public class EditCheckAssignBase : ToastBase
    {
        /// <summary>The check kinds (DataInputValidators) by id and name.</summary>
        public static readonly List<EnumDataInputValidator> Validators = Enum.GetValues<DataInputValidators>()
            .Select(v => new EnumDataInputValidator { EnumId = (int)v, Name = v.ToString(), DataInputValidator = v }).ToList();

        /// <summary>The prompts (Form/Page/Panel/Prompt) of a form description.</summary>
        public static List<XElement> PromptsOf(string formTypeDescription)
        {
            // A null description is parsed as the empty string, which throws XmlException, so it
            // yields an empty list just like malformed XML. Prompts are found at any depth, but
            // only those with an Id child are kept; e.g. seeded form 47 gives Datum,
            // Eigenkontrolle and Rückstellmediumkontrolle.
            try { return XDocument.Parse(formTypeDescription ?? "").Descendants("Prompt").Where(p => p.Element("Id") != null).ToList(); }
            catch (System.Xml.XmlException) { return new List<XElement>(); }
        }

        [Inject]
        protected IHttpContextAccessor HttpContextAccessor { get; set; }

        protected EditCheckManagement Management { get; set; }

        protected List<EditCheckAssignmentRequest> EditCheckAssignmentRequests { get; set; }

        protected List<string> ToolbarItems { get; } = new() { "Add", "Edit", "Delete", "Update", "Cancel" };

        protected SfGrid<EditCheckAssignmentRequest> EditCheckAssignGrid { get; set; }

        protected DialogSettings DialogParams { get; } = new();

        /// <summary>
        /// True while adding a row and false while editing one; it is set together with Enabled in
        /// ActionBeginHandlerAsync.
        /// </summary>
        protected bool isAddOperation;

        protected bool Enabled = true;

        /// <summary>
        /// New rows get assignment type 3 in the Add branch of ActionBeginHandlerAsync.
        /// </summary>
        protected List<EditCheckAssignmentType> EditCheckAssignmentTypes { get; } = new()
        {
            new() { Id = 1, Name = "Record" }, new() { Id = 2, Name = "Form" }, new() { Id = 3, Name = "DataPoint" },
        };

        protected List<EnumDataInputValidator> EnumDataInputValidators => Validators;

        protected List<RecordType> RecordTypes { get; set; }

        /// <summary>
        /// Full form type list, kept for name lookups even after FormTypeFromRecords is narrowed.
        /// </summary>
        private List<FormType> allFormTypes;

        private List<EditCheckSet> sets;

        /// <summary>
        /// Starts as the same list as allFormTypes and is replaced by a filtered list when a record
        /// type is chosen.
        /// </summary>
        protected List<FormType> FormTypeFromRecords { get; set; }

        protected List<FieldName> FieldNames { get; set; } = new();

        protected SfDropDownList<int, FormType> FormNameRef { get; set; }

        protected SfDropDownList<string, FieldName> FieldNameRef { get; set; }

        protected SfTextBox FieldTypeRef { get; set; }

        protected SfTextBox ErrMsgRef { get; set; }

        /// <summary>
        /// On Add this is the grid's new row itself. On BeginEdit it is a copy, so the dialog's
        /// field choices reach the grid row only through the Save branch.
        /// </summary>
        protected EditCheckAssignmentRequest SelectedEditCheckAssignment { get; set; } = new();

        protected string SelectedFieldName { get; set; }

        protected EditConfigComponent EditConfigComponentRef { get; set; }

        protected bool ShowTable { get; set; }

        protected EditCheckAssignmentPreview EditCheckAssignPreview { get; set; }

        /// <summary>
        /// Set by the begin handler only after a save or delete succeeded; null tells the complete
        /// handler there is nothing to reload.
        /// </summary>
        private string message;

        protected override void OnInitialized()
        {
            Management = new EditCheckManagement(HttpContextAccessor);
            RecordTypes = new EntityManagement<RecordType>(HttpContextAccessor).RetrieveAll();
            allFormTypes = new EntityManagement<FormType>(HttpContextAccessor).RetrieveAll();
            FormTypeFromRecords = allFormTypes;
            ReadAll();
        }

        private void ReadAll()
        {
            sets = Management.RetrieveAll();
            var checks = Management.RetrieveChecks();
            // An assignment without a check gets an empty EditCheck, so its row has EditCheckId 0
            // and default check values. Only a true EditCheckIsBlocking counts as blocking.
            EditCheckAssignmentRequests = Management.RetrieveAssignments().Select(a =>
            {
                var c = checks.FirstOrDefault(c => c.EditCheckAssignmentId == a.EditCheckAssignmentId) ?? new EditCheck();
                return new EditCheckAssignmentRequest
                {
                    EditCheckAssignmentId = a.EditCheckAssignmentId, EditCheckAssignementType = a.EditCheckAssignementType,
                    RecordTypeId = a.RecordTypeId, FormTypeId = a.FormTypeId, FieldName = a.FieldName, FieldType = a.FieldType,
                    EditCheckSetId = a.EditCheckSetId, EditCheckId = c.Id, EditCheckType = c.EditCheckType,
                    EditCheckConfiguration = c.EditCheckConfiguration, EditCheckErrorMessage = c.EditCheckErrorMessage,
                    EditCheckIsBlocking = c.EditCheckIsBlocking == true,
                };
            }).ToList();
        }

        /// <summary>
        /// These lookups return "" for an unknown id rather than null.
        /// </summary>
        protected string GetEditCheckAssignTypeName(int id) => EditCheckAssignmentTypes.FirstOrDefault(t => t.Id == id)?.Name ?? "";

        protected string GetRecordTypeName(int id) => RecordTypes.FirstOrDefault(r => r.RecordTypeId == id)?.RecordTypeShortName ?? "";

        /// <summary>"" for a form type that no longer exists (the page then shows the obsolete notice).</summary>
        protected string GetFormTypeName(int id) => allFormTypes.FirstOrDefault(f => f.FormTypeId == id)?.FormTypeDisplayname ?? "";

        protected string GetInputValueName(int id) => Validators.FirstOrDefault(v => v.EnumId == id)?.Name ?? "";

        protected void OnRowDataBound(RowDataBoundEventArgs<EditCheckAssignmentRequest> args) { }

        protected void EditCheckAssignClickHandler(RecordClickEventArgs<EditCheckAssignmentRequest> args)
        {
            var r = args.RowData;
            if (r == null) return;
            // The preview shows names instead of ids; an unknown set id leaves EditCheckSet null.
            EditCheckAssignPreview = new EditCheckAssignmentPreview
            {
                EditCheckAssignementType = GetEditCheckAssignTypeName(r.EditCheckAssignementType), RecordType = GetRecordTypeName(r.RecordTypeId),
                FormType = GetFormTypeName(r.FormTypeId), FieldName = r.FieldName, FieldType = r.FieldType,
                EditCheckSet = sets.FirstOrDefault(s => s.Id == r.EditCheckSetId)?.EditCheckSetName, DataInputValidator = GetInputValueName(r.EditCheckType),
                EditCheckConfiguration = r.EditCheckConfiguration, EditCheckIsBlocking = r.EditCheckIsBlocking, EditCheckErrMessage = r.EditCheckErrorMessage,
            };
            ShowTable = true;
        }

        protected void OnValueAssigTypeChange(ChangeEventArgs<int, EditCheckAssignmentType> args) { }

        protected void OnValueRecordChange(ChangeEventArgs<int, RecordType> args)
        {
            // All memberships are read anew on each change; e.g. record type 2 with the seeded
            // memberships leaves forms 46 and 47.
            var forms = new EntityManagement<RecordFormMembership>(HttpContextAccessor).RetrieveAll()
                .Where(m => m.RecordTypeId == args.Value).Select(m => m.FormTypeId).ToHashSet();
            FormTypeFromRecords = allFormTypes.Where(f => forms.Contains(f.FormTypeId)).ToList();
        }

        protected void OnValueFormChange(ChangeEventArgs<int, FormType> args) => FillFieldNames(args.Value);

        /// <summary>
        /// An unknown form id gives a null description and so an empty field list; a prompt without
        /// a Type child gets a null Type.
        /// </summary>
        private void FillFieldNames(int formTypeId) =>
            FieldNames = PromptsOf(allFormTypes.FirstOrDefault(f => f.FormTypeId == formTypeId)?.FormTypeDescription)
                .Select(p => new FieldName { Id = (string)p.Element("Id"), Type = (string)p.Element("Type") }).ToList();

        protected void OnValueFieldNameChange(ChangeEventArgs<string, FieldName> args)
        {
            SelectedEditCheckAssignment.FieldName = SelectedFieldName = args.Value;
            // The type is null when the chosen name is not in FieldNames.
            SelectedEditCheckAssignment.FieldType = FieldNames.FirstOrDefault(f => f.Id == args.Value)?.Type;
        }

        protected Task ActionBeginHandlerAsync(ActionEventArgs<EditCheckAssignmentRequest> args)
        {
            message = null;
            try
            {
                switch (args.RequestType)
                {
                    case GridAction.Add:
                        isAddOperation = Enabled = true;
                        // The dialog binds to the new row directly, and the field list stays empty
                        // until a form is chosen.
                        args.Data.EditCheckAssignementType = 3;
                        SelectedEditCheckAssignment = args.Data;
                        FieldNames = new();
                        break;
                    case GridAction.BeginEdit:
                        isAddOperation = Enabled = false;
                        // The field list is filled from the row's form before the user changes
                        // anything.
                        SelectedEditCheckAssignment = args.Data.Copy();
                        SelectedFieldName = args.Data.FieldName;
                        FillFieldNames(args.Data.FormTypeId);
                        break;
                    case GridAction.Save:
                        var row = args.Data;
                        // The dialog's fields edit the row; the check's kind and settings are in the EditConfigComponent.
                        row.FieldType = SelectedEditCheckAssignment.FieldType ?? row.FieldType;
                        // The check type comes from the dialog's working copy and the
                        // configuration from EditConfigComponentRef, which must refer to a
                        // rendered component at this point.
                        row.EditCheckType = SelectedEditCheckAssignment.EditCheckType;
                        row.EditCheckConfiguration = EditConfigComponentRef.BuildConfigurationXml();
                        // A set id of 0 means no set was chosen, so the default set from
                        // EditCheckManagement is used.
                        if (row.EditCheckSetId == 0) row.EditCheckSetId = Management.DefaultSetId();
                        // The assignment and its check are saved together from the row's values.
                        Management.SaveAssignment(
                            new EditCheckAssignment { EditCheckAssignmentId = row.EditCheckAssignmentId, EditCheckAssignementType = row.EditCheckAssignementType, RecordTypeId = row.RecordTypeId, FormTypeId = row.FormTypeId, FieldName = row.FieldName, FieldType = row.FieldType, EditCheckSetId = row.EditCheckSetId },
                            new EditCheck { Id = row.EditCheckId, EditCheckType = row.EditCheckType, EditCheckConfiguration = row.EditCheckConfiguration, EditCheckErrorMessage = row.EditCheckErrorMessage, EditCheckIsBlocking = row.EditCheckIsBlocking });
                        message = row.FieldName + ": Prüfung gespeichert";
                        break;
                    case GridAction.Delete:
                        Management.DeleteAssignment(args.Data.EditCheckAssignmentId);
                        message = args.Data.FieldName + ": Prüfung gelöscht";
                        // The deleted row may be the one in the preview, so the preview is hidden.
                        ShowTable = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Cancelling stops the grid's action. Message stays null because it is set only
                // after a successful save or delete.
                args.Cancel = true;
                return ShowToast("Prüfungen", "Nicht gespeichert: " + ex.Message, true);
            }
            return Task.CompletedTask;
        }

        protected Task ActionCompleteHandlerAsync(ActionEventArgs<EditCheckAssignmentRequest> args)
        {
            // Add, BeginEdit and failed actions leave message null, so nothing is reloaded.
            if (message == null) return Task.CompletedTask;
            // Reloading replaces the grid rows with stored ones, so the grid shows the stored
            // state.
            ReadAll();
            return ShowToast("Prüfungen", message);
        }
    }
}
