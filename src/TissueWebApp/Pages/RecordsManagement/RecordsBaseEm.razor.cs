/*
 * Holds the page state of a records-management Blazor component guarded by the
 * Permissions.Records.View policy, and carries out the deletion of a record comment. Its fields
 * keep the injected services, the Syncfusion grid and editor references, the selected record and
 * form, the record and form lists, the management helpers and the flags that show or hide dialogs.
 * JavaScript calls the [JSInvokable] methods to choose a comment and open the delete or restore
 * dialog. DeleteButtonClick then reads the chosen CommentIdentifier and SelectedRecord to flag
 * that comment in the shared comment buffer as removed from display. It then saves the buffer
 * through CommentManagement, reloads the record preview and writes an audit log event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Microsoft.AspNetCore.Http;
using Syncfusion.Blazor.SplitButtons;
using PelleNia.Tissue.TissueServer.TissueWebApp.Services;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using Microsoft.Extensions.Localization;
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.RichTextEditor;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Logic;

using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.DropDowns;

using Syncfusion.Blazor.Layouts;
using Microsoft.AspNetCore.Mvc;
using Syncfusion.Blazor;
using Microsoft.AspNetCore.Http.Extensions;
using Syncfusion.Blazor.Inputs;
using PelleNia.TissueServer.TissueServerAuditingClassLibrary.ExternalDb_Logging;
using System.Text;
using System.Security.Claims;
using Syncfusion.Base;
using Syncfusion.Blazor.Navigations;
using Microsoft.AspNetCore.Routing.Matching;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    [Microsoft.AspNetCore.Authorization.Authorize(Policy = "Permissions.Records.View")]
    public partial class RecordsBaseEm : ComponentBase
    {

        protected AuthenticationState authState;
        [Inject]
        protected IHttpContextAccessor HttpContextAccessor { get; set; }
        [Inject]
        protected IStringLocalizer<StringResources> StrRec { get; set; }

        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject]
        protected IIdentityService IdentityService { get; set; }

        [Inject]
        protected IJSRuntime JsRuntime { get; set; }

        [Inject]
        protected AuthenticationStateProvider AuthenticationStateProvider { get; set; }

        [Inject]
        protected Microsoft.AspNetCore.Authorization.IAuthorizationService AuthorizationService { get; set; }

        [Inject]
        protected NavigationManager NavManager { get; set; }
        [Inject] private IJSRuntime JS { get; set; }

        protected SfButton sfBtnSwitchMainView;
        protected SfButton sfBtnSwitchToPatView;
        protected Syncfusion.Blazor.Navigations.ToolbarItem OpenFormButton { get; set; }
        /// <summary>
        /// Syncfusion grid references for the record list, the surgery lists, the forms of a record
        /// and the manual queries; each is typed to the row model it displays.
        /// </summary>
        protected SfGrid<Record> sfgridRecords { get; set; }
        protected SfGrid<Record> sfgridSurgeries { get; set; }
        protected SfGrid<Record> sfgridSurgeriesWaitlist { get; set; }
        protected SfGrid<FormDatum> sfGridForms { get; set; }
        protected SfGrid<ManualQuery> sfQueryList { get; set; }

        protected SfDropDownButton OptionalFormMenu { get; set; }
        protected FormsControl enrollmentForm { get; set; }
        protected FormsControl formToEdit { get; set; }

        protected SfTextBox sftbSignerName { get; set; }
        protected SfTextBox sftbSignaturePassword { get; set; }
        protected SfDropDownList<string, SignatureReason> sftbSignatureReason { get; set; }


        /// <summary>
        /// XML document that the code keeps next to the record grid; the surgery grid has its own
        /// in GridCustomColumnsSurgery.
        /// </summary>
        protected System.Xml.XmlDocument GridCustomColumns { get; set; }

        protected List<SettingsSystem> AllSettingsSystem { get; set; }
        protected List<Record> AllRecordsOfType { get; set; }
        protected List<Record> AllRecordsOfTypeSurgery { get; set; }
        protected List<Record> AllRecordsOfTypeSurgeryUnEdited { get; set; }
        protected List<Record> AllRecordsOfTypeWaitlist { get; set; }
        protected List<RecordType> AllRecordTypes { get; set; }

        protected List<SignatureReason> signatureReasons { get; set; }
        protected List<FormSignature> signaturesInSelectedForm { get; set; }

        protected List<UploadType> uploadTypes { get; set; }
        protected RecordType SelectedRecordType { get; set; }
        protected Record SelectedRecord { get; set; }
        protected FormType SelectedFormType { get; set; }
        protected FormDatum SelectedForm { get; set; }
        protected List<UploadType> SelectedFormRequiredAttachments { get; set; }
        protected List<SignatureReason> SelectedFormRequiredSignature { get; set; }
        protected TissueServerClassLibrary.Logic.FormValidationSummary[] SelectedRecordFormValidationSummary { get; set; }

        public bool printPDFdisabled { get; set; } = false;

        protected List<FormDatum> AllFormsOfRecord { get; set; }

        protected List<ManualQuery> AllManualQueryForForm { get; set; }
        protected List<FormType> AllFormTypes { get; set; }

        protected List<RecordFormMembership> RecordTypeFormTypeMemberships { get; set; }

        protected List<FormSelectionList> FormSelectionLists { get; set; }
        protected List<FormSelectionListItem> FormSelectionListItems { get; set; }

        protected List<RecordStatusValue> RecordStatusValues { get; set; }

        protected List<UserAccount> UserAccounts { get; set; }

        protected List<ManualQuery> SelectedFieldQueries { get; set; }

        protected SfDashboardLayout dashboardRecord { get; set; }
        protected System.Xml.XmlDocument formSpecToLoad { get; set; }
        protected RecordHtmlTemplate RecordHtmlTemplate { get; set; }
        protected RecordHtmlTemplate RecordHtmlTemplate2 { get; set; }
        protected FormHtmlTemplate FormHtmlTemplate { get; set; }

        /// <summary>
        /// Bound from the "id" query-string parameter of the page URL; it stays null when the URL
        /// has no such parameter.
        /// </summary>
        [Parameter]
        [Microsoft.AspNetCore.Components.SupplyParameterFromQuery(Name = "id")]
        public Guid? RecordTypeId { get; set; }

        /// <summary>
        /// Bound from the "surgeryid" query-string parameter; it is null when that parameter is
        /// absent.
        /// </summary>
        [Parameter]
        [Microsoft.AspNetCore.Components.SupplyParameterFromQuery(Name = "surgeryid")]
        public Guid? QueryPassedSurgeryId { get; set; }


        /// <summary>
        /// Bound from the "formid" query-string parameter; it is null when that parameter is
        /// absent.
        /// </summary>
        [Parameter]
        [Microsoft.AspNetCore.Components.SupplyParameterFromQuery(Name = "formid")]
        public Guid? SelectedFormId { get; set; }


        public string RecordSearchTerm { get; set; }
        protected SfButton SearchButton { get; set; }
        protected SfTextBox SearchBox { get; set; }

        /// <summary>
        /// Data-access helpers for forms, records, record statuses and record types.
        /// </summary>
        protected PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry.FormsManagement fmgmt { get; set; }
        protected PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry.RecordManagement rmgmt { get; set; }
        protected PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry.RecordStatusManagement rsvmgmt { get; set; }
        protected PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry.RecordTypeManagement rtmgmt { get; set; }

        protected FormsControl surgeryForm { get; set; }
        protected FormDatum SelectedFormSurgery { get; set; }
        protected Record SelectedRecordSurgery { get; set; }
        protected FormType SelectedFormTypeSurgery { get; set; }
        protected System.Xml.XmlDocument formSpecToLoadSurgery { get; set; }
        protected RecordHtmlTemplate RecordHtmlTemplateSurgery2 { get; set; }
        protected List<FormDatum> AllFormsOfRecordSurgery { get; set; }
        protected List<FormDatum> AllFormsOfRecordSurgeryUnEdited { get; set; }
        protected RecordType SurgeryRecordType { get; set; }

        protected int selectedOPStatus { get; set; }
        public List<StatusChangeDDL> lStatusChange { set; get; }
        public SfDropDownList<int, StatusChangeDDL> ddlStatChange { get; set; }

        protected System.Xml.XmlDocument GridCustomColumnsSurgery { get; set; }

        protected List<RecordStatusHelper> lRecordStats { get; set; }

        protected int originalRecordStatus { get; set; }

        protected List<RecordFilter> RecordFilters { get; set; }

        protected SfDropDownButton ddlFilters { get; set; }
        protected RecordFilter selectedFilter { get; set; }

        protected CommentManagement commentMgmt { get; set; }
        protected bool? includeDetedEntriesInCommentsList { get; set; }


        protected bool showRecordCountWarning { get; set; }

        protected UserProfileManagement upmgmt { get; set; }

        private string columnWidth { get; set; }

        private UserProfile UProf { get; set; }

        private UserAccount uac { get; set; }

        protected UserManagement umgmt { get; set; }

        private bool hasRenderd { get; set; }

        protected bool showPreviewPane;
        protected bool formProcessing;
        protected bool VisibilityBlockingErrorsMessage;
        protected bool VisibilityRecordErrorsMessage;
        protected bool VisibilitySignatureMessage;
        protected bool VisibilityFileUpload;
        protected bool VisibilityDelete { get; set; }
        protected bool recordHasErrors;
        protected bool recordHasBlockingErrors;
        protected bool useOKlikeCancelForEmpfDeletionWithErrors { get; set; } = false;
        protected string SelectedQueryFieldName;

        protected List<SdvCheckStatus> AllActiveSdvCheckStatusForFormSurgery;

        /// <summary>
        /// A DotNetObjectReference to this component is what JavaScript needs in order to call the
        /// [JSInvokable] comment methods below.
        /// </summary>
        private Microsoft.JSInterop.DotNetObjectReference<RecordsBaseEm> dotNetRefDeleteComment;

        protected bool VisibilityDeleteForm;
        protected bool VisibilityDuplicate;
        protected bool VisibilityChangeStatus;
        protected bool VisibilityDeleteComment;
        protected bool VisibilityRestoreComment;
        protected bool searchButtonClicked;
        /// <summary>
        /// Cleared by includeCommentEditorKeyInputObserver, so keyboard input in the comment editor
        /// is never treated as a manual save.
        /// </summary>
        private bool isManualSave = false;

        protected bool _canDeleteComments;
        protected bool _canRestoreComments;
        protected bool _canViewComments;
        protected bool _canEditComments;
        protected MarkupString EmpfDuplicationMessageMarkup;
        protected bool NewQueryVisible;
        protected SfTextBox sftbNewQueryText;
        protected SfTextBox sftbNewQueryTextAddition;
        protected ManualQuery selectedQuery;
        protected List<SdvCheckStatus> AllActiveSdvCheckStatusForForm;

        private RecordFilter currentlyActiveInternalFilter { get; set; }

        private SearchManagement smgmt { get; set; }

        protected bool searchApplied { get; set; } = false;
        protected bool filterApplied { get; set; } = false;

        protected FilterManagement filmgmt { get; set; }

        /// <summary>
        /// Comment objects used while a comment is being edited and auto-saved.
        /// </summary>
        protected Kommentare zuloeschendervorEdit { get; set; }
        protected Kommentare CurrentEditingObjectForAutoSave { get; set; }

        protected int kommentarindex { get; set; }
        protected string currentEditTextForAutoSave { get; set; }
        private bool isInManualSaveProcess { get; set; }

        protected Hashtable htSortedComments { get; set; }
        protected int CommentElementsCounter { get; set; }
        protected StringBuilder sbComments { get; set; }
        protected panels thePanel { get; set; }
        protected string datumEdit { get; set; }
        protected string anwenderEdit { get; set; }

        protected SfRichTextEditor CommentDisplayTextboxRef;
        protected SfRichTextEditor EditorRef;
        protected SfButton sfBtnSaveComents;
        protected SfButton sfBtnIncludeDeletedComents;

        protected bool VisibilityEmptyCommentDialog { get; set; }
        protected bool deleteItemFromCollectionAfterSaving { get; set; } = false;

        protected Record bufferRecordForWLSwitch { get; set; }
        protected bool useSingleSearchTermGlobal { get; set; }
        protected int pkIdx { get; set; }
        private RecordFilter RecFilterForSearchOverWrite { get; set; }

        /// <summary>
        /// Called from JavaScript with a numeric comment id. It stores the id in CommentId and
        /// opens the delete dialog. DeleteButtonClick reads CommentIdentifier, not CommentId.
        /// </summary>
        [JSInvokable]
        public async Task _triggerCommentDeletion(int id)
        {
            CommentId = id;
            VisibilityDeleteComment = true;
            // JavaScript interop calls do not re-render the component by themselves, so
            // StateHasChanged is needed to show the dialog.
            StateHasChanged();
        }
        /// <summary>
        /// Called from JavaScript with the comment's GUID. This value is the one DeleteButtonClick
        /// later uses to find the comment in commentsBuffer.
        /// </summary>
        [JSInvokable]
        public async Task triggerCommentDeletion(Guid guid)
        {
            CommentIdentifier = guid;
            VisibilityDeleteComment = true;
            StateHasChanged();
        }
        /// <summary>
        /// Called from JavaScript to choose a comment by GUID and open the restore dialog instead
        /// of the delete dialog.
        /// </summary>
        [JSInvokable]
        public async Task triggerCommentRestore(Guid guid)
        {
            CommentIdentifier = guid;
            VisibilityRestoreComment = true;
            StateHasChanged();
        }

        protected bool? CommentInIdleClearedByUser { get; set; }
        /// <summary>
        /// CommentId is set only by _triggerCommentDeletion. CommentIdentifier is set by
        /// triggerCommentDeletion and triggerCommentRestore, and DeleteButtonClick matches it
        /// against KommtarIdentifier.
        /// </summary>
        protected int CommentId { get; set; }
        protected Guid CommentIdentifier { get; set; }

        protected bool CommentViewSelectorDisabled { get; set; }


        /// <summary>
        /// Called from JavaScript on key input in the comment editor. It re-renders, marks the
        /// pending change as not a manual save and passes the key event on to observeKeyboardInput.
        /// </summary>
        [JSInvokable]
        public async Task includeCommentEditorKeyInputObserver(KeyboardEventArgs kea)
        {
            StateHasChanged();
            // Set before observeKeyboardInput runs, so that method sees the input as a non-manual
            // save.
            isManualSave = false;
            observeKeyboardInput(kea);

        }

        /// <summary>
        /// Audit-log helper that DeleteButtonClick uses to record each comment deletion.
        /// </summary>
        protected CorneaDb01_AuditLogManagement cdbalmgmt { get; set; }

        protected AuditLogInformation ali { get; set; }

        /// <summary>
        /// Authentication state cascaded from an enclosing authorization component.
        /// </summary>
        [CascadingParameter]
        protected Task<AuthenticationState> AuthState { get; set; }

        /// <summary>
        /// Runs once the user confirms the delete dialog. Precondition: CommentIdentifier has been
        /// set by triggerCommentDeletion and matches an entry in commentsBuffer, and SelectedRecord
        /// is set. The comment is not removed from the buffer for good; it is flagged
        /// IsDeletedEntryRemovedFromDisplay and saved back.
        /// </summary>
        protected async void DeleteButtonClick()
        {
            var smgmt = new RecordManagement(HttpContextAccessor);
            var cmgmt = new CommentManagement(HttpContextAccessor, AuthorizationService);
            // A CommentManagement already held in privateCmgmt takes the place of the fresh
            // instance, so its buffers and settings are used for this deletion.
            if (privateCmgmt != null) cmgmt = privateCmgmt;

            // When the manager is set to update entries that have no comment identifier, its
            // buffer of such older entries becomes the working buffer, and the lookup below
            // searches that buffer.
            if (cmgmt.doUpdateOnEmptyKommentarIdentifier)
            {
                commentsBuffer = cmgmt._commentsBufferForOldEntriesWOKommentarIdentifier;
            }
            // FirstOrDefault takes the first entry whose KommtarIdentifier equals the GUID in
            // string form; if several entries share it, only that first one is changed.
            var oldcob = commentsBuffer.Where(o => o.KommtarIdentifier == CommentIdentifier.ToString()).FirstOrDefault();
            var newcob = new Kommentare();

            var rBuff = smgmt.RetrieveAll().Where(o => o.RecordUniqueIdentifier.ToString() == oldcob.SelectedRecordGuid).FirstOrDefault();
            // The audit details come from comparing the stored comment with a newly constructed
            // Kommentare, before the deletion flag is set.
            var auditresult = Helper.ObjectComparer.GetChangedProperties<Kommentare>(oldcob, newcob, true, false);

            // From here on newcob and oldcob point to the same object, so setting the flag below
            // changes the buffered comment itself.
            newcob = oldcob;

            newcob.IsDeletedEntryRemovedFromDisplay = true;
            var newcobSelectedRecordGuid = Guid.Parse(newcob.SelectedRecordGuid);

            // Removing and adding the same object moves the comment to the end of the buffer while
            // it keeps the new flag.
            commentsBuffer.Remove(oldcob);
            commentsBuffer.Add(newcob);
            // Holds the selected record's number, unique identifier and type. It is handed to the
            // comment manager before setEntryStatusComment runs, so that call has the record
            // context.
            var mrec = new WarteListeKomplett();

            mrec.EmpfRecordNumber = SelectedRecord.RecordNumber;
            mrec.EmpfRecordUniqueIdentifier = SelectedRecord.RecordUniqueIdentifier;
            mrec.EmpfRecordType = SelectedRecord.RecordType;

            cmgmt._SelectedRecordWzlBuffer = mrec;
            // Saves the updated comment buffer for the selected record number.
            cmgmt.setEntryStatusComment(commentsBuffer, SelectedRecord.RecordNumber);

            // Deleted entries are excluded before the preview reloads, so the removed comment no
            // longer appears in the refreshed list.
            includeDetedEntriesInCommentsList = false;
            await PreviewRecord(newcobSelectedRecordGuid);

            // Closes the delete dialog once the reload has finished and resets the list label and
            // the deleted-entries flag.
            VisibilityDeleteComment = false;
            buttontext = "alle Einträge anzeigen";
            includeDetedEntriesInCommentsList = false;

            // The detail array has one slot per changed property. For example, with two
            // differences the array has length 2 and each slot holds "name: value". With none it
            // is empty, and the loop is skipped.
            int i2 = 0;
            ali = new AuditLogInformation();
            ali.InformationDetails = new string[i2 + auditresult.Count()];
            if (auditresult.Count() > 0)
            {

                foreach (var f in auditresult)
                {
                    ali.InformationDetails[i2] = f.propertyName + ": " + f.propertyValue;
                    i2++;
                }
            }
            // The single detail line names the deleted comment by its identifier.
            ali.InformationDetail = "KommentarIdentifier: " + oldcob.KommtarIdentifier;
            ali._logSourceName = "Record";

            // Logs the deletion as an Information event with a new GUID, after the buffer has been
            // saved and the preview refreshed.
            cdbalmgmt.AddAuditLogEvent((int)AuditEvent.RECORD_COMMENT_EMPFAENGER_DELETED, LogEventSeverity.Information, "DeleteCommentEmpfaenger", ali, "", Guid.NewGuid(), null);
        }

    }
}
