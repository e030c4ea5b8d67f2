/*
 * Sets up the recipient page for one record type. On initialization it creates the management
 * helpers, reads the four comment permissions, loads the records of the type whose GUID is
 * RecordTypeId, and loads the surgery records whose AssociatedRecordGuid points at one of those
 * records. A surgery id passed in the query can be preselected. PreviewRecord selects a recipient:
 * it narrows the surgeries to that recipient, drops a surgery selection that no longer belongs,
 * and reloads the comments; initialization and RestoreButtonClick both go through it. The search,
 * filter and width helpers read the user's stored settings under settingModuleName
 * (settingModuleNameOP for the surgery grid) and apply them to the grids. Blazor runs
 * OnInitializedAsync first, and it creates the managers the other members call.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Permission;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Misc;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.TissueServer.TissueServerAuditingClassLibrary.ExternalDb_Logging;
using Syncfusion.Blazor.Grids;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    using FormsManagement = PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry.FormsManagement;

    /// <summary>
    /// The loading and the members the recipients' logic calls: recipients of the record type
    /// /recordsem?id=&lt;GUID&gt; names, their surgeries (the records that belong to them), the
    /// user's stored filters, search and column widths, and the comments of the selected recipient.
    /// </summary>
    public partial class RecordsBaseEm
    {
        /// <summary>
        /// When set, RestoreButtonClick stores through this manager; when null, each restore builds
        /// a new CommentManagement.
        /// </summary>
        protected CommentManagement privateCmgmt;

        /// <summary>The editor's text as last taken into patientComment.</summary>
        protected string typedComment;

        protected override async Task OnInitializedAsync()
        {
            // Each manager is built from the current HTTP context; the search manager also gets
            // the module name that keys this page's stored search.
            cdbalmgmt = new CorneaDb01_AuditLogManagement(HttpContextAccessor);
            smgmt = new SearchManagement(HttpContextAccessor) { _settingModuleName = settingModuleName };
            filmgmt = new FilterManagement(HttpContextAccessor);
            umgmt = new UserManagement(HttpContextAccessor);
            upmgmt = new UserProfileManagement(HttpContextAccessor);
            commentMgmt = new CommentManagement(HttpContextAccessor, AuthorizationService);
            rmgmt = new RecordManagement(HttpContextAccessor);
            fmgmt = new FormsManagement(HttpContextAccessor);
            rsvmgmt = new RecordStatusManagement(HttpContextAccessor);
            rtmgmt = new RecordTypeManagement(HttpContextAccessor);

            // The four comment flags are evaluated once per initialization against the signed-in
            // user taken from the authentication state.
            var user = (await AuthState).User;
            _canViewComments = (await AuthorizationService.AuthorizeAsync(user, Permissions.Comments.View)).Succeeded;
            _canEditComments = (await AuthorizationService.AuthorizeAsync(user, Permissions.Comments.Edit)).Succeeded;
            _canDeleteComments = (await AuthorizationService.AuthorizeAsync(user, Permissions.Comments.Delete)).Succeeded;
            _canRestoreComments = (await AuthorizationService.AuthorizeAsync(user, Permissions.Comments.Restore)).Succeeded;

            AllRecordTypes = rtmgmt.RetrieveAll();
            // If several record types carry this GUID, OrderByDescending on IsDefaultVariant puts
            // the default variant first (true sorts before false). An unknown GUID leaves
            // SelectedRecordType null and the recipient list empty.
            SelectedRecordType = AllRecordTypes.Where(rt => rt.RecordTypeGuid == RecordTypeId).OrderByDescending(rt => rt.IsDefaultVariant).FirstOrDefault();
            // Newest recipients first: RecordNumber descending, e.g. 12, 11, 7.
            AllRecordsOfType = SelectedRecordType == null ? new List<Record>() : rmgmt.GetRecordByRecordType(SelectedRecordType.RecordTypeGuid).OrderByDescending(r => r.RecordNumber).ToList();
            // The GUIDs are cast to Guid? so they compare directly with the nullable
            // AssociatedRecordGuid in the next line; the set keeps each lookup cheap while every
            // record is scanned.
            var recipients = AllRecordsOfType.Select(r => (Guid?)r.RecordUniqueIdentifier).ToHashSet();
            AllRecordsOfTypeSurgeryUnEdited = rmgmt.RetrieveAll().Where(r => recipients.Contains(r.AssociatedRecordGuid)).ToList();
            // The surgery record type is read from the first surgery found, matching its
            // RecordType against RecordTypeId; with no surgeries it stays null.
            SurgeryRecordType = AllRecordTypes.FirstOrDefault(rt => rt.RecordTypeId == AllRecordsOfTypeSurgeryUnEdited.FirstOrDefault()?.RecordType);
            // Starts empty, so the surgery grid shows nothing until a recipient is selected.
            AllRecordsOfTypeSurgery = new List<Record>();

            // An id that matches no loaded surgery is ignored, and the page opens with no
            // selection.
            if (QueryPassedSurgeryId.HasValue)
            {
                var surgery = AllRecordsOfTypeSurgeryUnEdited.FirstOrDefault(r => r.RecordUniqueIdentifier == QueryPassedSurgeryId);
                if (surgery != null)
                {
                    // The surgery's AssociatedRecordGuid is its recipient. .Value cannot fail
                    // here, because the surgery passed the recipients set, which holds only
                    // non-null GUIDs.
                    await PreviewRecord(surgery.AssociatedRecordGuid.Value);
                    SelectedRecordSurgery = surgery;
                }
            }
        }

        /// <summary>
        /// Selects the recipient: its surgeries, its comments and the previews.
        /// </summary>
        protected async Task PreviewRecord(Guid recordGuid)
        {
            // Falls back to loading the record directly when the GUID is not among the loaded
            // recipients. IndexOf then yields -1 whenever the selected record is not one of the
            // list's elements.
            SelectedRecord = AllRecordsOfType.FirstOrDefault(r => r.RecordUniqueIdentifier == recordGuid) ?? rmgmt.GetRecord(recordGuid);
            selectedRowIndexRecipients = AllRecordsOfType.IndexOf(SelectedRecord);
            AllRecordsOfTypeSurgery = AllRecordsOfTypeSurgeryUnEdited.Where(r => r.AssociatedRecordGuid == recordGuid).ToList();
            // Keeps a selected surgery only while it belongs to this recipient, so switching
            // recipients clears the surgery selection.
            if (!AllRecordsOfTypeSurgery.Contains(SelectedRecordSurgery))
                SelectedRecordSurgery = null;
            showPreviewPane = true;
            // Comments are reloaded before StateHasChanged, so one render shows the recipient, its
            // surgeries and its comments together.
            await PreviewComments();
            StateHasChanged();
        }

        /// <summary>A key typed in the comment editor autosaves the editor's text.</summary>
        protected void observeKeyboardInput(KeyboardEventArgs kea)
        {
            // Both fields take the editor's value, or an empty string when there is no editor or
            // no value, so OnCommentChanged is never passed null.
            patientComment = typedComment = EditorRef?.Value ?? "";
            OnCommentChanged(patientComment);
        }

        /// <summary>
        /// Shows the selected comment again (the restore dialog's OK), stores it and writes the
        /// audit event.
        /// </summary>
        protected async Task RestoreButtonClick()
        {
            // The buffer is searched by the comment identifier as a string. The dialog is closed
            // before the checks, so it also closes when nothing can be restored.
            var cob = commentsBuffer.FirstOrDefault(o => o.KommtarIdentifier == CommentIdentifier.ToString());
            VisibilityRestoreComment = false;
            if (cob == null || SelectedRecord == null)
                return;
            // The flag is changed in commentsBuffer, and the whole buffer is then handed to
            // setEntryStatusComment together with the recipient's record number.
            cob.IsDeletedEntryRemovedFromDisplay = false;
            var cmgmt = privateCmgmt ?? new CommentManagement(HttpContextAccessor, AuthorizationService);
            // The manager receives the recipient's number, GUID and type through a
            // WarteListeKomplett before it stores.
            cmgmt._SelectedRecordWzlBuffer = new WarteListeKomplett { EmpfRecordNumber = SelectedRecord.RecordNumber, EmpfRecordUniqueIdentifier = SelectedRecord.RecordUniqueIdentifier, EmpfRecordType = SelectedRecord.RecordType };
            cmgmt.setEntryStatusComment(commentsBuffer, SelectedRecord.RecordNumber);
            // Reselecting the same recipient reloads its surgeries and comments, so the list
            // reflects the restored entry.
            await PreviewRecord(SelectedRecord.RecordUniqueIdentifier);

            // The audit entry names the comment identifier and is logged against the recipient's
            // record number with a new GUID.
            ali = new AuditLogInformation { InformationDetail = "KommentarIdentifier: " + cob.KommtarIdentifier, _logSourceName = "Record", RecordNumber = SelectedRecord.RecordNumber.ToString() };
            cdbalmgmt.AddAuditLogEvent((int)AuditEvent.RECORD_COMMENT_EMPFAENGER_RESTORED, LogEventSeverity.Information, "RestoreCommentEmpfaenger", ali, "", Guid.NewGuid(), null);
        }

        /// <summary>Shows or hides the deleted comments in the list.</summary>
        protected async Task IncludeDeletedCommentsClick()
        {
            // Written as != true, so false (or null, for a nullable flag) becomes true and true
            // becomes false.
            includeDetedEntriesInCommentsList = includeDetedEntriesInCommentsList != true;
            // The label names what the next click does: hide deleted entries while they are shown,
            // otherwise show all.
            buttontext = includeDetedEntriesInCommentsList == true ? "gelöschte Einträge ausblenden" : "alle Einträge anzeigen";
            await PreviewComments();
        }

        /// <summary>
        /// Runs the search on the recipient grid; the first search of the page takes the user's
        /// stored one, later ones are stored. singleTerm searches the first word only. Returns the
        /// number of recipients shown.
        /// </summary>
        protected async Task<int> ExecuteSearch(bool initial, bool singleTerm, string term)
        {
            // The first search ignores the passed term and uses the stored one. It also writes
            // that term into RecordSearchTerm, so the search box shows it.
            if (initial)
                RecordSearchTerm = term = GetSearchString();
            if (singleTerm)
                term = (term ?? "").Split(' ')[0];
            searchApplied = !string.IsNullOrEmpty(term);
            // The last argument is false for the initial search and also while smgmt.isPageLoad is
            // set.
            GridQuery = smgmt.OnInputAkten2(term ?? "", sfgridRecords, !initial && !smgmt.isPageLoad);
            StateHasChanged();
            // Yields once after StateHasChanged, so the render with the new query can run before
            // the rows are counted.
            await Task.Yield();
            // Without a grid reference the count is 0; otherwise it is the number of rows the
            // grid's current filtering leaves.
            return sfgridRecords == null ? 0 : (await sfgridRecords.GetFilteredRecordsAsync(false)).Count();
        }

        protected string GetSearchString()
        {
            // The first stored setting with a search text for this module wins; with none the
            // search string is empty.
            return allFoundSearchSettings.Select(d => d.GetValueOrDefault(settingModuleName)?.SearchText).FirstOrDefault(t => t != null) ?? "";
        }

        private void StoreFilters(string json)
        {
            // Without a user profile, the filters are stored under user id 0.
            filmgmt.StoreFilters(UProf?.UserAccountId ?? 0, json);
        }

        private List<Dictionary<string, List<PredicateModel<object>>>> ReadFilters()
        {
            return filmgmt.ReadFilters(UProf, settingModuleName);
        }

        /// <summary>The stored filters of the recipient grid, put on its columns.</summary>
        private async Task applyFilters()
        {
            // The previous foundFilterSetting is kept when no stored entry names this module.
            foundFilterSetting = allfoundFilterSettings.FirstOrDefault(d => d.ContainsKey(settingModuleName)) ?? foundFilterSetting;
            // Nothing is applied before the grid exists, or when the module has no stored
            // predicate list.
            if (sfgridRecords == null || !foundFilterSetting.TryGetValue(settingModuleName, out var stored) || stored == null)
                return;
            // Loops over a copy of the stored list, awaiting one column filter at a time in stored
            // order.
            foreach (var p in stored.ToList())
                await sfgridRecords.FilterByColumnAsync(p.Field, p.Operator, p.Value);
        }

        private List<Dictionary<string, Dictionary<string, string>>> ReadSettings(int userId)
        {
            // The settings are looked up by the user id as text.
            return SyncHelper.loadSyncSettings(userId.ToString());
        }

        /// <summary>The stored column widths (header to width) of the recipient grid.</summary>
        private Task applySizesFromUserProfileSetting(List<Dictionary<string, Dictionary<string, string>>> settings)
        {
            // As with the filters, a missing entry keeps the previous dictionaries. The work is
            // synchronous, and a completed task is returned.
            StoredSettings = settings.FirstOrDefault(d => d.ContainsKey(settingModuleName)) ?? StoredSettings;
            storedWidths = StoredSettings.GetValueOrDefault(settingModuleName) ?? storedWidths;
            return Task.CompletedTask;
        }

        private Task applySizesFromUserProfileSettingOP(List<Dictionary<string, Dictionary<string, string>>> settings)
        {
            // The same lookup for the surgery grid, under settingModuleNameOP.
            StoredSettingsOP = settings.FirstOrDefault(d => d.ContainsKey(settingModuleNameOP)) ?? StoredSettingsOP;
            storedWidthsOP = StoredSettingsOP.GetValueOrDefault(settingModuleNameOP) ?? storedWidthsOP;
            return Task.CompletedTask;
        }

        /// <summary>The width stored for the column of this header, in the recipient (or surgery) grid.</summary>
        protected string ColumnWidth(string header, bool surgery = false)
        {
            // A null header is looked up as "", and a header with no stored width returns null.
            return (surgery ? storedWidthsOP : storedWidths).GetValueOrDefault(header ?? "");
        }
    }
}
