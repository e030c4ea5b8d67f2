/*
 * Code-behind state and event handlers for the Blazor page routed at /allokation, which shows
 * waiting-list entries, records and matchings in Syncfusion grids inside tabs and dashboards. The
 * handlers shown write audit entries through cdbalmgmt: searches on the matched-records grid and
 * tab switches. Each entry is built in a new AuditLogInformation stored in the shared ali field.
 * The keyboard search and the button search run the same grid search but log under different event
 * ids, and the isSearchMatchedClickEvent flag decides which path logs. Form values for a record
 * are read on demand through GetFormDataPoint.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Popups;
using PelleNia.Tissue.TissueServer.TissueWebApp.Helper;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Layouts;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages;
using PelleNia.Tissue.TissueServer.TissueWebApp.Services;
using PelleNia.TissueServer.TissueServerAuditingClassLibrary.ExternalDb_Logging;
using Syncfusion.Blazor.Calendars;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Matching
{
    using FormsManagement = PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry.FormsManagement;

    [Route("/allokation")]
    public partial class MathingMainPage2 : ComponentBase
    {
        protected SfDialog appeasementDialog;
        /// <summary>
        /// Handed to a new DataPointExtractionHelper on every GetFormDataPoint call.
        /// </summary>
        [Inject] protected IHttpContextAccessor HttpContextAccessor { get; set; }
        [Inject] protected IIdentityService IdentityService { get; set; }
        [Inject] protected IJSRuntime JsRuntime { get; set; }
        protected PdfHelper2 phelp2 { get; set; }
        protected int selectedMatchingStatusPage { get; set; }
        protected bool showOPPreviewPane { get; set; }
        protected int selectedOPGridIndex { get; set; }
        protected WarteListeKomplett selectedWaitListRecord { get; set; }
        protected Record selectedTransplant { get; set; }
        public string OPSearchTerm { get; set; }
        public string TransplantatSearchTerm { get; set; }
        protected bool allocationComplete { get; set; }
        protected bool VisibilityDeAlloc { get; set; }
        protected bool VisibilityDeAllocHHDefect { get; set; }
        protected Record selectedTransplantAlloc { get; set; }
        protected Record selectedSurgeryAlloc { get; set; }
        protected Record selectedRecipientAlloc { get; set; }
        protected MatchingsWithDetail selectedMatching { get; set; }
        protected int selectedAllocRecordIndex { get; set; }
        protected List<WarteListeKomplett> AllRecordsOfTypeWaitlist { get; set; }
        protected List<Record> AllRecordsOfTypeTransplantant { get; set; }
        protected List<MatchingsWithDetail> AllMatchingRecords { get; set; }
        protected SfTab sfTabMain { get; set; }
        protected SfDashboardLayout dashboardMatching { get; set; }
        protected SfDashboardLayout dashboardAllocations { get; set; }
        protected SfGrid<WarteListeKomplett> sfgridOPRecords { get; set; }
        protected SfGrid<Record> sfgridTransplantatRecords { get; set; }
        /// <summary>
        /// Target grid of both AllocSearch and OnClickMatchingSearch; both search it with
        /// MatchedSearchTerm.
        /// </summary>
        protected SfGrid<MatchingsWithDetail> sfgridMatchedRecords { get; set; }
        protected SfTextBox OPSearchBox { get; set; }
        protected SfButton SearchOp { get; set; }
        protected SfTextBox TransSearchBox { get; set; }
        protected SfButton SearchTrans { get; set; }
        protected SfDateTimePicker<DateTime?> SurgeryDateForAlloc { get; set; }
        protected DateTime? dtSurgeryDate { get; set; }
        /// <summary>
        /// Read by both search paths. It is passed to the grid and also copied verbatim into the
        /// audit entry.
        /// </summary>
        public string MatchedSearchTerm { get; set; }
        protected SfTextBox MatchingSearchBox { get; set; }
        public List<TissueServerDataAccess.Models.FormDatum> AllFormsinDB { get; set; }
        protected List<FormDatum> AllFormsOfRecord { get; set; }
        protected RecordTypeManagement rtmgmt { get; set; }
        protected RecordManagement rmgmt { get; set; }
        protected FormSelectionListManagement fslmgmt { get; set; }
        protected FormSelectionListItemManagement fslimgmt { get; set; }
        protected List<FormSelectionList> FormSelectionLists { get; set; }
        protected List<FormSelectionListItem> FormSelectionListItems { get; set; }
        protected List<RecordStatusValue> RecordStatusValues { get; set; }
        protected List<UserAccount> UserAccounts { get; set; }
        protected UserManagement umgmt { get; set; }
        protected RecordStatusManagement rsvmgmt { get; set; }
        protected UserAccountTypeManagement uatmgmt { get; set; }
        protected List<FormType> AllFormTypes { get; set; }
        protected FormTypeManagement ftmgmt { get; set; }
        public List<Record> AllRecords { get; set; }
        protected Record SelectedRecipientRecord { get; set; }
        protected Record SelectedOPRecord { get; set; }
        protected Record SelectedTransplantatRecord { get; set; }
        protected Record SelectedTransplantatSpenderRelationRecord { get; set; }
        private List<FormDatum> FormDataOfSpender { get; set; } 
        private List<FormDatum> FormDataOfTransplantat { get; set; } 
        private List<FormDatum> FormDataOfOP { get; set; } 
        private List<FormDatum> FormDataOfRecipient { get; set; } 
        [Inject] private IJSRuntime JS { get; set; }
        public bool allocationButtondisabled { get; set; }
        public bool allocationButtonPDFdisabled { get; set; }
        protected SfButton SearchMatch { get; set; }
        protected string UI_PDFRequestResponse { get; set; } = "";
        protected bool pdfEnabled { get; set; } = false;
        [Inject] protected NavigationManager NavManager { get; set; }
        protected HtmlToPdfHelper h2p { get; set; }
        /// <summary>
        /// Every audit entry written here goes through this object. It must be set before a search
        /// or tab event runs, or AddAuditLogEvent is called on null.
        /// </summary>
        protected CorneaDb01_AuditLogManagement cdbalmgmt { get; set; }
        /// <summary>
        /// Shared by all logging handlers and replaced with a new instance before each entry, so
        /// details from an earlier event never carry over.
        /// </summary>
        protected AuditLogInformation ali { get; set; }
        protected bool OpIsInitialPageLoad { get; set; }
        protected bool isSearchOPClickEvent { get; set; }
        protected bool isSearchTPClickEvent { get; set; }
        /// <summary>
        /// True only while OnClickMatchingSearch is running. AllocSearch reads it to decide whether
        /// to write its own 1008 entry.
        /// </summary>
        protected bool isSearchMatchedClickEvent { get; set; }
        protected bool showAppeasement { get; set; }
        private FormsManagement fmgmt { get; set; }

        /// <summary>
        /// Keyboard-driven search of the matched-records grid. It filters the grid first and then,
        /// unless a click search set the flag, logs the term.
        /// </summary>
        protected async Task AllocSearch()
        {
            await sfgridMatchedRecords.SearchAsync(MatchedSearchTerm);
            // When the flag is set, the click handler writes its own 1021 entry, so this path
            // writes nothing.
            if (!isSearchMatchedClickEvent)
            {
                ali = new AuditLogInformation();
                // Two slots: the search term, then the " (onkeydown)" marker. For a term "abc",
                // the details read "abc" and " (onkeydown)".
                ali.InformationDetails = new string[2];
                ali.InformationDetails[0] = MatchedSearchTerm;
                ali.InformationDetails[1] = " (onkeydown)";
                ali._logSourceName = "MatchingManagement";
                // Id 1008 marks the key path and 1021 the click path. Both use the same event
                // name, "AllocZugewiesenSuche", and source "MatchingManagement".
                cdbalmgmt.AddAuditLogEvent(1008,
                                           LogEventSeverity.Information,
                                           "AllocZugewiesenSuche",
                                           ali,
                                           "",
                                           Guid.NewGuid(),
                                           null);
            }
            // Cleared on every exit, so the next keystroke search logs again even if a click
            // search had set the flag.
            isSearchMatchedClickEvent = false;
        }

        /// <summary>
        /// Sets the flag before anything is awaited and clears it at the end. That way an
        /// AllocSearch call triggered during this search sees it and skips its own log entry. This
        /// path always writes an entry with event id 1021.
        /// </summary>
        public async Task OnClickMatchingSearch(MouseEventArgs args)
        {
            isSearchMatchedClickEvent = true;
            // The grid search is awaited before logging, so the entry is written only after
            // SearchAsync completes. If it throws, no entry is written and the flag stays true.
            await sfgridMatchedRecords.SearchAsync(MatchedSearchTerm);
            ali = new AuditLogInformation();
            // Unlike the key path, the term goes into the single InformationDetail field with no
            // marker.
            ali.InformationDetail = MatchedSearchTerm;
            ali._logSourceName = "MatchingManagement";
            cdbalmgmt.AddAuditLogEvent(1021,
                                        LogEventSeverity.Information,
                                        "AllocZugewiesenSuche",
                                        ali,
                                        "",
                                        Guid.NewGuid(),
                                        null);
            isSearchMatchedClickEvent = false;
        }

        /// <summary>
        /// Reads one element value, elmId, from the form of type formtype on the record recGuid. A
        /// new DataPointExtractionHelper is built per call from the HTTP context accessor, and its
        /// result is returned unchanged.
        /// </summary>
        protected string GetFormDataPoint(Guid recGuid, int formtype, string elmId)
        {
            string ret = "";
            DataPointExtractionHelper dph = new DataPointExtractionHelper(HttpContextAccessor);
            ret = dph.GetFormDataPoint(recGuid, formtype, elmId);
            return ret;
        }

        /// <summary>
        /// Logs which tab of the main SfTab was chosen, under event id 1009. No await occurs, so
        /// the entry is written before the handler returns.
        /// </summary>
        protected async void OnTabSelected(SelectEventArgs args)
        {
            ali = new AuditLogInformation();
            // Index 0 maps to " Offen" and 1 to " Zugewiesen". For example, choosing the second
            // tab gives SelectedIndex 1 and the detail " Zugewiesen". Any other index leaves
            // InformationDetail as a new AuditLogInformation has it, and the entry is still
            // written.
            if (args.SelectedIndex == 0)
            {
                ali.InformationDetail = " Offen";
            }
            if (args.SelectedIndex == 1)
            {
                ali.InformationDetail = " Zugewiesen";
            }
            ali._logSourceName = "MatchingManagement";
            cdbalmgmt.AddAuditLogEvent(1009,
                                        LogEventSeverity.Information,
                                        "AllocTabSelected",
                                        ali,
                                        "",
                                        Guid.NewGuid(),
                                        null);
        }
    }
}
