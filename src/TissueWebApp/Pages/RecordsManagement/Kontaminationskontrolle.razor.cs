/*
 * Loads the incubator-type records with status 12 as grid rows and lets the user pick a self-check
 * result and an optional backup-medium result for each row. When signing, it creates, fills and
 * signs one optional form per row. Initialization reads the authentication state, then fills
 * IkkRecordsArray, and the two change handlers write the picked list IDs into the row with the
 * matching TransplantId. The sign handler first checks the entered password against the stored
 * signature password, then sorts each processed row into the success or failure array. The confirm
 * handler empties all three arrays, resets the inputs and reloads the rows.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Microsoft.JSInterop;
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;
using PelleNia.Tissue.TissueServer.TissueWebApp.Services;
using Syncfusion.Blazor.Notifications;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Logic;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Config;
using Syncfusion.Blazor.Charts.Chart.Internal;
using Syncfusion.Blazor.Charts;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    // Pages/FormsManagement is a namespace beside this one.
    using FormsManagement = PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry.FormsManagement;

    [Authorize(Policy = "Permissions.Records.View")]
    public class KontaminationskontrollePage : ComponentBase
    {
        [Inject]
        protected Microsoft.Extensions.Logging.ILogger<RecordsBase> Logger { get; set; }

        [Inject]
        protected Microsoft.AspNetCore.Http.IHttpContextAccessor HttpContextAccessor { get; set; }

        [Inject]
        protected IStringLocalizer<StringResources> StrRec { get; set; }

        [Inject]
        protected IIdentityService IdentityService { get; set; }

        [Inject]
        protected IJSRuntime JsRuntime { get; set; }

        [Inject]
        protected AuthenticationStateProvider AuthenticationStateProvider { get; set; }

        /// <summary>
        /// Grid whose selected row OnIkkGridRowSelected puts into edit mode.
        /// </summary>
        protected Syncfusion.Blazor.Grids.SfGrid<IkkRecord> IkkGrid;

        [Inject]
        protected NavigationManager NavManager { get; set; }
        [Inject]
        private IJSRuntime JS { get; set; }

        /// <summary>
        /// Text boxes whose Value the sign handler reads; if a component is null, the matching
        /// string field becomes null.
        /// </summary>
        protected SfTextBox sftbSignerName { get; set; }
        protected SfTextBox sftbSignaturePassword { get; set; }
        /// <summary>
        /// The sign handler picks between these two form types per row and adds the backup-medium
        /// JSON field only for the first one.
        /// </summary>
        protected int formTypeIdWithBackupSample = 47;
        protected int formTypeIdWithoutBackupSample = 46;
        /// <summary>
        /// LoadIkkRecords appends to this array, so it must be emptied before a reload, as the
        /// confirm handler does, or every row would appear twice.
        /// </summary>
        protected IkkRecord[] IkkRecordsArray { get; set; } = [];
        /// <summary>
        /// Rows whose form was created, saved and signed without an exception; the next array holds
        /// rows where any of those steps threw. Both only grow while signing and are emptied by the
        /// confirm handler.
        /// </summary>
        protected IkkRecord[] IkkRecordsArraySuccess { get; set; } = [];
        protected IkkRecord[] IkkRecordsArrayFailure { get; set; } = [];
        /// <summary>
        /// While this is null the sign handler does nothing; otherwise it goes into the form
        /// content as yyyy-MM-dd.
        /// </summary>
        protected Nullable<DateTime> selectedDate = DateTime.Today;
        protected string signerName = string.Empty;
        protected string signaturePassword = string.Empty;
        protected bool showCompletionDialog;

        /// <summary>
        /// OnIkkSelfCertificationChanged stores the ID at the index the editor reports, so the
        /// order of this list decides which ID is saved, e.g. index 1 stores "0".
        /// </summary>
        protected List<IkkListItem> SelfCertifyValue = new()
        {
            new IkkListItem { ID = "1", Text = "Positiv" },
            new IkkListItem { ID = "0", Text = "Negativ" },
            new IkkListItem { ID = "2", Text = "Nicht durchgeführt" }

        };

        /// <summary>
        /// Adds ID "-1"; a row holding "-1", an empty string or null counts as having no backup
        /// medium and gets the form type without it.
        /// </summary>
        protected List<IkkListItem> RsmSelfCertifyValue = new()
        {
            new IkkListItem { ID = "1", Text = "Positiv" },
            new IkkListItem { ID = "0", Text = "Negativ" },
            new IkkListItem { ID = "2", Text = "Nicht durchgeführt" },
            new IkkListItem { ID = "-1", Text = "kein RSM" }
        };
        private AuthenticationState authState;

        /// <summary>
        /// Lädt die Seite asynchron.
        /// </summary>
        /// <returns>Ein Task, die anderen Funktionen simultan ausführt.</returns>
        protected override async Task OnInitializedAsync()
        {
            authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
            await LoadIkkRecords();
        }

        /// <summary>
        /// Lädt alle Records vom Typ KKW.
        /// </summary>
        private async Task LoadIkkRecords()
        {
            RecordManagement rm = new RecordManagement(HttpContextAccessor);
            var results = rm.GetAllRecordsByType(RecordType.BrutschrankType).Where(r => r.RecordStatus == 12); // 02 = KKW

            foreach (var record in results)
            {
                // Each record becomes a row with both results empty, so nothing starts out as
                // chosen.
                IkkRecord ikkRecord = new IkkRecord();
                ikkRecord.TransplantId = record.RecordNumber;
                ikkRecord.TransplantLabel = record.RecordLabel;
                ikkRecord.SelfCertification = string.Empty;
                ikkRecord.BackupSampleCertification = string.Empty;
                // Append plus ToArray builds a new array on every pass, so after three records the
                // property has been replaced three times and ends with length 3.
                IkkRecordsArray = IkkRecordsArray.Append(ikkRecord).ToArray();
            }
        }

        /// <summary>
        /// Signiert die Formulare der erfassten Kontaminationskontrollen.
        /// </summary>
        protected async void SignatureSignButtonClick()
        {
            signerName = sftbSignerName?.Value;
            signaturePassword = sftbSignaturePassword?.Value;
            // Without a date nothing is signed and the dialog stays closed.
            if (!selectedDate.HasValue)
            {
                return;
            }
            // The password must be the signed-in user's signature password (UserSettings.SignaturePW).
            byte[] storedPassword = new UserSettingsManagement(HttpContextAccessor).GetCurrentUserSetting().SignaturePw;
            // A missing stored password or a wrong entry also ends without any message; a null
            // entry is checked as an empty string.
            if (storedPassword == null || !new PasswordManagement(HttpContextAccessor).VerifyPassword(signaturePassword ?? "", storedPassword))
            {
                return;
            }

            // One signature manager serves every row, while each row gets its own FormsManagement.
            var SignMngr = new SignatureManager(HttpContextAccessor);

            foreach (IkkRecord currentIkkRecord in IkkRecordsArray)
            {
                try
                {
                    var form = new FormsManagement(HttpContextAccessor);
                    Guid newFormUid;
                    int currentFormTypeId = formTypeIdWithBackupSample;
                    // Example: BackupSampleCertification "0" keeps form type 47, while "-1" or ""
                    // switches to 46.
                    if (currentIkkRecord.BackupSampleCertification == null || currentIkkRecord.BackupSampleCertification == "" || currentIkkRecord.BackupSampleCertification == "-1")
                    {
                        currentFormTypeId = formTypeIdWithoutBackupSample;
                    }
                    if (currentFormTypeId == formTypeIdWithoutBackupSample)
                    {

                        // A skipped row lands in neither the success nor the failure array.
                        if (currentIkkRecord.SelfCertification == null || currentIkkRecord.SelfCertification == "")
                        {
                            //Wenn Formular ohne RSM abgelehnt wird muss die Eigenkontrolle ausgefüllt sein.
                            //(Ablehnung mit positivem Ergebnis kommt nicht vor)
                            continue;
                        }
                    }
                    //Entitäten des Formularobjekts füllen
                    form.AddOptionalFormToRecord(currentIkkRecord.TransplantId, currentFormTypeId, out newFormUid);
                    string contentString = "";
                    // Example: self-check "0" and backup medium "1" give Eigenkontrolle "0"
                    // followed by Rückstellmediumkontrolle "1", closed with }]}. Without a backup
                    // medium, the object closes right after Eigenkontrolle.
                    contentString = contentString + "{\"panels\":[{\"PanelName\":\" InterneKontaminationskontrolle\"," +
                                    "\"Datum\":\"" + selectedDate.Value.ToString("yyyy-MM-dd") + "\"," +
                                    "\"Eigenkontrolle\":\"" + currentIkkRecord.SelfCertification + "\"";
                    if (currentFormTypeId == formTypeIdWithBackupSample)
                    {
                        contentString = contentString + ",\"Rückstellmediumkontrolle\":\"" + currentIkkRecord.BackupSampleCertification + "\"";
                    }
                    contentString = contentString + "}]}";

                    // The content is stored under the new form UID with status Saved, and only
                    // then is that same UID signed with the name typed into the text box.
                    FormDatum formDatum = form.UpdateForm(newFormUid, (int)EnrollmentStatus.Saved, contentString, false);
                    //Signierung des Formulars 
                    SignMngr.SignForm(newFormUid, "Kontaminationskontrolle automatisch signiert bei Batch-Eingabe", signerName);

                    //Speicherung des erfolgreichen Datensatzes
                    IkkRecordsArraySuccess = IkkRecordsArraySuccess.Append(currentIkkRecord).ToArray();
                }
                catch (Exception)
                {
                    //Speicherung des fehlerhaften Datensatzes
                    IkkRecordsArrayFailure = IkkRecordsArrayFailure.Append(currentIkkRecord).ToArray();
                }

                //Anzeige des Dialogfensters
                showCompletionDialog = true;
            }

        }

        /// <summary>
        /// Wird ausgeführt, wenn eine Reihe im Grid ausgewählt wird.
        /// </summary>
        /// <param name="args">Event-Argumente der ausgewählten Reihe.</param>
        /// <returns>Ein Task, die anderen Funktionen simultan ausführt.</returns>
        protected async Task OnIkkGridRowSelected(RowSelectEventArgs<IkkRecord> args)
        {
            // Selecting a row opens it for editing so its dropdowns can be changed.
            await IkkGrid.StartEditAsync();
        }

        protected void OnIkkSelfCertificationChanged(IkkRecord _ikkrecord, int newIndex)
        {
            // Looks the row up by TransplantId so the change lands on the stored object; with no
            // match FirstOrDefault returns null and the assignment throws.
            IkkRecord currentEditingRecord = IkkRecordsArray.Where(r => r.TransplantId == _ikkrecord.TransplantId).FirstOrDefault();
            // An index outside 0 to 2 throws.
            currentEditingRecord.SelfCertification = SelfCertifyValue[newIndex].ID;
        }
        protected void OnIkkBackupSampleCertificationChanged(IkkRecord _ikkrecord, int newIndex)
        {
            IkkRecord currentEditingRecord = IkkRecordsArray.Where(r => r.TransplantId == _ikkrecord.TransplantId).FirstOrDefault();
            // Valid indexes are 0 to 3; index 3 stores "-1", which the sign handler treats as
            // having no backup medium.
            currentEditingRecord.BackupSampleCertification = RsmSelfCertifyValue[newIndex].ID;
        }
        /// <summary>
        /// Leert die gespeicherten Datensätze, setzt die Datumsanzeige zurück auf heute und schließt das Dialogfenster.
        /// </summary>
        /// <param name="args">Mouse-Event-Argumente.</param>
        /// <returns>Ein Task, die anderen Funktionen simultan ausführt.</returns>
        protected async Task OnIkkProcessCompleteConfirmButtonClick(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {

            // Emptying must come before the reload because LoadIkkRecords appends to this array.
            IkkRecordsArray = Array.Empty<IkkRecord>();
            IkkRecordsArraySuccess = Array.Empty<IkkRecord>();
            IkkRecordsArrayFailure = Array.Empty<IkkRecord>();
            signerName = "";
            signaturePassword = "";
            selectedDate = DateTime.Today;

            // LoadIkkRecords contains no await, so the rows are refilled before StateHasChanged
            // runs.
            LoadIkkRecords();

            StateHasChanged();

            showCompletionDialog = false;
        }
    }
    /// <summary>
    /// One grid row: record number and label plus the two chosen list IDs, kept as strings and
    /// empty until picked.
    /// </summary>
    public class IkkRecord
    {
        public Int64 TransplantId { get; set; }
        public string TransplantLabel { get; set; }
        public string SelfCertification { get; set; }
        public string BackupSampleCertification { get; set; }

    }
    /// <summary>
    /// Dropdown entry: ID is the value written into the form content, and Text is its label.
    /// </summary>
    public class IkkListItem
    {
        public string ID { get; set; }
        public string Text { get; set; }

    }
}
