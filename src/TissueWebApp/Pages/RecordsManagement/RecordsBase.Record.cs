/*
 * The opened record's part of the records page: stepping through the paged list, showing and
 * saving its forms, advancing a donor record, and the per-field Q and S buttons. A save goes
 * through FailedEditChecks first and, when nothing blocks, stores a new form version with a
 * FormInputCheckResultsSummary; ReloadForms then refreshes AllFormsOfRecord and the validation
 * summary that AdvanceRecord reads later. The handlers share the partial class's state
 * (SelectedRecord, SelectedForm, the dialog visibility flags). The Load methods and ReloadForms
 * read SelectedForm or SelectedRecord without a null check, so they need them set first.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataInputCheck;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.SplitButtons;
using V2Validation = PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Logic.DataInputValidation;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    // Pages/FormsManagement is a namespace beside this one.
    using FormsManagement = PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry.FormsManagement;

    /// <summary>
    /// The opened record: stepping through the list, its forms (open, save as a new version,
    /// delete an optional one), advancing it, and the Q (query) and S (source-data check) buttons.
    /// </summary>
    public partial class RecordsBase
    {
        #region record

        protected async Task OnPrevButtonClick(MouseEventArgs args) => await TurnPage(-1);

        protected async Task OnNextButtonClick(MouseEventArgs args) => await TurnPage(1);

        /// <summary>
        /// Moves by step from currentRecordIndex and does nothing past either end: with index 0 and
        /// step -1 the target is -1, so it returns. The entry is opened through OpenRecord with its
        /// IndexForPaging as the row index, not its position in this list.
        /// </summary>
        private async Task TurnPage(int step)
        {
            int index = currentRecordIndex + step;
            if (index < 0 || index >= recordsForTurnPageIndexed.Count)
                return;
            var next = recordsForTurnPageIndexed[index];
            await OpenRecord(new RecordDoubleClickEventArgs<Record> { RowData = next.Record, RowIndex = next.IndexForPaging });
        }

        /// <summary>
        /// Wraps the plain check in a task; true, meaning disabled, while no record is open.
        /// </summary>
        protected Task<bool> pdfDisabled() => Task.FromResult(SelectedRecord == null);

        protected async Task loadSpenderRelevantData()
        {
            // Loads every donor-type record. The awaited completed task only keeps the method
            // async, since nothing here is awaited.
            AllRecordsOfSpenders = new RecordManagement(HttpContextAccessor).GetAllRecordsByType(RecordType.SpenderType).ToList();
            await Task.CompletedTask;
        }

        protected List<FormDatum> GetFormData(long recordNumber)
        {
            return new FormsManagement(HttpContextAccessor).GetFormsForRecord(recordNumber).ToList();
        }

        /// <summary>Only a donor record that is not yet advanced (status below 3) can be advanced.</summary>
        protected bool SetAdvanceRecordButtonState()
        {
            // Returns the disabled state, so true means the button is off. A donor record at
            // status 2 gives false and can be advanced; after CloseAndAdvance sets status 3 it
            // gives true.
            return SelectedRecord == null || SelectedRecord.RecordType != RecordType.SpenderType || SelectedRecord.RecordStatus >= 3;
        }

        /// <summary>
        /// Advancing a record with failed blocking checks is refused; failed non-blocking checks
        /// of the newest form versions ask whether to go on ("Fortführen").
        /// </summary>
        protected void AdvanceRecord()
        {
            // Blocking failures open only the blocking dialog. Non-blocking failures count only
            // when their summary's FormVersionGuid belongs to one of the forms fetched here, and
            // they open the continue/cancel dialog whose continue button calls CloseAndAdvance.
            var forms = new FormsManagement(HttpContextAccessor).GetFormsForRecordByRecordGuid(SelectedRecord.RecordUniqueIdentifier, false);
            BlockingErrorMessages = forms.SelectMany(f => FailedEditChecks(f.FormType, f.FormDataJson)).Where(e => e.Blocking).Select(e => e.Message).ToList();
            if (BlockingErrorMessages.Count > 0)
                VisibilityBlockingErrorsMessage = true;
            else if (SelectedRecordFormValidationSummary?.Any(s => s.FormFailedInputChecks > 0 && forms.Any(f => f.FormVersionGuid == s.FormVersionGuid)) == true)
                VisibilityRecordErrorsMessage = true;
            else
                CloseAndAdvance();
        }

        private void CloseAndAdvance()
        {
            // The returned record replaces SelectedRecord, so its new status 3 disables the
            // advance button on the next render.
            SelectedRecord = new RecordManagement(HttpContextAccessor).CloseAndAdvanced(SelectedRecord.RecordUniqueIdentifier, new RecordCloseAndAdvanceOptions { recordStatus = 3 });
            StateHasChanged();
        }

        protected void BlockingErrorMessageOkButtonClick(MouseEventArgs args) => VisibilityBlockingErrorsMessage = false;

        protected void ErrorMessageContinueButtonClick(MouseEventArgs args)
        {
            VisibilityRecordErrorsMessage = false;
            CloseAndAdvance();
        }

        protected void ErrorMessageCancelButtonClick(MouseEventArgs args) => VisibilityRecordErrorsMessage = false;

        #endregion

        #region forms

        protected string GetFormTypeName(string formTypeIdAsText)
        {
            // Unknown ids fall back to the id text itself, so the grid never shows an empty name.
            return AllFormTypes.FirstOrDefault(ft => ft.FormTypeId.ToString() == formTypeIdAsText)?.FormTypeDisplayname ?? formTypeIdAsText;
        }

        protected string GetFormStatusText(int status)
        {
            // Statuses 1 and 2 share one text. Any number with no case is shown as its digits.
            return status switch
            {
                0 => "Neu",
                1 or 2 => "Gespeichert",
                3 => "Signiert",
                (int)EnrollmentStatus.Lock => "Gesperrt",
                (int)EnrollmentStatus.Invalidated => "Ungültig",
                _ => status.ToString()
            };
        }

        protected bool HasAttachment(FormDatum form)
        {
            // Reads all attachments on each call and counts only those without a DateRemoved.
            return new EntityManagement<FormAttachment>(HttpContextAccessor).RetrieveAll().Any(a => a.FormInstanceGuid == form.FormInstanceGuid && a.DateRemoved == null);
        }

        protected bool SetDisabledStateOfOpenFormButtion() => sfGridForms == null || sfGridForms.SelectedRecords.Count == 0;

        /// <summary>Only optional forms (minimum occurrence 0) can be deleted.</summary>
        protected bool SetDisabledStateOfDeleteFormButtion()
        {
            // Needs a membership row for the record's type and the form's type with minimum
            // occurrence 0. With no open record, RecordType is null and matches no row, so the
            // button stays disabled.
            return SelectedForm == null || !RecordTypeFormTypeMemberships.Any(m => m.RecordTypeId == SelectedRecord?.RecordType && m.FormTypeId == SelectedForm.FormType && m.FormMinOccurance == 0);
        }

        protected bool SetOpenEditableFormState() => SelectedForm == null || !FormisEditable;

        protected bool SetDisabledStateOfFormUploadFormButtion() => SelectedForm == null;

        protected bool canNotBeSigned() => SelectedForm == null;

        protected void CellInfoHandler(QueryCellInfoEventArgs<FormDatum> args) { }

        protected void OpenFormDblClick(RecordDoubleClickEventArgs<FormDatum> args) => OpenForm(args.RowData);

        protected void OpenFormDblClick(RecordClickEventArgs<FormDatum> args) => OpenForm(args.RowData);

        protected void SelectForm(RowSelectEventArgs<FormDatum> args)
        {
            // The row index is stored before OpenForm runs.
            SelectedFormsstackIndex = args.RowIndex;
            OpenForm(args.Data);
        }

        protected void DeselectForm(RowDeselectEventArgs<FormDatum> args) => StateHasChanged();

        /// <summary>
        /// Saves the open form as a new version, unless a blocking edit check fails; the number of
        /// failed checks is kept with the version (FormInputCheckResultsSummary).
        /// </summary>
        protected async Task SaveForm()
        {
            if (SelectedForm == null || formToEdit == null)
                return;
            // The JSON comes from the open editor, not from the stored version, so unsaved edits
            // are what gets checked.
            string json = await formToEdit.GetFormData();
            var failed = FailedEditChecks(SelectedForm.FormType, json);
            BlockingErrorMessages = failed.Where(e => e.Blocking).Select(e => e.Message).ToList();
            if (BlockingErrorMessages.Count > 0)
            {
                VisibilityBlockingErrorsMessage = true;
                return;
            }
            // Saving always creates a new version with the Saved status; the returned object
            // carries the new version's ids.
            var saved = new FormsManagement(HttpContextAccessor).UpdateForm(SelectedForm.FormInstanceGuid, (int)EnrollmentStatus.Saved, json, true);
            // The summary's FormFailedInputChecks counts every failure, blocking or not. A count
            // above 0 is what makes AdvanceRecord ask before going on.
            new EntityManagement<FormInputCheckResultsSummary>(HttpContextAccessor).Add(new FormInputCheckResultsSummary
            {
                FormVersionId = saved.FormVersionId, FormVersionGuid = saved.FormVersionGuid, DataPointInputEditChecks = failed.Count, FormFailedInputChecks = failed.Count
            });
            ReloadForms();
            // Reopens the reloaded copy of the new version, and falls back to the object
            // UpdateForm returned when the reload doesn't contain it.
            OpenForm(AllFormsOfRecord.FirstOrDefault(f => f.FormVersionGuid == saved.FormVersionGuid) ?? saved);
        }

        /// <summary>The messages of the blocking edit checks that refused the save or the advance.</summary>
        protected List<string> BlockingErrorMessages = new List<string>();

        /// <summary>
        /// The messages of the edit checks (DataInputValidation) that the form's fields fail; a
        /// failure blocks when the field has a check that blocks saving (EditCheckIsBlocking).
        /// </summary>
        private List<(string Message, bool Blocking)> FailedEditChecks(int formTypeId, string json)
        {
            var failed = new List<(string Message, bool Blocking)>();
            // Empty or null JSON has nothing to check and gives an empty list.
            if (string.IsNullOrEmpty(json))
                return failed;
            // Fields are the properties of every object under "panels". A form without "panels"
            // gives no fields. JObject.Parse throws on text that isn't a JSON object.
            var fields = Newtonsoft.Json.Linq.JObject.Parse(json)["panels"]?.Children<Newtonsoft.Json.Linq.JObject>().SelectMany(p => p.Properties()).ToList()
                ?? new List<Newtonsoft.Json.Linq.JProperty>();
            // Each field goes into the page data as "x|name|value", and every single field is
            // validated against this full page data.
            string[] pageData = fields.Select(f => "x|" + f.Name + "|" + f.Value).ToArray();
            // Ids of the edit checks flagged as blocking. They are matched against the
            // assignments' EditCheckAssignmentId to find this form type's blocking field names.
            var blockingChecks = new EntityManagement<EditCheck>(HttpContextAccessor).RetrieveAll().Where(c => c.EditCheckIsBlocking == true).Select(c => c.EditCheckAssignmentId).ToHashSet();
            var blockingFields = new EntityManagement<EditCheckAssignment>(HttpContextAccessor).RetrieveAll()
                .Where(a => a.FormTypeId == formTypeId && blockingChecks.Contains(a.EditCheckAssignmentId)).Select(a => a.FieldName).ToHashSet();
            var validation = new V2Validation();
            foreach (var field in fields)
            {
                var result = validation.ValidateDataPoint(formTypeId, field.Name, field.Value.ToString(), pageData);
                // A message blocks only if the field failed (Result false) and its name is a
                // blocking field. A blocking field with two messages and Result false adds two
                // blocking entries; with Result true, the same messages are added as non-blocking.
                failed.AddRange(result.ErrorMessages.Select(m => (m, !result.Result && blockingFields.Contains(field.Name))));
            }
            return failed;
        }

        private void ReloadForms()
        {
            // Needs SelectedRecord. The validation summary is refreshed with the forms so that
            // AdvanceRecord sees the counts of versions saved just now.
            AllFormsOfRecord = new FormsManagement(HttpContextAccessor).GetFormsForRecordByRecordGuid(SelectedRecord.RecordUniqueIdentifier, false).ToList();
            SelectedRecordFormValidationSummary = new DataInputChecks(HttpContextAccessor).GetFormValidationSummaryForRecord(SelectedRecord.RecordUniqueIdentifier);
        }

        /// <summary>Deletes every version of the selected optional form.</summary>
        protected void DeleteOptFormButtonClick(MouseEventArgs args)
        {
            // The dialog is hidden first, so it closes even when the disabled check then refuses
            // the delete.
            VisibilityDeleteDialog = false;
            if (SetDisabledStateOfDeleteFormButtion())
                return;
            var formData = new EntityManagement<FormDatum>(HttpContextAccessor);
            // Deletes the selected form's versions one at a time, then clears the editor before
            // reloading the list.
            foreach (var version in new FormsManagement(HttpContextAccessor).GetForm(SelectedForm.FormInstanceGuid, true))
                formData.Delete(version);
            ClearForm();
            ReloadForms();
        }

        protected void DeleteOptFormCancelClick(MouseEventArgs args) => VisibilityDeleteDialog = false;

        protected void LoadSdvCheckStatus()
        {
            // Only rows still ticked are kept; rows whose tick was taken back by SClicked stay
            // stored but are left out.
            AllActiveSdvCheckStatusForForm = new EntityManagement<SdvCheckStatus>(HttpContextAccessor).RetrieveAll()
                .Where(s => s.FormInstanceGuid == SelectedForm.FormInstanceGuid && s.Checked).ToList();
        }

        protected void LoadRequiredAttachmentList()
        {
            attachmentsToSelectedForm = new EntityManagement<FormAttachment>(HttpContextAccessor).RetrieveAll()
                .Where(a => a.FormInstanceGuid == SelectedForm.FormInstanceGuid && a.DateRemoved == null).ToList();
            // The required uploads come from the form's own declaration. When DeclaredInForm
            // returns null, the drop-down gets an empty list while SelectedFormRequiredAttachments
            // stays null.
            SelectedFormRequiredAttachments = DeclaredInForm("Form/UploadTypes/UploadType", (id, text) => new UploadType { ID = id, Text = text });
            uploadTypes = SelectedFormRequiredAttachments ?? new List<UploadType>();
        }

        protected void LoadRequiredSignatureList()
        {
            SelectedFormRequiredSignature = DeclaredInForm("Form/SignatureReasons/SignatureReason", (id, text) => new SignatureReason { ID = id, Text = text });
            signatureReasons = SelectedFormRequiredSignature ?? new List<SignatureReason>();
        }

        protected void LoadSignaturesForForm(FormDatum fd)
        {
            var versions = new FormsManagement(HttpContextAccessor).GetForm(fd.FormInstanceGuid, true).Select(v => v.FormVersionGuid).ToList();
            // Signatures of all versions of the form are gathered, except revoked ones.
            signaturesInSelectedForm = new EntityManagement<FormSignature>(HttpContextAccessor).RetrieveAll().Where(s => versions.Contains(s.FormVersionGuid) && !s.SignatureRevoked).ToList();
        }

        protected void LoadManualQueries()
        {
            manualQueriesOfSelectedForm = new EntityManagement<ManualQuery>(HttpContextAccessor).RetrieveAll().Where(q => q.FormInstanceGuid == SelectedForm.FormInstanceGuid).ToList();
        }

        #endregion

        #region Q and S buttons

        /// <summary>
        /// Only remembers the field and opens the dialog. The query is stored by
        /// NewQueryMessageOkButtonClick.
        /// </summary>
        protected void QClicked(string fieldName)
        {
            SelectedQueryFieldName = fieldName;
            NewQueryVisible = true;
        }

        /// <summary>Raises an open manual query (status 0) on the field of the open form.</summary>
        protected void NewQueryMessageOkButtonClick(MouseEventArgs args)
        {
            NewQueryVisible = false;
            // No open form or blank text closes the dialog without storing anything.
            if (SelectedForm == null || string.IsNullOrWhiteSpace(sftbNewQueryText?.Value))
                return;
            // The same user id is stored as both the raiser and the last modifier.
            int userId = CurrentUserId();
            new EntityManagement<ManualQuery>(HttpContextAccessor).Add(new ManualQuery
            {
                QueryGuid = Guid.NewGuid(), QueryText = sftbNewQueryText.Value, QueryRaisedAt = DateTime.Now, QueryRaisedBy = userId,
                FormInstanceGuid = SelectedForm.FormInstanceGuid, FormFieldPath = SelectedQueryFieldName, RecordId = (int)SelectedForm.Record,
                QueryStatus = 0, LastModifiedAt = DateTime.Now, LastModifiedBy = userId
            });
            // Reloads the queries so the new one shows at once.
            LoadManualQueries();
        }

        /// <summary>Ticks the field's source-data verification, or takes the tick back.</summary>
        protected void SClicked(string fieldName)
        {
            if (SelectedForm == null)
                return;
            var sdv = new EntityManagement<SdvCheckStatus>(HttpContextAccessor);
            // One status row per form instance and field name.
            var status = sdv.RetrieveAll().FirstOrDefault(s => s.FormInstanceGuid == SelectedForm.FormInstanceGuid && s.FieldName == fieldName);
            // The first click creates the row already ticked; every later click flips the existing
            // row and updates it.
            if (status == null)
                sdv.Add(new SdvCheckStatus { FormInstanceGuid = SelectedForm.FormInstanceGuid, FieldName = fieldName, Checked = true });
            else
            {
                status.Checked = !status.Checked;
                sdv.Update(status);
            }
            // Reloads the ticked list the S buttons are drawn from.
            LoadSdvCheckStatus();
        }

        private int CurrentUserId()
        {
            var name = HttpContextAccessor.HttpContext?.User?.Identity?.Name;
            // Matches the signed-in name to an account's LogonName. No name or no matching account
            // gives 1.
            return new EntityManagement<UserAccount>(HttpContextAccessor).RetrieveAll().FirstOrDefault(u => u.LogonName == name)?.Id ?? 1;
        }

        #endregion
    }
}
