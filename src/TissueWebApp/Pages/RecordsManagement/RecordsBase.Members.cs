/*
 * Holds the shared state of the records page and its list logic: the listed record type, its
 * lookups, the grid's query, filters and column settings, and the toolbar dispatch between list,
 * new record and opened record. Loading starts in OnParametersSetAsync when the query-string id
 * changes: lookups are read, the column layout parsed, stored filters and the user's column
 * settings read, and the list built. Stored widths and filters wait as pending values and are put
 * on the grid in OnAfterRenderAsync, once the grid exists. settingModuleName keys both, so it must
 * be set before they are read or stored.
 */
using System.Xml;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Config;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Misc;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Matching;
using PelleNia.TissueServer.TissueServerAuditingClassLibrary.ExternalDb_Logging;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Layouts;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    /// <summary>
    /// The state, lookups, component references and handlers of the records page that its other
    /// parts use: the list of one record type (/records?id=&lt;record type GUID&gt;), a new record
    /// and an opened record.
    /// </summary>
    public partial class RecordsBase : ComponentBase
    {
        /// <summary>The list shows at most this many records; more give the count warning.</summary>
        protected const int MaxRecordsShown = 1000;

        [Inject]
        protected IHttpContextAccessor HttpContextAccessor { get; set; }

        /// <summary>
        /// Read from the query string parameter id; OnParametersSetAsync reloads the page when it
        /// changes.
        /// </summary>
        [Parameter]
        [SupplyParameterFromQuery(Name = "id")]
        public Guid? RecordTypeId { get; set; }

        // ---- page state ----
        protected int pageStatus = (int)PageStatusEnum.list;
        protected string OperationName;
        protected string activeFormName;
        protected bool isSideNavMenuClicked;
        protected string siteName;
        protected string sitesetting;
        protected string selectedLabelPrint;
        protected bool searchButtonClicked;
        protected bool internalfilterApplied;
        protected bool searchApplied;
        protected string settingModuleName;
        protected string RecordSearchTerm;
        /// <summary>
        /// Search query the grid applies; a query with no conditions shows every loaded record.
        /// </summary>
        protected Syncfusion.Blazor.Data.Query GridQuery = new Syncfusion.Blazor.Data.Query();
        protected string gridLoadedVisibiltyValue = "hidden";
        protected bool showRecordCountWarning;
        protected int selectedRowIndexRecords = -1;
        protected string[] _searchableFileds = { "RecordLabel", "TypeRecordId", "RecordLabelText1", "RecordLabelText2", "RecordLabelText3", "RecordLabelText4" };
        protected Syncfusion.Blazor.Grids.SortDirection SoertDirection = Syncfusion.Blazor.Grids.SortDirection.Ascending;
        protected Dictionary<string, string> foundCols;
        /// <summary>
        /// The listed type's column layout; an empty document when the type has none.
        /// </summary>
        protected XmlDocument GridCustomColumns = new XmlDocument();

        // ---- lookups and data ----
        protected List<RecordFilter> RecordFilters = new List<RecordFilter>();
        /// <summary>
        /// Filters whose status lists decide which records load; empty means all records of the
        /// type.
        /// </summary>
        protected List<RecordFilter> selectedRecordFilterValues = new List<RecordFilter>();
        /// <summary>
        /// Set when one named filter is chosen from the menu; cleared when single statuses are
        /// toggled.
        /// </summary>
        protected RecordFilter selectedFilter;
        protected string selectedFilterName;
        protected List<RecordStatusValue> RecordStatusValues = new List<RecordStatusValue>();
        /// <summary>
        /// At most MaxRecordsShown records of the listed type, highest RecordNumber first.
        /// </summary>
        protected List<Record> AllRecordsOfType;
        protected List<Record> AllRecordsOfSpenders;
        protected List<RecordType> AllRecordTypes = new List<RecordType>();
        protected RecordType SelectedRecordType;
        protected Record SelectedRecord;
        protected Record SelectedTransplantatRecord;
        protected Record SelectedTransplantatSpenderRelationRecord;
        protected MatchingDataObject matchingDataObject = new MatchingDataObject();
        protected AllocatedMatchingRecordObject selectedSpenderTransplantatCorrelation = new AllocatedMatchingRecordObject();
        /// <summary>
        /// The grid's current view in order, used to step to the previous or next record.
        /// </summary>
        protected List<RecordIndexed> recordsForTurnPageIndexed = new List<RecordIndexed>();
        protected int currentRecordIndex;
        protected bool showPreviewPane;
        protected RecordHtmlTemplate RecordHtmlTemplate2;
        protected List<FormDatum> AllFormsOfRecord;
        protected List<FormType> AllFormTypes = new List<FormType>();
        protected List<RecordFormMembership> RecordTypeFormTypeMemberships = new List<RecordFormMembership>();
        protected List<FormSelectionList> FormSelectionLists = new List<FormSelectionList>();
        protected List<FormSelectionListItem> FormSelectionListItems = new List<FormSelectionListItem>();
        protected List<SdvCheckStatus> AllActiveSdvCheckStatusForForm = new List<SdvCheckStatus>();
        protected FormType SelectedFormType;
        protected XmlDocument formSpecToLoad;
        protected FormDatum SelectedForm;
        protected int SelectedFormsstackIndex = -1;
        protected bool FormisEditable;
        protected FormValidationSummary[] SelectedRecordFormValidationSummary;
        protected List<UploadType> SelectedFormRequiredAttachments;
        protected List<FormAttachment> attachmentsToSelectedForm = new List<FormAttachment>();
        protected List<SignatureReason> SelectedFormRequiredSignature;
        protected List<FormSignature> signaturesInSelectedForm = new List<FormSignature>();
        protected List<SignatureReason> signatureReasons = new List<SignatureReason>();
        protected List<UploadType> uploadTypes = new List<UploadType>();
        protected List<ManualQuery> manualQueriesOfSelectedForm = new List<ManualQuery>();
        protected string formAttchmentToDeleteFileName;
        protected IEnumerable<PdfGeneration> pdfGenConfigs = new List<PdfGeneration>();
        protected bool printPDFdisabled, printReleaseVisible, printReleasedisabled, printViroloyVisible, fieldValueComparisonButtonVisible, PrintLabelButtonVisible, isPdfMenuForDUS;
        protected bool NewQueryVisible, VisibilityBlockingErrorsMessage, VisibilityRecordErrorsMessage, VisibilitySignatureMessage, VisibilityFileUpload, VisibilityDeleteAttachmentDialog, VisibilityDeleteDialog, showAppeasement;
        protected string SelectedQueryFieldName;

        // ---- managers ----
        protected SearchManagement smgmt;
        protected InternalFilterManagement ifmgmt;
        protected CorneaDb01_AuditLogManagement cdbalmgmt;
        protected AuditLogInformation ali;

        // ---- component references ----
        protected SfButton btnPrevRecord, btnNextRecord, Search;
        protected SfGrid<Record> sfgridRecords;
        protected SfDropDownButton ddbSubRecords, ddlFilters, OptionalFormMenu, PdfMenu;
        protected SfTextBox SearchBox, sftbNewQueryText, sftbSignerName, sftbSignaturePassword;
        protected FormsControl enrollmentForm, formToEdit;
        protected ToolbarItem OpenFormButton, DeleteFormButton;
        protected SfGrid<FormDatum> sfGridForms;
        protected SfGrid<FormAttachment> sfgridFormAttachments;
        protected SfDashboardLayout dashboardRecord;
        protected SfDropDownList<string, SignatureReason> sftbSignatureReason;
        protected SfDropDownList<string, UploadType> ddlUploadTypes;
        protected SfUploader attachmentUploader;
        protected SfDialog appeasementDialog;

        /// <summary>
        /// Record type id the page last loaded, so repeated parameter sets with the same id do
        /// nothing.
        /// </summary>
        private Guid? loadedRecordTypeId;

        #region lifecycle and list

        protected override async Task OnParametersSetAsync()
        {
            // Without an id nothing loads; the id is stored before loading, so a later call with
            // the same id returns at once.
            if (RecordTypeId == null || RecordTypeId == loadedRecordTypeId)
                return;
            loadedRecordTypeId = RecordTypeId;

            cdbalmgmt = new CorneaDb01_AuditLogManagement(HttpContextAccessor);
            smgmt = new SearchManagement(HttpContextAccessor);
            ifmgmt = new InternalFilterManagement(HttpContextAccessor);
            // The site's customization: the system settings of these names.
            var customization = new Helper.CustomizationHelper();
            siteName = customization.GetStringSetting(nameof(siteName));
            sitesetting = customization.GetStringSetting(nameof(sitesetting));
            // A fixed comparison of the site setting chooses which PDF menu variant the page uses.
            isPdfMenuForDUS = sitesetting == "DUS";
            var recordTypeManagement = new RecordTypeManagement(HttpContextAccessor);
            AllRecordTypes = recordTypeManagement.RetrieveAll();
            // When no type has this GUID, loading stops here and the lookups and list keep their
            // earlier content.
            SelectedRecordType = ListedRecordType();
            if (SelectedRecordType == null)
                return;

            AllFormTypes = new EntityManagement<FormType>(HttpContextAccessor).RetrieveAll();
            RecordTypeFormTypeMemberships = new EntityManagement<RecordFormMembership>(HttpContextAccessor).RetrieveAll();
            FormSelectionLists = new EntityManagement<FormSelectionList>(HttpContextAccessor).RetrieveAll();
            FormSelectionListItems = new EntityManagement<FormSelectionListItem>(HttpContextAccessor).RetrieveAll();
            RecordStatusValues = new EntityManagement<RecordStatusValue>(HttpContextAccessor).RetrieveAll();
            pdfGenConfigs = new PdfGenerationConfigManagement(HttpContextAccessor).GetAllPdfGenerationConfigsForRecordType(SelectedRecordType.RecordTypeId);
            // Key of this list in the user's stored filters and widths; it has to be set before
            // LoadRecordFilters below, which reads the stored column settings under it.
            settingModuleName = "Records_" + SelectedRecordType.RecordTypeGuid;

            GridCustomColumns = new XmlDocument();
            if (!string.IsNullOrWhiteSpace(SelectedRecordType.CustomGridLayout))
                GridCustomColumns.LoadXml(SelectedRecordType.CustomGridLayout);
            // Everything tied to the previous type is reset, so the new list opens with no record,
            // preview, search or filter left over.
            foundCols = null;
            pageStatus = (int)PageStatusEnum.list;
            SelectedRecord = null;
            showPreviewPane = false;
            RecordSearchTerm = null;
            GridQuery = new Syncfusion.Blazor.Data.Query();
            selectedRecordFilterValues = new List<RecordFilter>();
            selectedFilter = null;
            LoadRecordFilters(true);
            await LoadRecordList();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Each pending value is taken and set to null before any await, so a render during the
            // awaits does not apply it twice. Widths are matched by header text; columns without a
            // stored width keep theirs.
            if (pendingWidths != null && sfgridRecords != null)
            {
                var widths = pendingWidths;
                pendingWidths = null;
                foreach (var column in (await sfgridRecords.GetColumnsAsync()).Where(c => widths.ContainsKey(c.HeaderText ?? "")))
                    column.Width = widths[column.HeaderText];
                await sfgridRecords.RefreshColumnsAsync();
            }
            if (pendingFilters != null && sfgridRecords != null)
            {
                var filters = pendingFilters;
                pendingFilters = null;
                // Stored filters replace the grid's filters rather than adding to them; each
                // predicate is then applied as one column filter in stored order.
                await sfgridRecords.ClearFilteringAsync();
                foreach (var p in filters)
                    await sfgridRecords.FilterByColumnAsync(p.Field, p.Operator, p.Value);
            }
        }

        /// <summary>
        /// The stored filters of the record type; on first load the default one is chosen, and the
        /// user's stored column filters and widths are set after the grid is rendered.
        /// </summary>
        protected void LoadRecordFilters(bool initial)
        {
            // Only the filters of the listed type, ordered by id.
            RecordFilters = new EntityManagement<RecordFilter>(HttpContextAccessor).RetrieveAll()
                .Where(rf => rf.RecordType == SelectedRecordType.RecordTypeId).OrderBy(rf => rf.RecordFilterId).ToList();
            if (initial)
            {
                // On first load the type's default filter, if any, is the only one chosen; without
                // one no filter is chosen and all records load.
                selectedFilter = RecordFilters.FirstOrDefault(rf => rf.IsDefaultForRecordType);
                selectedFilterName = selectedFilter?.RecordFilterDisplayName ?? "";
                if (selectedFilter != null)
                    selectedRecordFilterValues = new List<RecordFilter> { selectedFilter };
                LoadStoredColumnSettings();
            }
            else if (selectedFilter != null)
            {
                // After a reload the chosen filter is looked up again by id, so the selection
                // holds the reloaded object.
                selectedRecordFilterValues = RecordFilters.Where(rf => rf.RecordFilterId == selectedFilter.RecordFilterId).ToList();
            }
        }

        /// <summary>
        /// The records of the type whose status one of the chosen filters lists (all records when
        /// no filter is chosen).
        /// </summary>
        protected async Task LoadRecordList()
        {
            // Hidden while loading and made visible once the records are set.
            gridLoadedVisibiltyValue = "hidden";
            // Status numbers of all chosen filters together, each filter's RecordStatus being a
            // comma list. Example: "1, 2" and "3" give {1, 2, 3}; an entry that is not a number
            // becomes int.MinValue, which keeps the set non-empty but matches only a record with
            // that status.
            var statuses = selectedRecordFilterValues.SelectMany(rf => (rf.RecordStatus ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                .Select(s => int.TryParse(s, out int v) ? v : int.MinValue).ToHashSet();
            // An empty set keeps every record of the type; the highest numbers come first, so the
            // cap below keeps those.
            var records = new RecordManagement(HttpContextAccessor).GetRecordByRecordType(SelectedRecordType.RecordTypeGuid)
                .Where(r => statuses.Count == 0 || statuses.Contains(r.RecordStatus))
                .OrderByDescending(r => r.RecordNumber).ToList();
            // Example: 1,250 matching records show the warning and list the 1,000 with the highest
            // RecordNumber.
            showRecordCountWarning = records.Count > MaxRecordsShown;
            AllRecordsOfType = records.Take(MaxRecordsShown).ToList();
            gridLoadedVisibiltyValue = "visible";
            await Task.CompletedTask;
            StateHasChanged();
        }

        protected string BuildTitleString()
        {
            // pageStatus 1 shows only the type's long name; otherwise the operation goes in front,
            // and with pageStatus 3 and an open record its label is appended. Example:
            // OperationName "Edit", long name "Type A" and label "R-7" give "Edit: Type A R-7".
            if (pageStatus == 1)
                return SelectedRecordType?.RecordTypeLongName;
            string title = OperationName + ": " + SelectedRecordType?.RecordTypeLongName;
            if (pageStatus == 3 && SelectedRecord != null)
                title += " " + SelectedRecord.RecordLabel;
            return title;
        }

        protected string GetRecordStatusText(int status)
        {
            // Falls back to the number itself when no status value has this id.
            return RecordStatusValues.FirstOrDefault(v => v.RecordStatusValueId == status)?.RecordStatusText ?? status.ToString();
        }

        protected void ToggleStatus(RecordFilter filter)
        {
            // Remove returns false when the filter was not chosen, so one call toggles it in or
            // out.
            if (!selectedRecordFilterValues.Remove(filter))
                selectedRecordFilterValues.Add(filter);
            // Choosing single statuses leaves no named filter; the label lists the chosen filters
            // joined by commas.
            selectedFilter = null;
            selectedFilterName = string.Join(", ", selectedRecordFilterValues.Select(rf => rf.RecordFilterDisplayName));
            // The reload is started without waiting; LoadRecordList calls StateHasChanged itself
            // when done.
            _ = LoadRecordList();
        }

        protected async Task SelectFilter(MenuEventArgs args)
        {
            // The menu item's Id is the filter id as text; an unknown id clears the choice and
            // lists all records.
            selectedFilter = RecordFilters.FirstOrDefault(rf => rf.RecordFilterId.ToString() == args.Item.Id);
            selectedFilterName = selectedFilter?.RecordFilterDisplayName;
            selectedRecordFilterValues = selectedFilter == null ? new List<RecordFilter>() : new List<RecordFilter> { selectedFilter };
            await LoadRecordList();
        }

        /// <summary>
        /// Searches the list; the grid query is built from the term (an empty term shows all).
        /// Returns the number of records the grid then shows.
        /// </summary>
        protected async Task<int> ExecuteSearch(bool initial, bool singleTerm, string term)
        {
            searchApplied = !string.IsNullOrEmpty(term);
            // A non-empty term is turned into a query by SearchManagement for this grid; an empty
            // or null term resets to a query with no conditions.
            GridQuery = searchApplied ? smgmt.OnInputAkten2(term, sfgridRecords, false) : new Syncfusion.Blazor.Data.Query();
            StateHasChanged();
            // Yields once after StateHasChanged so the grid can render with the new query before
            // its filtered rows are counted; without a grid the count is 0.
            await Task.Yield();
            return sfgridRecords == null ? 0 : (await sfgridRecords.GetFilteredRecordsAsync(false)).Count();
        }

        protected async Task SearchEnter()
        {
            // Skipped while the search button's own search runs, so one click does not search
            // twice.
            if (!searchButtonClicked)
                await ExecuteSearch(false, true, RecordSearchTerm);
        }

        protected async Task OnRecordSearchClick(MouseEventArgs args)
        {
            searchButtonClicked = true;
            // The box's current text is used when the box exists; otherwise the last term stays.
            RecordSearchTerm = SearchBox?.Value ?? RecordSearchTerm;
            await ExecuteSearch(false, false, RecordSearchTerm);
            searchButtonClicked = false;
        }

        protected Task OnGridActionBegin(ActionEventArgs<Record> args) => Task.CompletedTask;

        protected Task OnGridActionComplete(ActionEventArgs<Record> args) => Task.CompletedTask;

        protected void Filterin(FilteringEventArgs args)
        {
            // Any column filtering hides the preview pane.
            showPreviewPane = false;
        }

        /// <summary>
        /// Keeps the grid's column filters as the user's filters of this record type.
        /// </summary>
        protected void OnFilterApplied(FilteredEventArgs args)
        {
            // No predicates are stored as an empty list under this list's key.
            StoreFilters(args.FilterPredicates ?? new List<PredicateModel<object>>());
        }

        /// <summary>The default variant of the listed type (else its first).</summary>
        private RecordType ListedRecordType() =>
            AllRecordTypes.Where(rt => rt.RecordTypeGuid == RecordTypeId).OrderByDescending(rt => rt.IsDefaultVariant).ThenBy(rt => rt.RecordTypeId).FirstOrDefault();

        protected void OnResizeStart(ResizeArgs args) { }

        /// <summary>
        /// Stores the column widths (by header) in the user's profile, under this list's module name,
        /// in the GeneralLayoutSettings that SyncHelper reads; the list restores them when loaded.
        /// </summary>
        protected async Task OnResizeStop(ResizeArgs args)
        {
            var profile = UserProfile();
            if (profile == null || sfgridRecords == null)
                return;
            // Widths are keyed by header text; DistinctBy keeps the first column of a repeated
            // header, as ToDictionary would throw on a duplicate key, and columns without a header
            // are not stored.
            var widths = (await sfgridRecords.GetColumnsAsync()).Where(c => c.HeaderText != null).DistinctBy(c => c.HeaderText).ToDictionary(c => c.HeaderText, c => c.Width);
            var all = SyncHelper.loadSyncSettings(profile.UserAccountId.ToString()) ?? new List<Dictionary<string, Dictionary<string, string>>>();
            // Any earlier entry of this list is dropped and the new one appended, so this list
            // keeps one entry while entries of other lists stay.
            all.RemoveAll(d => d.ContainsKey(settingModuleName));
            all.Add(new Dictionary<string, Dictionary<string, string>> { { settingModuleName, widths } });
            // The whole settings list is serialized back into the profile and stored.
            profile.GeneralLayoutSettings = System.Text.Json.JsonSerializer.Serialize(all);
            new UserProfileManagement(HttpContextAccessor).Update(profile.Id, profile);
        }

        /// <summary>
        /// After each binding the rows in the grid's order give the positions for stepping through
        /// the records of an opened record.
        /// </summary>
        protected async Task OndataBound(BeforeDataBoundArgs<Record> args)
        {
            // Without a grid reference the positions keep their last values.
            if (sfgridRecords == null)
                return;
            // Index i is the row's position in the current view.
            var view = await sfgridRecords.GetCurrentViewRecordsAsync();
            recordsForTurnPageIndexed = view.Select((r, i) => new RecordIndexed { IndexForPaging = i, RecordLabel = r.RecordLabel, Record = r }).ToList();
        }

        private List<PredicateModel<object>> pendingFilters;

        /// <summary>
        /// The user's stored column filters and widths of this list, set on the grid (in place of
        /// the filters it has) after it is rendered.
        /// </summary>
        private void LoadStoredColumnSettings()
        {
            // Every stored predicate list of this module is flattened into one list of filters.
            pendingFilters = ReadFilters().SelectMany(p => p).ToList();
            // Widths stored by OnResizeStop under this module name; null when no entry carries it.
            pendingWidths = SyncHelper.loadSyncSettings(UserProfile()?.UserAccountId.ToString())?.FirstOrDefault(d => d.ContainsKey(settingModuleName))?[settingModuleName];
        }

        private Dictionary<string, string> pendingWidths;

        /// <summary>
        /// Each stored entry is read by this module name.
        /// </summary>
        private List<List<PredicateModel<object>>> ReadFilters() =>
            new FilterManagement(HttpContextAccessor).ReadFilters(UserProfile(), settingModuleName).Select(d => d[settingModuleName]).ToList();

        private void StoreFilters(List<PredicateModel<object>> predicates)
        {
            var profile = UserProfile();
            if (profile == null)
                return;
            // Each predicate keeps its field and operator, its value turned into string form, with
            // null staying null.
            var entry = new Dictionary<string, List<PredicateModel<object>>> { { settingModuleName, predicates.Select(p => new PredicateModel<object> { Field = p.Field, Operator = p.Operator, Value = p.Value?.ToString() }).ToList() } };
            // A profile without an account id is stored under 0.
            new FilterManagement(HttpContextAccessor).StoreFilters(profile.UserAccountId ?? 0, System.Text.Json.JsonSerializer.Serialize(new[] { entry }));
        }

        private UserProfile UserProfile()
        {
            // The profile of the signed-in user, found by logon name; null when no account has
            // that name.
            var name = HttpContextAccessor.HttpContext?.User?.Identity?.Name;
            var user = new EntityManagement<UserAccount>(HttpContextAccessor).RetrieveAll().FirstOrDefault(u => u.LogonName == name);
            return user == null ? null : new UserProfileManagement(HttpContextAccessor).getUserProfile(user.Id);
        }

        #endregion

        #region toolbar

        protected async Task ToolbarClickHandler(Syncfusion.Blazor.Navigations.ClickEventArgs args)
        {
            switch (args.Item.Id)
            {
                // Both print items go to PrintItem with the item's id.
                case "PrintRecord":
                case "VirologyPDF":
                    await PrintItem(args.Item.Id);
                    break;
                case "NewRecord":
                    // A new record uses the first user-creatable variant of the listed type.
                    SelectedRecordType = new RecordTypeManagement(HttpContextAccessor).GetUserCreatableRecordTypeVariants(RecordTypeId.Value, true).First();
                    pageStatus = 2;
                    PrepareNewRecordForm();
                    break;
                case "OpenRecord":
                    if (sfgridRecords?.SelectedRecords.Count > 0)
                    {
                        var row = sfgridRecords.SelectedRecords.First();
                        // RowIndex is the row's position in the current view, -1 when the row is
                        // not in it.
                        await OpenRecord(new RecordDoubleClickEventArgs<Record> { RowData = row, RowIndex = recordsForTurnPageIndexed.FindIndex(r => r.Record == row) });
                    }
                    break;
                case "RefreshRecordList":
                    await LoadRecordList();
                    break;
                case "RemoveAllExcelStyleFilters":
                    await sfgridRecords.ClearFilteringAsync();
                    break;
                case "SaveNewRecordForm":
                    await SaveNewRecordForm();
                    break;
                case "CancelNewRecord":
                case "CloseRecord":
                    // Closing or cancelling clears the form, returns to the list and restores the
                    // listed type, which a new record replaced with its variant, then reloads the
                    // stored column settings and the list.
                    ClearForm();
                    SelectedRecord = null;
                    showPreviewPane = false;
                    pageStatus = 1;
                    SelectedRecordType = ListedRecordType();
                    LoadStoredColumnSettings();
                    await LoadRecordList();
                    break;
                case "AttachToNewRecord":
                    await SaveNewRecordForm();
                    // The upload dialog opens only when the save left the page with pageStatus 3.
                    if (pageStatus == 3)
                        OpenFileUpload();
                    break;
                case "FileUpload":
                    OpenFileUpload();
                    break;
                case "SignForm":
                    OpenSignatureDialog();
                    break;
                case "OpenForm":
                    OpenForm();
                    break;
                case "DeleteForm":
                    VisibilityDeleteDialog = true;
                    break;
                case "AdvanceRecord":
                    AdvanceRecord();
                    break;
                case "SaveForm":
                    await SaveForm();
                    break;
                case "CancelForm":
                    // Reopens the open form from the loaded list, falling back to the current
                    // object when it is not listed.
                    if (SelectedForm != null)
                        OpenForm(AllFormsOfRecord.FirstOrDefault(f => f.FormInstanceGuid == SelectedForm.FormInstanceGuid) ?? SelectedForm);
                    break;
            }
            // Every toolbar action ends with a render.
            StateHasChanged();
        }

        #endregion
    }

    /// <summary>
    /// A record with its position in the list as the grid shows it.
    /// </summary>
    public class RecordIndexed
    {
        /// <summary>
        /// Zero-based position in the grid's current view.
        /// </summary>
        public int IndexForPaging { get; set; }
        public string RecordLabel { get; set; }
        public Record Record { get; set; }
    }

    /// <summary>
    /// ID and Text of a signature reason as declared in a form description.
    /// </summary>
    public class SignatureReason
    {
        public string ID { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// ID and Text of an upload type as declared in a form description.
    /// </summary>
    public class UploadType
    {
        public string ID { get; set; }
        public string Text { get; set; }
    }
}
