/*
 * Drives the allocation page: an open tab pairs a waiting surgery with a graft not yet allocated,
 * and an allocated tab shows existing pairs and removes them. OnInitialized creates the management
 * objects, then LoadLists reads the waiting list, the allocations and the unallocated grafts and
 * clears every selection. Row-select handlers fill the selected records that the preview methods
 * and button states read; doAllocationAction adds a Matching row and RemoveSelectedMatching
 * deletes one, each followed by LoadLists so both tabs show the change. Page load, searches,
 * allocations, removals and their cancellations write audit events through AllocLog.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.TissueServer.TissueServerAuditingClassLibrary.ExternalDb_Logging;
using Syncfusion.Blazor.Grids;
using Navigations = Syncfusion.Blazor.Navigations;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Matching
{
    using FormsManagement = PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry.FormsManagement;
    using Matching = PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.Matching;

    /// <summary>
    /// Loading, selection, previews, allocation and its removal. An allocation is a Matching row of
    /// a waiting surgery and a graft.
    /// </summary>
    public partial class MathingMainPage2
    {
        /// <summary>The graft record type (RecordManagementRepository.CloseAndAdvanced); its variants share the GUID.</summary>
        private static readonly Guid TransplantatRecordTypeGuid = new Guid("3671B3AE-46F7-49E8-80F1-48ECB2FBBBD8");

        /// <summary>
        /// Audit event numbers of the page. They sit beside the page's hard-coded 1008, 1009 and
        /// 1021.
        /// </summary>
        private enum AllocAuditEvent
        {
            /// <summary>
            /// Each value is cast to int and written as the audit event id, so changing one changes
            /// what the log records.
            /// </summary>
            Aufruf = 1000,
            OpSuche = 1006,
            TPSuche = 1007,
            ButtonAllokieren = 1010,
            Alloc = 1011,
            ZuweisungEntfernen = 1012,
            ZuweisungEntfernenStart = 1013,
            ZuweisungEntfernenAbbruch = 1014,
            HHVerwerfen = 1015,
            ZuweisungHHDefect = 1016,
            ZuweisungHHDefectAbbruch = 1017,
            OpSucheClick = 1019,
            TPSucheClick = 1020
        }

        protected override void OnInitialized()
        {
            cdbalmgmt = new CorneaDb01_AuditLogManagement(HttpContextAccessor);
            rtmgmt = new RecordTypeManagement(HttpContextAccessor);
            rmgmt = new RecordManagement(HttpContextAccessor);
            fslmgmt = new FormSelectionListManagement(HttpContextAccessor);
            fslimgmt = new FormSelectionListItemManagement(HttpContextAccessor);
            umgmt = new UserManagement(HttpContextAccessor);
            rsvmgmt = new RecordStatusManagement(HttpContextAccessor);
            uatmgmt = new UserAccountTypeManagement(HttpContextAccessor);
            ftmgmt = new FormTypeManagement(HttpContextAccessor);
            fmgmt = new FormsManagement(HttpContextAccessor);
            // Stays true until the first waiting-list row is selected.
            OpIsInitialPageLoad = true;
            // LoadLists needs rmgmt from above, and AllocLog needs cdbalmgmt.
            LoadLists();
            AllocLog(AllocAuditEvent.Aufruf, "AllocAufruf", "");
        }

        /// <summary>
        /// The waiting list, the allocations and the grafts not allocated yet; no row is selected.
        /// </summary>
        protected void LoadLists()
        {
            AllRecordsOfTypeWaitlist = new EntityManagement<WarteListeKomplett>(HttpContextAccessor).RetrieveAll();
            AllMatchingRecords = new EntityManagement<MatchingsWithDetail>(HttpContextAccessor).RetrieveAll();
            // Grafts are dropped by RecordNumber when any Matching row names them as
            // TransplantatRecordId, e.g. Matching rows with graft ids 5 and 9 hide grafts 5 and 9
            // from the open tab.
            var allocated = AllMatchingRecords.Select(m => m.TransplantatRecordId).ToHashSet();
            AllRecordsOfTypeTransplantant = rmgmt.GetRecordByRecordType(TransplantatRecordTypeGuid).Where(r => !allocated.Contains(r.RecordNumber)).ToList();
            // Reloaded rows may differ from those selected before, so both indices go to -1 and
            // every selection is cleared, with the allocation-tab buttons disabled.
            selectedOPGridIndex = -1;
            selectedAllocRecordIndex = -1;
            ClearOpenSelection();
            ClearAllocSelection();
        }

        private void ClearOpenSelection()
        {
            selectedWaitListRecord = null;
            SelectedOPRecord = null;
            SelectedRecipientRecord = null;
            // Clearing the open tab includes the graft choice.
            ClearTransplantSelection();
        }

        private void ClearTransplantSelection()
        {
            selectedTransplant = null;
            SelectedTransplantatRecord = null;
            SelectedTransplantatSpenderRelationRecord = null;
        }

        private void ClearAllocSelection()
        {
            selectedMatching = null;
            selectedSurgeryAlloc = null;
            selectedRecipientAlloc = null;
            selectedTransplantAlloc = null;
            allocationButtondisabled = true;
            allocationButtonPDFdisabled = true;
        }

        private void AllocLog(AllocAuditEvent eventId, string resource, string detail)
        {
            // A fresh AuditLogInformation for each event, and a new Guid is passed each call, so
            // no detail carries over between events.
            ali = new AuditLogInformation();
            ali.InformationDetail = detail;
            ali._logSourceName = "MatchingManagement";
            cdbalmgmt.AddAuditLogEvent((int)eventId, LogEventSeverity.Information, resource, ali, "", Guid.NewGuid(), null);
        }

        #region open tab: waiting list and grafts

        protected void OpRecordSelected(RowSelectEventArgs<WarteListeKomplett> args)
        {
            selectedWaitListRecord = args.Data;
            SelectedOPRecord = rmgmt.GetRecord(args.Data.OpRecordUniqueIdentifier);
            // Both records are looked up by their unique identifiers on every selection; the
            // previews render from them.
            SelectedRecipientRecord = rmgmt.GetRecord(args.Data.EmpfRecordUniqueIdentifier);
            showOPPreviewPane = true;
            OpIsInitialPageLoad = false;
        }

        protected void OpRecordDeselected(RowDeselectEventArgs<WarteListeKomplett> args)
        {
            selectedWaitListRecord = null;
            SelectedOPRecord = null;
            SelectedRecipientRecord = null;
            showOPPreviewPane = false;
        }

        protected void TransplantSelected(RowSelectEventArgs<Record> args)
        {
            selectedTransplant = args.Data;
            SelectedTransplantatRecord = args.Data;
            // A graft without an associated record has no donor record; an allocation made then
            // stores donor id 0.
            SelectedTransplantatSpenderRelationRecord = args.Data.AssociatedRecordGuid == null ? null : rmgmt.GetRecord(args.Data.AssociatedRecordGuid.Value);
        }

        protected void TransplantDeselected(RowDeselectEventArgs<Record> args) => ClearTransplantSelection();

        /// <summary>Search of the waiting list from its box; a search the button runs is logged there.</summary>
        protected async Task OpSearch()
        {
            await sfgridOPRecords.SearchAsync(OPSearchTerm);
            // The button handler raises this flag around its own search, so while it runs this
            // handler adds no keydown event 1006; the button logs event 1019 itself.
            if (!isSearchOPClickEvent)
                AllocLog(AllocAuditEvent.OpSuche, "AllocOpOffenSuche", " " + OPSearchTerm + " (onkeydown)");
        }

        protected async Task OnClickOpSearch(MouseEventArgs args)
        {
            isSearchOPClickEvent = true;
            await sfgridOPRecords.SearchAsync(OPSearchTerm);
            AllocLog(AllocAuditEvent.OpSucheClick, "AllocOpOffenSuche", " " + OPSearchTerm);
            // Reset after logging so later searches from the box are logged again.
            isSearchOPClickEvent = false;
        }

        protected async Task TransplantSearch()
        {
            await sfgridTransplantatRecords.SearchAsync(TransplantatSearchTerm);
            // Same flag scheme as the waiting-list search, with events 1007 and 1020.
            if (!isSearchTPClickEvent)
                AllocLog(AllocAuditEvent.TPSuche, "AllocTPOffenSuche", " " + TransplantatSearchTerm + " (onkeydown)");
        }

        protected async Task OnClickTransplantatSearch(MouseEventArgs args)
        {
            isSearchTPClickEvent = true;
            await sfgridTransplantatRecords.SearchAsync(TransplantatSearchTerm);
            AllocLog(AllocAuditEvent.TPSucheClick, "AllocTPOffenSuche", " " + TransplantatSearchTerm);
            isSearchTPClickEvent = false;
        }

        protected MarkupString GetPatientPreview() => Preview(SelectedRecipientRecord);

        protected MarkupString GetSurgeryPreview() => Preview(SelectedOPRecord);

        protected MarkupString GetTransplantPreview() => Preview(selectedTransplant);

        /// <summary>The record's preview (template 98), or the request to pick an entry.</summary>
        private MarkupString Preview(Record record)
        {
            if (record == null)
                return new MarkupString("Bitte wählen Sie einen Eintrag aus der Liste aus.");
            return new MarkupString(new DataPreviewRenderer(HttpContextAccessor).GetRenderedOutput(98, record.RecordNumber));
        }

        /// <summary>
        /// Allocation needs both a waiting-list row and a graft; either one missing disables the
        /// button.
        /// </summary>
        protected bool GetAllocationButtonDisabledState() => selectedWaitListRecord == null || selectedTransplant == null;

        /// <summary>
        /// Only an enabled button gets the e-success class.
        /// </summary>
        protected string GetCssClassForAllocationButton() => GetAllocationButtonDisabledState() ? "" : "e-success";

        /// <summary>
        /// Writes the Matching row of the selected surgery and graft, with the graft's donor and the
        /// surgery's waiting time, and reloads the lists.
        /// </summary>
        protected void doAllocationAction(MouseEventArgs args)
        {
            // Logged before the check, so a press without both selections is still recorded as
            // event 1010.
            AllocLog(AllocAuditEvent.ButtonAllokieren, "AllocButtonAllokieren", "");
            if (GetAllocationButtonDisabledState())
                return;
            // The row takes the surgery's OpRecordNumber, the graft's RecordNumber, the donor's
            // RecordNumber or 0, the current user's id and the waiting time at this moment.
            new EntityManagement<Matching>(HttpContextAccessor).Add(new Matching
            {
                OprecordId = selectedWaitListRecord.OpRecordNumber,
                TransplantatRecordId = selectedTransplant.RecordNumber,
                SpenderRecordId = SelectedTransplantatSpenderRelationRecord?.RecordNumber ?? 0,
                ShortCutCreatedAt = DateTime.Now,
                ShortcutCreatedBy = umgmt.GetUserIdByHttpName(HttpContextAccessor.HttpContext?.User.Identity?.Name),
                WaitingTimeDays = selectedWaitListRecord.WaitingTime
            });
            // With no surgery date the parentheses stay empty.
            AllocLog(AllocAuditEvent.Alloc, "AllocAlloc", " OP " + selectedWaitListRecord.OpRecordLabel + " (" + dtSurgeryDate?.ToShortDateString() + "), Transplantat " + selectedTransplant.RecordLabel);
            allocationComplete = true;
            // Reloading removes the graft from the open list, since a Matching row now names it,
            // and clears the selections.
            LoadLists();
        }

        #endregion

        #region allocated tab

        protected void AllocSelected(RowSelectEventArgs<MatchingsWithDetail> args)
        {
            selectedMatching = args.Data;
            // A null identifier leaves that record null, and its preview then asks for a list
            // entry.
            selectedSurgeryAlloc = args.Data.OpRecordUniqueIdentifier == null ? null : rmgmt.GetRecord(args.Data.OpRecordUniqueIdentifier.Value);
            selectedRecipientAlloc = args.Data.EmpfRecordUniqueIdentifier == null ? null : rmgmt.GetRecord(args.Data.EmpfRecordUniqueIdentifier.Value);
            selectedTransplantAlloc = args.Data.TrRecordUniqueIdentifier == null ? null : rmgmt.GetRecord(args.Data.TrRecordUniqueIdentifier.Value);
            allocationButtondisabled = false;
            allocationButtonPDFdisabled = false;
        }

        protected void AllocDeselected(RowDeselectEventArgs<MatchingsWithDetail> args) => ClearAllocSelection();

        protected MarkupString GetPatientPreviewAlloc() => Preview(selectedRecipientAlloc);

        protected MarkupString GetSurgeryPreviewAlloc() => Preview(selectedSurgeryAlloc);

        protected MarkupString GetTransplantPreviewAlloc() => Preview(selectedTransplantAlloc);

        /// <summary>
        /// The removal buttons open their confirmation dialogs; the graft form is printed
        /// (MatchingMainPage2.Print.cs).
        /// </summary>
        protected async Task MatchingToolbarClicked(Navigations.ClickEventArgs args)
        {
            // Every toolbar item needs a selected allocation; without one a click does nothing and
            // nothing is logged.
            if (selectedMatching == null)
                return;
            switch (args.Item.Id)
            {
                case "RemoveMatching":
                    AllocLog(AllocAuditEvent.ZuweisungEntfernen, "AllocZuweisungEntfernen", "");
                    // Only opens the confirmation; the row is deleted by DeAllocButtonClick.
                    VisibilityDeAlloc = true;
                    break;
                case "RemoveMatchingHHDefect":
                    AllocLog(AllocAuditEvent.HHVerwerfen, "AllocHHVerwerfen", "");
                    // Opens the defect confirmation; DeAllocButtonClickHHDefect deletes the row.
                    VisibilityDeAllocHHDefect = true;
                    break;
                case "PrintTransplantatForm":
                    await PrintTransplantatForm();
                    break;
            }
        }

        protected void DeAllocButtonClick()
        {
            VisibilityDeAlloc = false;
            // The confirmed removal, logged as event 1013 with the surgery and graft labels.
            RemoveSelectedMatching(AllocAuditEvent.ZuweisungEntfernenStart, "AllocZuweisungEntfernenStart");
        }

        protected void DeAllocButtonCancelClick()
        {
            VisibilityDeAlloc = false;
            AllocLog(AllocAuditEvent.ZuweisungEntfernenAbbruch, "AllocZuweisungEntfernenAbbruch", "");
        }

        protected void DeAllocButtonClickHHDefect()
        {
            VisibilityDeAllocHHDefect = false;
            // Same removal as DeAllocButtonClick, logged as event 1016 instead.
            RemoveSelectedMatching(AllocAuditEvent.ZuweisungHHDefect, "AllocZuweisungHHDefect");
        }

        protected void DeAllocButtonCancelClickHHDefect()
        {
            VisibilityDeAllocHHDefect = false;
            AllocLog(AllocAuditEvent.ZuweisungHHDefectAbbruch, "AllocZuweisungHHDefectAbbruch", "");
        }

        /// <summary>Deletes the selected Matching row and reloads the lists.</summary>
        private void RemoveSelectedMatching(AllocAuditEvent eventId, string resource)
        {
            if (selectedMatching == null)
                return;
            // Deletes by key alone: only MatchingId is set on the row passed in.
            new EntityManagement<Matching>(HttpContextAccessor).Delete(new Matching { MatchingId = selectedMatching.MatchingId });
            // Must come before LoadLists, which clears selectedMatching that supplies these
            // labels.
            AllocLog(eventId, resource, " OP " + selectedMatching.OpRecordLabel + ", Transplantat " + selectedMatching.TrRecordLabel);
            LoadLists();
        }

        #endregion
    }
}
