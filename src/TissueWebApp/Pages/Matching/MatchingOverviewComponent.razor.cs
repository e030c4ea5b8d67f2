/*
 * Runs a Blazor matching page that lists recipient (OP) records, transplantat records and their
 * matchings in three Syncfusion grids, and shows a preview pane for the selected record. A grid
 * click goes through PreviewOPRecord, PreviewTransplantatRecord or PreviewMatchingRecord into REST
 * calls for record details and form data; the returned JSON picks the HTML form and record
 * templates that are linked to pdfAdapter. Allocation managers allocate or deallocate a
 * recipient/transplantat pair through the matching API, and the matching data is reloaded
 * afterwards. For other users, StartDialog copies the current selection into appState and
 * navigates to an operation-specific record page. Text search across the grids, dragging of the
 * preview panel and a lookup of a recipient's eOp value are also handled here.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.ClassLibraries;
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;
using PelleNiaLibrary.Tissue;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using MudBlazor;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Layouts;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using System;
using System.Collections.ObjectModel;
using static PelleNia.Tissue.TissueServer.TissueWebApp.ClassLibraries.SelectionsSharingService;
using static PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Matching.MatchingRecordsComponent;
#pragma warning disable BL0005

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Matching
{
    public partial class MatchingOverviewComponentBase : ComponentBase
    {
        #region Injections
        /// <summary>
        /// Supplies the localized texts this code reads by key: "Base_RecordPreview" titles the
        /// fallback record templates and "MatchingPage9" is the caption assigned to ButtonText.
        /// </summary>
        [Inject]
        IStringLocalizer<StringResources> StrRec { get; set; }
        #endregion
        #region UIElements
        /// <summary>Razor UI reference for syncfusion matching grid</summary>
        internal SfGrid<AllocatedMatchingRecordObject> sfgridMatchedRecords;
        /// <summary>Razor UI reference for syncfusion dashboard</summary>
        internal SfDashboardLayout dashboardMatching;
        /// <summary>Dialog to track decission of user to reallocate a record</summary>
        protected SfDialog dialogSecurity = new SfDialog();
        /// <summary>Razor UI reference for syncfusion recipients </summary>
        internal SfGrid<Record> sfgridOPRecords;
        /// <summary>Razor UI reference for syncfusion organ procurement</summary>
        internal SfGrid<Record> sfgridTransplantatRecords;
        /// <summary>Control element for preview</summary>
        DashboardLayoutPanel dashboardMatchingPreview;
        /// <summary>Razor UI reference for OPpreview title bar</summary>
        SfTooltip OPTooltip;
        /// <summary>Razor UI reference for Transplantatpreview title bar</summary>
        SfTooltip TransTooltip;
        /// <summary>Razor UI reference for recipients</summary>
        SfToolbar sfToolbarOP;
        /// <summary>Razor UI reference for recipients</summary>
        SfToolbar sfToolbarTransplant;
        protected SfButton SearchMatch;
        protected SfButton SearchOp;
        protected SfButton SearchTrans;
        /// <summary>
        /// Text box references for the three searches; HandleSearchButton does not read these boxes
        /// and takes its input only from OPSearchTerm, TransplantatSearchTerm and
        /// MatchedSearchTerm.
        /// </summary>
        protected SfTextBox MatchingSearchBox { get; set; }
        protected SfTextBox OPSearchBox { get; set; }

        protected SfTextBox TransSearchBox { get; set; }
        #endregion
        private bool _isSubscribed = false;
        /// <summary>Boolean to determine is selected</summary>
        protected bool isSelected { get; set; }
        /// <summary>Control boolean to load initial record</summary>
        private bool resetindex = false;
        
        /// <summary>List to store the selected records</summary>
        public ObservableCollection<SelectedRecordObject> SelectedRecords { get; set; }
        /// <summary>List to store the selected records</summary>
        public ObservableCollection<SelectedRecordObject> SelectedAllocatedMatchings { get; set; }
        /// <summary>Holds all records of appropriate user group</summary>
        protected MatchingRetrieveAllObject matchingDataObject = new MatchingRetrieveAllObject();
        /// <summary>Boolean to handle visibilty of preview pane for OP</summary>
        protected bool showOPPreviewPane { get; set; } = false;
        /// <summary>Boolean to handle visibilty of preview pane for transplantat</summary>
        protected bool showTransplantatPreviewPane { get; set; } = false;
        /// <summary>
        /// Re-entry guard for PreviewOPRecord. It is true only while that method awaits
        /// PreviewRecord, so a second OP click that arrives in that window skips the preview
        /// instead of starting a parallel one.
        /// </summary>
        private bool initMatching = false;
        /// <summary>Realoc flag, if true, the record shall get realocatet from the worker to the sender</summary>
        protected bool ReallocFlag { get; set; }
        /// <summary>Database informations</summary>
        protected DataBaseSettings activeDatabase;
        /// <summary>List of information about transplantats</summary>
        protected List<Record> allTransplantatInfos = new List<Record>();
        /// <summary>List of information about OPs</summary>
        protected List<Record> allOPInfos = new List<Record>();
        /// <summary>Variable to store user preferences</summary>
        protected SftpParameters sftpParameters = new SftpParameters();
        /// <summary>List to store all allocated matching records</summary>
        protected List<AllocatedMatchingRecordObject> allAllocatedMatchingRecords;
        /// <summary>Boolean variable to track the button state for allocation button</summary>
        protected bool allocationButtondisabled = true;
        /// <summary>Boolean variable to track the button state for matching button</summary>
        protected bool MatchingButtonDisabled = true;
        /// <summary>Currently selected array of matching records</summary>
        protected AllocatedMatchingRecordObject[] SelectedMatching { get; set; }
        /// <summary>This string will get searched for in the organ recipient records</summary>
        protected string OPSearchTerm;
        /// <summary>This string will get searched for in the transplantat Concentrate records</summary>
        protected string TransplantatSearchTerm;
        /// <summary>This string will get searched for in the matching records</summary>
        protected string MatchedSearchTerm;

        /// <summary>
        /// Reacts only when the Enter key is pressed. The search it starts is the shared one, so
        /// every grid whose term is non-empty is searched, not only the recipient grid.
        /// </summary>
        protected async Task onOPSearchBoxKeyDown(Microsoft.AspNetCore.Components.Web.KeyboardEventArgs arg)
        {
            if (arg.Key == "Enter")
            {
                await HandleSearchButton();
            }
        }

        /// <summary>
        /// Enter in the transplantat box runs the same shared search as the other boxes, so a term
        /// left in another box is searched again as well.
        /// </summary>
        protected async Task onTransSearchBoxKeyDown(Microsoft.AspNetCore.Components.Web.KeyboardEventArgs arg)
        {
            if (arg.Key == "Enter")
            {
                await HandleSearchButton();
            }            
        }
        /// <summary>
        /// Enter in the matching box also searches the recipient and transplantat grids whenever
        /// their terms are non-empty.
        /// </summary>
        protected async Task onMatchingSearchBoxKeyDown(Microsoft.AspNetCore.Components.Web.KeyboardEventArgs arg)
        {
            if (arg.Key == "Enter")
            {
                await HandleSearchButton();
            }
        }

        /// <summary>
        /// Mouse-click handler for the recipient search button; the event args are ignored and the
        /// shared search covers all three grids.
        /// </summary>
        protected async Task OnClickOpSearch(Microsoft.AspNetCore.Components.Web.MouseEventArgs arg)
        {
            await HandleSearchButton();
        }

        /// <summary>
        /// Click handler for the transplantat search button; it behaves exactly like the other two
        /// search triggers.
        /// </summary>
        protected async Task OnClickTransplantatSearch(Microsoft.AspNetCore.Components.Web.MouseEventArgs arg)
        {
            await HandleSearchButton();
        }

        /// <summary>
        /// Click handler for the matching search button; which grids get searched depends only on
        /// which of the three terms are non-empty.
        /// </summary>
        protected async Task OnClickMatchingSearch(Microsoft.AspNetCore.Components.Web.MouseEventArgs arg)
        {
            await HandleSearchButton();
        }

        /// <summary>This functions searches for the selected string in the OP records</summary>
        /// <param name="args">Click event args</param>
        public void OnClickedOPSearch(ClickEventArgs args)
        {
            // A toolbar click starts the search only when the clicked item's Id contains
            // "OPSearchtxt". This is a substring test, so any item whose Id includes that text
            // qualifies. Because HandleSearchButton is not awaited, this void handler returns
            // before the toasts and grid searches have finished.
            if (args.Item.Id.Contains("OPSearchtxt") == true)
            {
                HandleSearchButton();
            }
        }
        /// <summary>This functions searches for the selected string in the transplantat records</summary>
        /// <param name="args">Click event args</param>
        public void OnClickedTransplantatSearch(ClickEventArgs args)
        {
            // Toolbar variant for the transplantat grid. It triggers when the item Id contains
            // "TransSearchtxt", and the search is started without awaiting.
            if (args.Item.Id.Contains("TransSearchtxt") == true)
            {
                HandleSearchButton();
            }
        }

        /// <summary>This functions searches for the selected string in the matching records</summary>
        /// <param name="args">Click event args</param>
        public void OnClickedMatchingSearch(ClickEventArgs args)
        {
            // Toolbar variant for the matching grid. It triggers when the item Id contains
            // "MatchedSearchtxt", and it also returns before the search completes.
            if (args.Item.Id.Contains("MatchedSearchtxt") == true)
            {
                HandleSearchButton();
            }
        }

        
        /// <summary>This function handles the search button</summary>
        public async Task HandleSearchButton()
        {

            // The search runs only when the current URI contains "overview" in any letter case,
            // because the URI is lowercased first. On any other route the method does nothing at
            // all, not even the toasts.
            if (Navigation.Uri.ToLower().Contains("overview") == true)
            {
                // The info toast appears before any grid search starts. The success toast at the
                // end is shown only after every awaited SearchAsync call has returned.
                toastService.ShowToast(PelleNia.Tissue.SharedTranslations.Record_Base_SearchInRecords , ToastLevel.Info, true);

                // Each grid is searched only when its own term is non-empty. A null or empty term
                // makes no SearchAsync call for that grid, so clearing a box does not by itself
                // run a new search on that grid.
                if (String.IsNullOrEmpty(OPSearchTerm) == false)
                {
                    await sfgridOPRecords.SearchAsync(OPSearchTerm);
                }
                if (String.IsNullOrEmpty(TransplantatSearchTerm) == false)
                {
                    await sfgridTransplantatRecords.SearchAsync(TransplantatSearchTerm);
                }
                if (String.IsNullOrEmpty(MatchedSearchTerm) == false)
                {
                    await sfgridMatchedRecords.SearchAsync(MatchedSearchTerm);
                }

                toastService.ShowToast(PelleNia.Tissue.SharedTranslations.Record_Base_SearchInRecordsFinished, ToastLevel.Success, true);
            }
        }
        /// <summary>This function will preview the recipient record which was selected.</summary>
        /// <param name="args">Event Call back with all the information of the selected row</param>
        /// <param name="grid">The grid which we will check agains</param>
        public async Task PreviewOPRecord(Syncfusion.Blazor.Grids.RecordClickEventArgs<Record> args, SfGrid<Record> grid)
        {
            // First call: the flag is false, so the method locks, disables allocation, picks the
            // recipient panel and previews. A call arriving during that await sees true and skips
            // the preview.
            if (initMatching == false)
            {
                allocationButtondisabled = true;
                initMatching = true;
                // Panels[0] is used as the recipient preview panel and PreviewTransplantatRecord
                // uses Panels[2], so the dashboard's panel order must keep these positions. The
                // drag handlers move and resize whichever panel is stored in
                // dashboardMatchingPreview.
                dashboardMatchingPreview = dashboardMatching.Panels[0];
                await PreviewRecord(args, PreviewRecordType.OPRecord, grid);
            }

            // The flag is cleared after every call, whether or not the preview ran, so the next
            // click can preview again.
            initMatching = false;
        }
        /// <summary>This function will preview the recipient record which was selected.</summary>
        /// <param name="args">Event Call back with all the information of the selected row</param>
        /// <param name="grid">The grid which we will check agains</param>
        public async Task PreviewTransplantatRecord(Syncfusion.Blazor.Grids.RecordClickEventArgs<Record> args, SfGrid<Record> grid)
        {
            // Unlike the recipient path, the transplantat path has no re-entry guard, and every
            // click starts a full preview.
            allocationButtondisabled = true;
            dashboardMatchingPreview = dashboardMatching.Panels[2];
            await PreviewRecord(args, PreviewRecordType.TransplantatRecord, grid);
        }
        /// <summary>This function will preview the  selected record.</summary>
        /// <param name="args">Event Call back with all the information of the selected row</param>
        /// <param name="type">The type og record to preview</param>
        /// <param name="grid">The grid which we will check agains</param>
        public async Task PreviewRecord(Syncfusion.Blazor.Grids.RecordClickEventArgs<Record> args, PreviewRecordType type, SfGrid<Record> grid)
        {
            // The allocation button stays disabled and isSelected stays false until a preview
            // completes. If the grid reports no selected row, the method ends with these reset
            // values and changes nothing else.
            allocationButtondisabled = true;
            isSelected = false;
            // This local variable hides the SelectedRecords property of the same name. Only the
            // first selected row is used, even when the grid returns several.
            var SelectedRecords = await grid.GetSelectedRecordsAsync();

            if (SelectedRecords.Count > 0)
            {
                // Wraps the selected grid row together with a type tag, so that later code can
                // tell whether it came from the recipient or the transplantat grid.
                SelectedRecordObject newObject = new SelectedRecordObject();
                if (type == PreviewRecordType.OPRecord)
                {
                    newObject.TissueRecordType = SelectedRecordObject.TissueRecordTypeEnum.OPRecord;
                }
                else
                {
                    newObject.TissueRecordType = SelectedRecordObject.TissueRecordTypeEnum.TransplantatRecord;
                }

                newObject.SelectedRecord = SelectedRecords[0];
                newObject.SelectedRecord.DateCreated = SelectedRecords[0].DateCreated;

                // The wrapper is stored in both the current-selection field and the last-selected
                // field of the matching side; the other side's selection is left as it was.
                if (type == PreviewRecordType.OPRecord)
                {
                    SelectedOPRecord = newObject;
                    lastSelectedOP = newObject;
                }
                else
                {
                    SelectedTransplantatRecord = newObject;
                    lastSelectedTransplantat = newObject;
                }

                try
                {
                    if (type == PreviewRecordType.OPRecord)
                    {
                        // The pane flag is set before any request is made. If a request throws,
                        // the pane stays visible while isSelected stays false.
                        showOPPreviewPane = true;
                    }
                    else
                    {
                        showTransplantatPreviewPane = true;
                    }

                    // These three form base names limit what the details call returns. The same
                    // list is used by PreviewMatchingRecord and getOPEyeNAValue.
                    List<string> ReledevantTypes = new List<string>()
                    {
                        DbTables.Forms.Recipientprotocol_Base_Name,
                        DbTables.Forms.BasicInformationForm_Base_Name,
                        DbTables.Forms.Transplantprotocol_Base_Name
                    };

                    // The details are requested by RecordUniqueIdentifier, while the form preview
                    // further down is requested by RecordId; both ids come from the same selected
                    // row.
                    ApiResult Result = await RestTissueDBAPI.ApiRecordDetailsGetAsync(newObject.SelectedRecord.RecordUniqueIdentifier, ReledevantTypes);

                    string sJson = Result.JsonResult;
                    JsonConverter[] Converters = { new SingleOrArrayConverter<FormBase>() };
                    // The details JSON is deserialized with Newtonsoft, passing a
                    // SingleOrArrayConverter<FormBase> directly; this branch then reads
                    // AllReledevantFormsOfRecord from the result.
                    TissueApiDto Records = JsonConvert.DeserializeObject<TissueApiDto>(sJson, new SingleOrArrayConverter<FormBase>());

                    if (type == PreviewRecordType.OPRecord)
                    {
                        AllFormsOfOPRecord = Records.AllReledevantFormsOfRecord;
                        // The status text comes from the last form in the list, while the form
                        // fetched below uses the first form's status. With no forms the status
                        // text is empty.
                        sStatusOP = AllFormsOfOPRecord.Count > 0 ? GetFormStatusText(AllFormsOfOPRecord.Last().FormStatus) : string.Empty;
                        // The creation time is formatted as day.month.year with 24-hour hours and
                        // minutes, for example "05.03.… 14:07" with two-digit fields.
                        sDateCreatedOP = newObject.SelectedRecord.DateCreated.ToString("dd.MM.yyyy HH:mm");
                        // Waiting days are rounded with Math.Round's default rule, which sends
                        // midpoints to the even number. For example, 3.6 days shows "4 Tage" and
                        // 2.5 days shows "2 Tage".
                        sWaitingDaysText = $"{Math.Round(newObject.SelectedRecord.WaitingTime.TotalDays)} Tage";
                        // WaitingDaysColor holds the raw tick count of DateCreated. color turns
                        // "red" whenever that count is positive and "black" only for a zero-tick
                        // (minimum) date.
                        WaitingDaysColor = newObject.SelectedRecord.DateCreated.Ticks;
                        color = WaitingDaysColor > 0 ? "red" : "black";
                        sUserNameOP = GetUserNameForUserId(newObject.SelectedRecord.UserID);

                        // Because && binds tighter than ||, this condition reads: there are no
                        // forms, or the first form is neither Recipientprotocol_6_5_0 nor
                        // BasicInformationForm_6_5_0. Only then is a generic record template,
                        // built on an empty Record, linked; for the two named types the record
                        // template is set inside the switch below.
                        if (AllFormsOfOPRecord.Count == 0 || AllFormsOfOPRecord.First().FormType != (int)FormModel.FormTypeEnum.Recipientprotocol_6_5_0
                                && AllFormsOfOPRecord.First().FormType != (int)FormModel.FormTypeEnum.BasicInformationForm_6_5_0)
                        {
                            RecordHtmlTemplate = new FormModel.RecordTemplateHtmlBase(new Record(), StrRec["Base_RecordPreview"]);
                            pdfAdapter.LinkRecordClassToTemplate(RecordHtmlTemplate);
                        }

                        // With no forms, an empty base form template is linked so the pane renders
                        // without form content.
                        if (AllFormsOfOPRecord.Count == 0)
                        {
                            FormHtmlTemplate = new FormModel.FormTemplateHtmlBase();
                            pdfAdapter.LinkFormClassToTemplate(FormHtmlTemplate);
                        }
                        else
                        {
                            // Two requests run in sequence. The preview record is fetched by
                            // RecordId and sProcured, and its JSON is passed to ApiGetFormAsync
                            // together with the first form's status as an int.
                            ApiResult Res1 = await RestTissueDBAPI.ApiPreviewRecordGetAsync(SelectedOPRecord.SelectedRecord.RecordId, sProcured);

                            ApiResult ResultForm = await RestTissueDBAPI.ApiGetFormAsync(Res1.JsonResult, (int)AllFormsOfOPRecord.First().FormStatus);

                            var data = ResultForm.JsonResult;

                            // If the form request returns an empty string, no form template is
                            // created or linked, so the pane keeps whatever form template was
                            // linked before.
                            if (string.IsNullOrEmpty(data) == false)
                            {

                                // The switch uses the last form's type. Count is above zero on
                                // this path, so LastOrDefault yields an element. Each case pairs a
                                // template class with a model that System.Text.Json deserializes,
                                // and the 6_5_0 and 6_5_1 variants of a form share the same
                                // template and model.
                                switch (AllFormsOfOPRecord.LastOrDefault().FormType)
                                {
                                    case (int)FormModel.FormTypeEnum.RecipientPreOperativeBloodForm_6_5_0:
                                        FormHtmlTemplate = new FormModel.FormTemplateHtmlRecipientPreOperativeBloodForm();
                                        TissueRecipientPreOperativeBloodFormModel TissueTransplantatForm12 = System.Text.Json.JsonSerializer.Deserialize<TissueRecipientPreOperativeBloodFormModel>(data);
                                        FormHtmlTemplate.TissueForm = TissueTransplantatForm12;
                                        break;
                                    case (int)FormModel.FormTypeEnum.RecipientPreOperativeBloodForm_6_5_1:
                                        FormHtmlTemplate = new FormModel.FormTemplateHtmlRecipientPreOperativeBloodForm();
                                        TissueRecipientPreOperativeBloodFormModel TissueTransplantatForm13 = System.Text.Json.JsonSerializer.Deserialize<TissueRecipientPreOperativeBloodFormModel>(data);
                                        FormHtmlTemplate.TissueForm = TissueTransplantatForm13;
                                        break;

                                    case (int)FormModel.FormTypeEnum.RecipientSurgeryForm_6_5_0:
                                        FormHtmlTemplate = new FormModel.FormTemplateHtmlRecipientSurgeryForm();
                                        TissueRecipientSurgeryFormModel TissueTransplantatForm7 = System.Text.Json.JsonSerializer.Deserialize<TissueRecipientSurgeryFormModel>(data);
                                        FormHtmlTemplate.TissueForm = TissueTransplantatForm7;
                                        break;
                                    case (int)FormModel.FormTypeEnum.RecipientSurgeryForm_6_5_1:
                                        FormHtmlTemplate = new FormModel.FormTemplateHtmlRecipientSurgeryForm();
                                        TissueRecipientSurgeryFormModel TissueTransplantatForm8 = System.Text.Json.JsonSerializer.Deserialize<TissueRecipientSurgeryFormModel>(data);
                                        FormHtmlTemplate.TissueForm = TissueTransplantatForm8;
                                        break;

                                    // Besides the form template, the recipient protocol case
                                    // builds the record template from the RecipientGroup found in
                                    // the first form's FormXml, which is read with Newtonsoft. It
                                    // then links that record template in place of the generic one
                                    // skipped above.
                                    case (int)FormModel.FormTypeEnum.Recipientprotocol_6_5_0:
                                        FormHtmlTemplate = new FormModel.FormTemplateHtmlOPForm();
                                        TissueOPFormModel TissueTransplantatForm0 = System.Text.Json.JsonSerializer.Deserialize<TissueOPFormModel>(data);
                                        FormHtmlTemplate.TissueForm = TissueTransplantatForm0;
                                        Recipient_6_5_0 _Recipient_6_5_0 = Newtonsoft.Json.JsonConvert.DeserializeObject<Recipient_6_5_0>((AllFormsOfOPRecord.First() as FormModel.RecipientPreOperativeBloodForm_6_5_0).FormXml);
                                        RecordHtmlTemplate = new FormModel.RecordTemplateHtmlRecipient(_Recipient_6_5_0.RecipientGroup, "");
                                        pdfAdapter.LinkRecordClassToTemplate(RecordHtmlTemplate);
                                        break;

                                    // The basic information case does the same as the recipient
                                    // protocol case: a dedicated form template, plus a record
                                    // template built from the RecipientGroup in the first form's
                                    // FormXml.
                                    case (int)FormModel.FormTypeEnum.BasicInformationForm_6_5_0:
                                        FormHtmlTemplate = new FormModel.FormTemplateHtmlBasicInformationForm();
                                        TissueOPBasicInformationFormModel TissueOPBasicInformationFormModel = System.Text.Json.JsonSerializer.Deserialize<TissueOPBasicInformationFormModel>(data);
                                        FormHtmlTemplate.TissueForm = TissueOPBasicInformationFormModel;
                                        BasicInformationForm_6_5_0 _BasicInformationForm_6_5_0 = Newtonsoft.Json.JsonConvert.DeserializeObject<BasicInformationForm_6_5_0>((AllFormsOfOPRecord.First() as FormModel.BasicInformationForm_6_5_0).FormXml);
                                        RecordHtmlTemplate = new FormModel.RecordTemplateHtmlRecipient(_BasicInformationForm_6_5_0.RecipientGroup, "");
                                        pdfAdapter.LinkRecordClassToTemplate(RecordHtmlTemplate);
                                        break;
                                    // Any other form type is shown through the base template with
                                    // a plain TissueFormModel, so unknown types still render.
                                    default:
                                        FormHtmlTemplate = new FormModel.FormTemplateHtmlBase();
                                        TissueFormModel TissueTransplantatForm =
                                            System.Text.Json.JsonSerializer.Deserialize<TissueFormModel>(data);
                                        FormHtmlTemplate.TissueForm = TissueTransplantatForm;
                                        break;
                                }

                                // Linking happens once, after the switch, so the template chosen
                                // by the case is the one pdfAdapter uses.
                                pdfAdapter.LinkFormClassToTemplate(FormHtmlTemplate);
                            }
                        }

                    }
                    else
                    {
                        // The transplantat branch follows the same steps but writes to separate
                        // fields (AllFormsOfTransplantatRecord and the Transplantat templates), so
                        // the recipient and transplantat previews can be shown side by side. It
                        // does not compute waiting days or a color.
                        AllFormsOfTransplantatRecord = Records.AllReledevantFormsOfRecord;
                        sStatusTransplantat = AllFormsOfTransplantatRecord.Count > 0 ? GetFormStatusText(AllFormsOfTransplantatRecord.Last().FormStatus) : string.Empty;
                        sDateCreatedTransplantat = newObject.SelectedRecord.DateCreated.ToString("dd.MM.yyyy HH:mm");
                        sUserNameTransplantat = GetUserNameForUserId(newObject.SelectedRecord.UserID);
                        // A generic record template is used unless the first form is
                        // Transplantprotocol_6_5_0; that type gets its own record template in the
                        // switch below.
                        if (AllFormsOfTransplantatRecord.Count == 0 || AllFormsOfTransplantatRecord.First().FormType != (int)FormModel.FormTypeEnum.Transplantprotocol_6_5_0)
                        {
                            RecordTransplantatHtmlTemplate = new FormModel.RecordTemplateHtmlBase(new Record(), StrRec["Base_RecordPreview"]);
                            pdfAdapter.LinkRecordClassToTemplate(RecordTransplantatHtmlTemplate);
                        }

                        if (AllFormsOfTransplantatRecord.Count == 0)
                        {
                            FormTransplantatHtmlTemplate = new FormModel.FormTemplateHtmlBase();
                            pdfAdapter.LinkFormClassToTemplate(FormTransplantatHtmlTemplate);
                        }
                        else
                        {
                            // SelectedTransplantatRecord was assigned just above from newObject,
                            // so this uses the row that was just clicked.
                            ApiResult Res1 = await RestTissueDBAPI.ApiPreviewRecordGetAsync(SelectedTransplantatRecord.SelectedRecord.RecordId, sProcured);
                            ApiResult ResultForm = await RestTissueDBAPI.ApiGetFormAsync(Res1.JsonResult, (int)AllFormsOfTransplantatRecord.First().FormStatus);
                            var data = ResultForm.JsonResult;

                            if (string.IsNullOrEmpty(data) == false)
                            {

                                // The switch uses the last form's type, as on the recipient side.
                                // Both 6_5_0 and 6_5_1 of the allocation form and of the new organ
                                // form map to one template and model each.
                                switch (AllFormsOfTransplantatRecord.LastOrDefault().FormType)
                                {
                                    // Only Transplantprotocol_6_5_0 also rebuilds the record
                                    // template, using the TransplantatGroup read from the first
                                    // form's FormXml.
                                    case (int)FormModel.FormTypeEnum.Transplantprotocol_6_5_0:
                                        FormTransplantatHtmlTemplate = new FormModel.FormTemplateHtmlTransplantForm();
                                        TissueTransplantatFormModel TissueTransplantatForm0 = System.Text.Json.JsonSerializer.Deserialize<TissueTransplantatFormModel>(data);
                                        FormTransplantatHtmlTemplate.TissueForm = TissueTransplantatForm0;
                                        Transplantprotocol_6_5_0 _Transplantprotocol_6_5_0 = Newtonsoft.Json.JsonConvert.DeserializeObject<Transplantprotocol_6_5_0>((AllFormsOfTransplantatRecord.First() as FormModel.Transplantprotocol_6_5_0).FormXml);
                                        RecordTransplantatHtmlTemplate = new FormModel.RecordTemplateHtmlTransplant(_Transplantprotocol_6_5_0.TransplantatGroup, "");
                                        pdfAdapter.LinkRecordClassToTemplate(RecordTransplantatHtmlTemplate);
                                        break;
                                    case (int)FormModel.FormTypeEnum.TransplantatPpreOperativeBlutForm_6_5_0:
                                        FormTransplantatHtmlTemplate = new FormModel.FormTemplateHtmlTransplantatPreoperativeBlutForm();
                                        TissueTransplantatPpreOperativeBlutFormModel TissueTransplantatForm11 = System.Text.Json.JsonSerializer.Deserialize<TissueTransplantatPpreOperativeBlutFormModel>(data);
                                        FormTransplantatHtmlTemplate.TissueForm = TissueTransplantatForm11;
                                        break;

                                    case (int)FormModel.FormTypeEnum.TransplantOrganAllocationForm_6_5_0:
                                        FormTransplantatHtmlTemplate = new FormModel.FormTemplateHtmlTransplantOrganAllocationForm();
                                        TissueTransplantOrganAllocationFormModel TissueTransplantatForm5 = System.Text.Json.JsonSerializer.Deserialize<TissueTransplantOrganAllocationFormModel>(data);
                                        FormTransplantatHtmlTemplate.TissueForm = TissueTransplantatForm5;
                                        break;
                                    case (int)FormModel.FormTypeEnum.TransplantOrganAllocationForm_6_5_1:
                                        FormTransplantatHtmlTemplate = new FormModel.FormTemplateHtmlTransplantOrganAllocationForm();
                                        TissueTransplantOrganAllocationFormModel TissueTransplantatForm6 = System.Text.Json.JsonSerializer.Deserialize<TissueTransplantOrganAllocationFormModel>(data);
                                        FormTransplantatHtmlTemplate.TissueForm = TissueTransplantatForm6;
                                        break;

                                    case (int)FormModel.FormTypeEnum.TransplantOrganFormNew_6_5_1:
                                        FormTransplantatHtmlTemplate = new FormModel.FormTemplateHtmlTransplantOrganForm();
                                        TissueTransplantOrganFormModelNew TissueTransplantatForm9 = System.Text.Json.JsonSerializer.Deserialize<TissueTransplantOrganFormModelNew>(data);
                                        FormTransplantatHtmlTemplate.TissueForm = TissueTransplantatForm9;
                                        break;
                                    case (int)FormModel.FormTypeEnum.TransplantOrganFormNew_6_5_0:
                                        FormTransplantatHtmlTemplate = new FormModel.FormTemplateHtmlTransplantOrganForm();
                                        TissueTransplantOrganFormModelNew TissueTransplantatForm10 = System.Text.Json.JsonSerializer.Deserialize<TissueTransplantOrganFormModelNew>(data);
                                        FormTransplantatHtmlTemplate.TissueForm = TissueTransplantatForm10;
                                        break;

                                    // Unknown transplantat form types fall back to the base
                                    // template with a plain TissueFormModel.
                                    default:
                                        FormTransplantatHtmlTemplate = new FormModel.FormTemplateHtmlBase();
                                        TissueFormModel TissueTransplantatForm =
                                            System.Text.Json.JsonSerializer.Deserialize<TissueFormModel>(data);
                                        FormTransplantatHtmlTemplate.TissueForm = TissueTransplantatForm;
                                        break;
                                }

                                pdfAdapter.LinkFormClassToTemplate(FormTransplantatHtmlTemplate);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // On any exception only the message is shown. Everything assigned before the
                    // failure, such as the selected records and the pane flag, stays in place, and
                    // isSelected remains false.
                    UI_ErrorResponse = e.Message;
                    StateHasChanged();
                    return;
                }

                // isSelected becomes true only when every request and deserialization above has
                // succeeded.
                isSelected = true;
                StateHasChanged();
            }

            return;
        }
        /// <summary>Local variable needed for small opt function (internal use)</summary>
        private SelectedRecordObject lastSelectedOP { get; set; }
        /// <summary>Local variable needed for small opt function (internal use)</summary>
        private SelectedRecordObject lastSelectedTransplantat { get; set; }
        /// <summary>Local variable needed for small opt function (internal use)</summary>
        private SelectedRecordObject lastSelectedMatching { get; set; }
        /// <summary>Local variable needed for small opt function (internal use)</summary>
        protected bool isMatchingSelected { get; set; } = false;
        /// <summary>Boolean to show matching preview</summary>
        protected bool showMatchingPreview { get; set; }
        /// <summary>Index of selected op in grid</summary>
        protected int selectedOPGridIndex { get; set; } = 0;
        /// <summary>Index of selected transplantat in grid</summary>
        protected int selectedTransplantGridIndex { get; set; } = 0;
        /// <summary>Index of the selected matching record in grid</summary>
        protected int selectedMatchingGridIndex { get; set; } = 0;
        /// <summary>Index of the selected matching status ALL(0), Matched(1), NotMatched(2)</summary>
        protected int selectedMatchingStatus { get; set; } = 0;
        /// <summary>This function will fetch the selected recipient record</summary>
        /// <param name="args">The sfgrids grid event args</param>
        /// <param name="grid">The sfgrid object on which the action was taken</param>
        protected async Task PreviewMatchingRecord(ActionEventArgs<AllocatedMatchingRecordObject> args, SfGrid<AllocatedMatchingRecordObject> grid)
        {
            bool needupdate = false;
            // Eight grid actions set needupdate: BeginEdit, Add, Delete, Save, Cancel,
            // RowSelected, CellSelected and Refresh. Any other action, such as paging or sorting,
            // leaves the current matching preview unchanged.
            if (args.RequestType == Syncfusion.Blazor.Grids.Action.BeginEdit)
            {
                needupdate = true;
            }

            if (args.RequestType == Syncfusion.Blazor.Grids.Action.Add)
            {
                needupdate = true;
            }

            if (args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
            {
                needupdate = true;
            }

            if (args.RequestType == Syncfusion.Blazor.Grids.Action.Save)
            {
                needupdate = true;
            }

            if (args.RequestType == Syncfusion.Blazor.Grids.Action.Cancel)
            {
                needupdate = true;
            }

            if (args.RequestType == Syncfusion.Blazor.Grids.Action.RowSelected)
            {
                needupdate = true;
            }

            if (args.RequestType == Syncfusion.Blazor.Grids.Action.CellSelected)
            {
                needupdate = true;
            }

            if (args.RequestType == Syncfusion.Blazor.Grids.Action.Refresh)
            {
                needupdate = true;
            }

            if (needupdate == true)
            {
                // The selection state is cleared before the grid is read. With no selected row the
                // method returns with SelectedMatching null and isMatchingSelected false, and
                // MatchingClicked tests for that null.
                SelectedMatching = null;
                isMatchingSelected = false;
                allocationButtondisabled = true;
                var SelectedMatchings = await grid.GetSelectedRecordsAsync();
                if (SelectedMatchings.Count > 0)
                {
                    // The whole selection is kept as an array, but only the first row drives the
                    // preview and is used by the allocate and deallocate handlers.
                    SelectedMatching = SelectedMatchings.ToArray();
                    isMatchingSelected = true;
                    lastSelectedMatching = SelectedMatchings[0];
                    try
                    {
                        List<string> selectedMatchingRecordTypes = new List<string>()
                        {
                            DbTables.Forms.Recipientprotocol_Base_Name,
                            DbTables.Forms.BasicInformationForm_Base_Name,
                            DbTables.Forms.Transplantprotocol_Base_Name
                        };

                        // The details are fetched for the matching row's RecordUniqueIdentifier.
                        // Here the forms are read as two lists, RecipientForms and
                        // TransplantatForms, instead of AllReledevantFormsOfRecord.
                        ApiResult OPResult = await RestTissueDBAPI.ApiRecordDetailsGetAsync(SelectedMatchings[0].RecordUniqueIdentifier, selectedMatchingRecordTypes);
                        string sJson = OPResult.JsonResult;
                        JsonConverter[] Converters = { new SingleOrArrayConverter<FormBase>() };
                        TissueApiDto Records = JsonConvert.DeserializeObject<TissueApiDto>(sJson, new SingleOrArrayConverter<FormBase>());

                        AllFormsOfOPRecord = Records.RecipientForms;
                        AllFormsOfTransplantatRecord = Records.TransplantatForms;

                        // The row's OPRecordType is looked up in the list above with a
                        // case-sensitive Equals. Only index 0 (Recipientprotocol_Base_Name) fills
                        // the panes. Index 1 or 2, or -1 when the type is not found, only updates
                        // the two form lists and keeps the status texts and templates of the
                        // previous selection.
                        switch (selectedMatchingRecordTypes.FindIndex(idx => idx.Equals(SelectedMatchings[0].OPRecordType)))
                        {
                            case 0:
                                // Status texts come from the last form of each list. Dates and
                                // user ids come from the matching row itself, not from the
                                // records.
                                sStatusRecipient = AllFormsOfOPRecord.Count > 0 ? GetFormStatusText(AllFormsOfOPRecord.Last().FormStatus) : string.Empty;
                                sDateCreatedRecipient = SelectedMatchings[0].OPDateCreated.ToString("dd.MM.yyyy HH:mm");
                                sUserNameRecipient = GetUserNameForUserId(SelectedMatchings[0].OPUserID);

                                sStatusTransplantat = AllFormsOfTransplantatRecord.Count > 0 ? GetFormStatusText(AllFormsOfTransplantatRecord.Last().FormStatus) : string.Empty;
                                sDateCreatedTransplantat = SelectedMatchings[0].TransplantatDateCreated.ToString("dd.MM.yyyy HH:mm");
                                sUserNameTransplantat = GetUserNameForUserId(SelectedMatchings[0].TransplantatUserID);

                                // Same precedence as in PreviewRecord: a generic record template
                                // is linked when there are no forms, or when the first form is
                                // neither a recipient protocol nor a basic information form.
                                if (AllFormsOfOPRecord.Count == 0 || AllFormsOfOPRecord.First().FormType != (int)FormModel.FormTypeEnum.Recipientprotocol_6_5_0 
                                    && AllFormsOfOPRecord.First().FormType != (int)FormModel.FormTypeEnum.BasicInformationForm_6_5_0)
                                {
                                    RecordHtmlTemplate = new FormModel.RecordTemplateHtmlBase(new Record(), StrRec["Base_RecordPreview"]);
                                    pdfAdapter.LinkRecordClassToTemplate(RecordHtmlTemplate);
                                }

                                if (AllFormsOfOPRecord.Count == 0)
                                {
                                    FormHtmlTemplate = new FormModel.FormTemplateHtmlBase();
                                    pdfAdapter.LinkFormClassToTemplate(FormHtmlTemplate);
                                }
                                else
                                {
                                    // The recipient form preview is fetched by the matching row's
                                    // OPRecordId, and the first recipient form's status selects
                                    // the form.
                                    ApiResult Res1 = await RestTissueDBAPI.ApiPreviewRecordGetAsync(SelectedMatchings[0].OPRecordId, sProcured);

                                    ApiResult ResultForm = await RestTissueDBAPI.ApiGetFormAsync(Res1.JsonResult, (int)AllFormsOfOPRecord.First().FormStatus);                                   

                                    var data = ResultForm.JsonResult;

                                    if (string.IsNullOrEmpty(data) == false)
                                    {

                                        // This switch has no case for
                                        // RecipientPreOperativeBloodForm_6_5_1, so that type is
                                        // shown through the default base template on this page.
                                        switch (AllFormsOfOPRecord.LastOrDefault().FormType)
                                        {
                                            case (int)FormModel.FormTypeEnum.RecipientPreOperativeBloodForm_6_5_0:
                                                FormHtmlTemplate = new FormModel.FormTemplateHtmlRecipientPreOperativeBloodForm();
                                                TissueTransplantatForm TissueTransplantatForm =
                                                    System.Text.Json.JsonSerializer.Deserialize<TissueTransplantatForm>(data);
                                                FormHtmlTemplate.TissueForm = TissueTransplantatForm;
                                                break;
                                            case (int)FormModel.FormTypeEnum.RecipientSurgeryForm_6_5_0:
                                                FormHtmlTemplate = new FormModel.FormTemplateHtmlRecipientSurgeryForm();
                                                TissueRecipientSurgeryFormModel TissueTransplantatForm7 = 
                                                    System.Text.Json.JsonSerializer.Deserialize<TissueRecipientSurgeryFormModel>(data);
                                                FormHtmlTemplate.TissueForm = TissueTransplantatForm7;
                                                break;
                                            case (int)FormModel.FormTypeEnum.RecipientSurgeryForm_6_5_1:
                                                FormHtmlTemplate = new FormModel.FormTemplateHtmlRecipientSurgeryForm();
                                                TissueRecipientSurgeryFormModel TissueTransplantatForm8 = 
                                                    System.Text.Json.JsonSerializer.Deserialize<TissueRecipientSurgeryFormModel>(data);
                                                FormHtmlTemplate.TissueForm = TissueTransplantatForm8;
                                                break;

                                            case (int)FormModel.FormTypeEnum.Recipientprotocol_6_5_0:
                                                FormHtmlTemplate = new FormModel.FormTemplateHtmlOPForm();
                                                TissueOPFormModel TissueTransplantatForm0 = System.Text.Json.JsonSerializer.Deserialize<TissueOPFormModel>(data);
                                                FormHtmlTemplate.TissueForm = TissueTransplantatForm0;
                                                Recipient_6_5_0 _Recipient_6_5_0 = Newtonsoft.Json.JsonConvert.DeserializeObject<Recipient_6_5_0>((AllFormsOfOPRecord.First() as FormModel.RecipientPreOperativeBloodForm_6_5_0).FormXml);
                                                RecordHtmlTemplate = new FormModel.RecordTemplateHtmlRecipient(_Recipient_6_5_0.RecipientGroup, "");
                                                pdfAdapter.LinkRecordClassToTemplate(RecordHtmlTemplate);
                                                break;

                                            case (int)FormModel.FormTypeEnum.BasicInformationForm_6_5_0:
                                                FormHtmlTemplate = new FormModel.FormTemplateHtmlBasicInformationForm();
                                                TissueOPBasicInformationFormModel TissueOPBasicInformationFormModel = System.Text.Json.JsonSerializer.Deserialize<TissueOPBasicInformationFormModel>(data);
                                                FormHtmlTemplate.TissueForm = TissueOPBasicInformationFormModel;
                                                BasicInformationForm_6_5_0 _BasicInformationForm_6_5_0 = Newtonsoft.Json.JsonConvert.DeserializeObject<BasicInformationForm_6_5_0>((AllFormsOfOPRecord.First() as FormModel.BasicInformationForm_6_5_0).FormXml);
                                                RecordHtmlTemplate = new FormModel.RecordTemplateHtmlRecipient(_BasicInformationForm_6_5_0.RecipientGroup, "");
                                                pdfAdapter.LinkRecordClassToTemplate(RecordHtmlTemplate);
                                                break;
                                            default:
                                                FormHtmlTemplate = new FormModel.FormTemplateHtmlBase();
                                                TissueFormModel TissueFormModel =
                                                    System.Text.Json.JsonSerializer.Deserialize<TissueFormModel>(data);
                                                FormHtmlTemplate.TissueForm = TissueFormModel;
                                                break;
                                        }

                                        pdfAdapter.LinkFormClassToTemplate(FormHtmlTemplate);
                                    }
                                }

                                // The transplantat side is built in the same case, right after the
                                // recipient side, so both panes are refreshed together for a
                                // recipient protocol matching.
                                if (AllFormsOfTransplantatRecord.Count == 0 || AllFormsOfTransplantatRecord.First().FormType != (int)FormModel.FormTypeEnum.Transplantprotocol_6_5_0)
                                {
                                    RecordTransplantatHtmlTemplate = new FormModel.RecordTemplateHtmlBase(new Record(), StrRec["Base_RecordPreview"]);
                                    pdfAdapter.LinkRecordClassToTemplate(RecordTransplantatHtmlTemplate);
                                }

                                if (AllFormsOfTransplantatRecord.Count == 0)
                                {
                                    FormTransplantatHtmlTemplate = new FormModel.FormTemplateHtmlBase();
                                    pdfAdapter.LinkFormClassToTemplate(FormTransplantatHtmlTemplate);
                                }
                                else
                                {
 
                                    // The transplantat form preview is fetched by the matching
                                    // row's TransplantatRecordId, and the first transplantat
                                    // form's status selects the form.
                                    ApiResult Res1 = await RestTissueDBAPI.ApiPreviewRecordGetAsync(SelectedMatchings[0].TransplantatRecordId, sProcured);
                                    ApiResult ResultForm = await RestTissueDBAPI.ApiGetFormAsync(Res1.JsonResult, (int)AllFormsOfTransplantatRecord.First().FormStatus);
                                    var data = ResultForm.JsonResult;

                                    if (string.IsNullOrEmpty(data) == false)
                                    {

                                        // The cases mirror PreviewRecord's transplantat switch;
                                        // only Transplantprotocol_6_5_0 replaces the record
                                        // template.
                                        switch (AllFormsOfTransplantatRecord.LastOrDefault().FormType)
                                        {
                                            case (int)FormModel.FormTypeEnum.Transplantprotocol_6_5_0:
                                                FormTransplantatHtmlTemplate = new FormModel.FormTemplateHtmlTransplantForm();
                                                TissueTransplantatFormModel TissueTransplantatForm0 = System.Text.Json.JsonSerializer.Deserialize<TissueTransplantatFormModel>(data);
                                                FormTransplantatHtmlTemplate.TissueForm = TissueTransplantatForm0;
                                                Transplantprotocol_6_5_0 _Transplantprotocol_6_5_0 = Newtonsoft.Json.JsonConvert.DeserializeObject<Transplantprotocol_6_5_0>((AllFormsOfTransplantatRecord.First() as FormModel.Transplantprotocol_6_5_0).FormXml);
                                                RecordTransplantatHtmlTemplate = new FormModel.RecordTemplateHtmlTransplant(_Transplantprotocol_6_5_0.TransplantatGroup, "");
                                                pdfAdapter.LinkRecordClassToTemplate(RecordTransplantatHtmlTemplate);
                                                break;
                                            case (int)FormModel.FormTypeEnum.TransplantatPpreOperativeBlutForm_6_5_0:
                                                FormTransplantatHtmlTemplate = new FormModel.FormTemplateHtmlTransplantatPreoperativeBlutForm();
                                                TissueTransplantatPpreOperativeBlutFormModel TissueTransplantatForm11 = System.Text.Json.JsonSerializer.Deserialize<TissueTransplantatPpreOperativeBlutFormModel>(data);
                                                FormTransplantatHtmlTemplate.TissueForm = TissueTransplantatForm11;
                                                break;

                                            case (int)FormModel.FormTypeEnum.TransplantOrganAllocationForm_6_5_0:
                                                FormTransplantatHtmlTemplate = new FormModel.FormTemplateHtmlTransplantOrganAllocationForm();
                                                TissueTransplantOrganAllocationFormModel TissueTransplantatForm5 = System.Text.Json.JsonSerializer.Deserialize<TissueTransplantOrganAllocationFormModel>(data);
                                                FormTransplantatHtmlTemplate.TissueForm = TissueTransplantatForm5;
                                                break;
                                            case (int)FormModel.FormTypeEnum.TransplantOrganAllocationForm_6_5_1:
                                                FormTransplantatHtmlTemplate = new FormModel.FormTemplateHtmlTransplantOrganAllocationForm();
                                                TissueTransplantOrganAllocationFormModel TissueTransplantatForm6 = System.Text.Json.JsonSerializer.Deserialize<TissueTransplantOrganAllocationFormModel>(data);
                                                FormTransplantatHtmlTemplate.TissueForm = TissueTransplantatForm6;
                                                break;

                                            case (int)FormModel.FormTypeEnum.TransplantOrganFormNew_6_5_1:
                                                FormTransplantatHtmlTemplate = new FormModel.FormTemplateHtmlTransplantOrganForm();
                                                TissueTransplantOrganFormModelNew TissueTransplantatForm1 = System.Text.Json.JsonSerializer.Deserialize<TissueTransplantOrganFormModelNew>(data);
                                                FormTransplantatHtmlTemplate.TissueForm = TissueTransplantatForm1;
                                                break;
                                            case (int)FormModel.FormTypeEnum.TransplantOrganFormNew_6_5_0:
                                                FormTransplantatHtmlTemplate = new FormModel.FormTemplateHtmlTransplantOrganForm();
                                                TissueTransplantOrganFormModelNew TissueTransplantatForm9 = System.Text.Json.JsonSerializer.Deserialize<TissueTransplantOrganFormModelNew>(data);
                                                FormTransplantatHtmlTemplate.TissueForm = TissueTransplantatForm9;
                                                break;

                                            default:
                                                FormTransplantatHtmlTemplate = new FormModel.FormTemplateHtmlBase();
                                                TissueFormModel TissueFormModelTransplant =
                                                    System.Text.Json.JsonSerializer.Deserialize<TissueFormModel>(data);
                                                FormTransplantatHtmlTemplate.TissueForm = TissueFormModelTransplant;
                                                break;
                                        }

                                        pdfAdapter.LinkFormClassToTemplate(FormTransplantatHtmlTemplate);
                                    }
                                }         

                                break;
                            default:
                                break;
                        }

                         selectedMatchingStatus = selectedMatchingStatus;
                        // A single re-render after both panes have been prepared, so the user does
                        // not see a half-updated preview.
                        StateHasChanged();
                    }
                    catch (Exception e)
                    {
                        // On failure the error text is shown, but SelectedMatching and
                        // isMatchingSelected keep the values set above, so the allocation handlers
                        // can still act on the row.
                        UI_ErrorResponse = e.Message;
                        StateHasChanged();
                    }
                }
                else
                {
                    return;
                }
            }

            return;
        }

        protected bool VisibilityDeAlloc { get; set; }

        private bool ActiveTab = false;
        /// <summary>This function starts the dialog for the operation entered</summary>
        /// <param name="newOperation">Enum to check what to do</param>
        protected async void StartDialog(AllocatedMatchingRecordObject.Operation newOperation)
        {
            // Users outside the AllocationManager group go through the navigation path. Allocation
            // managers are shown a dialog instead and never navigate from here.
            if (activeSessionContext.UserGroup != (int)PelleNiaLibrary.Tissue.User.UserPermissions.AllocationManager)
            {
                DialogParameters parameters = new DialogParameters();
                parameters.Add("SelectedRegion", SelectedRecords[0]);
                SelectedRecordObject so = new SelectedRecordObject();

                if (appState.SelectedRecipientRecords.Count > 0)
                {
                    so = appState.SelectedRecipientRecords[0];
                }

                if (appState.SelectedTransplantatRecords.Count > 0)
                {
                    so = appState.SelectedTransplantatRecords[0];
                }

                // Flips the sign of the status index: 1 becomes -1, a second call restores 1, and
                // 0 stays 0.
                selectedMatchingStatus *= -1;
                // The current selections are copied into appState so that the record page opened
                // below can read them. The OP and transplantat previews must have run first, or
                // the record lookups that follow have nothing to read.
                appState.SelectedMatchingOPRecord = SelectedMatchingOPRecord;
                appState.SelectedMatchingTransplantatRecord = SelectedMatchingTransplantatRecord;
                appState.SelectedOPRecord = SelectedOPRecord;
                appState.SelectedTransplantatRecord = SelectedTransplantatRecord;
                appState.SelectedOPRecords = appState.SelectedOPRecords;
                appState.SelectedTransplantatRecords = appState.SelectedTransplantatRecords;
                // Both full records are loaded from the SQL service under activeDatabase.Guid,
                // using the unique identifiers of the previewed OP and transplantat records.
                appState.RecipientRecord = await DataAccess.TissueServerSqlService.ApiRecordsGet(activeDatabase.Guid, appState.SelectedOPRecord.SelectedRecord.RecordUniqueIdentifier);
                appState.TransplantatRecord = await DataAccess.TissueServerSqlService.ApiRecordsGet(activeDatabase.Guid, appState.SelectedTransplantatRecord.SelectedRecord.RecordUniqueIdentifier);

                appState.MatchingRecordClosed = false;

                // Keeps only the matched entries whose OP and transplantat record ids equal the
                // selected matching pair. If no entry matches, the [0] index below throws.
                appState.MatchingRecords = matchingDataObject.MatchedAndFullyFormedRecords.Where(ele => (ele.OPRecordId == appState.SelectedMatchingOPRecord.SelectedRecord.RecordId && ele.TransplantatRecordId == appState.SelectedMatchingTransplantatRecord.SelectedRecord.RecordId)).ToList();

                appState.MatchingRecord = appState.MatchingRecords[0];

                // Both form requests are started before either is awaited, so they run at the same
                // time. Reading .Result after Task.WhenAll does not block, because both tasks are
                // already complete.
                var TaskOPForms1 = RestTissueDBAPI.ApiGetAllFormsForRecordGetAsync(appState.RecipientRecord.JsonResult);
                var TaskTransplantatForms1 = RestTissueDBAPI.ApiGetAllFormsForRecordGetAsync(appState.TransplantatRecord.JsonResult);

                SelectedMatchingOPRecord = appState.SelectedMatchingOPRecord;
                SelectedMatchingTransplantatRecord = appState.SelectedMatchingTransplantatRecord;

                List<Task> TaskCreateTransact1s = new List<Task>()
                {
                    TaskOPForms1, TaskTransplantatForms1,
                };

                await Task.WhenAll(TaskCreateTransact1s);

                string sOPJson = TaskOPForms1.Result.JsonResult;
                string sTransplantatJson = TaskTransplantatForms1.Result.JsonResult;

                JsonConverter[] Converters = { new SingleOrArrayConverter<FormBase>() };

                // Each result is read for its own side: recipient forms from the OP JSON and
                // transplantat forms from the transplantat JSON.
                TissueApiDto OPRecords = JsonConvert.DeserializeObject<TissueApiDto>(sOPJson, new SingleOrArrayConverter<FormBase>());
                TissueApiDto TransplantatRecords = JsonConvert.DeserializeObject<TissueApiDto>(sTransplantatJson, new SingleOrArrayConverter<FormBase>());

                appState.AllFormsOfOPRecord = OPRecords.RecipientForms;
                appState.AllFormsOfTransplantatRecord = TransplantatRecords.TransplantatForms;

                StateHasChanged();

                // Each of the eight operations maps to its own route. An operation that is not
                // listed leaves the string empty, and that empty string is passed to NavigateTo.
                string sReturnUrl = string.Empty;

                if (newOperation == AllocatedMatchingRecordObject.Operation.HTK)
                {
                    sReturnUrl = "/RecordHTK";
                }

                if (newOperation == AllocatedMatchingRecordObject.Operation.Bloodsample)
                {
                    sReturnUrl = "/RecordBlood";
                }

                if (newOperation == AllocatedMatchingRecordObject.Operation.Materialsample)
                {
                    sReturnUrl = "/RecordPathologyMaterial";
                }

                if (newOperation == AllocatedMatchingRecordObject.Operation.Negative)
                {
                    sReturnUrl = "/RecordNotTransplanted";
                }

                if (newOperation == AllocatedMatchingRecordObject.Operation.TransplantationOrgans)
                {
                    sReturnUrl = "/RecordOrganForm";
                }

                if (newOperation == AllocatedMatchingRecordObject.Operation.TransplantationCells)
                {
                    sReturnUrl = "/RecordCellsForm";
                }

                if (newOperation == AllocatedMatchingRecordObject.Operation.TransplantationTissues)
                {
                    sReturnUrl = "/RecordTissuesForm";
                }

                if (newOperation == AllocatedMatchingRecordObject.Operation.SplitAllocation)
                {
                    sReturnUrl = "/RecordSplitAllocation";
                }

                // forceLoad is false, so the navigation stays inside the running app and appState
                // keeps the values set above.
                Navigation.NavigateTo(sReturnUrl, false);
            }
            else
            {
                // The dialog receives the current user name and the translated AllocationManager
                // permission text as its two parameters.
                var parameters = new DialogParameters<MissingInputOperationDialog>
                {
                    { nameof(MissingInputOperationDialog.ExcemptionPermissionUser), activeSessionContext.User_Base_UserName },
                    { nameof(MissingInputOperationDialog.WhitelistedPermission), PelleNia.Tissue.UserPermissions.AllocationManager_Translated }
                };

                MudBlazor.DialogOptions CloseOnEscapeKey = new MudBlazor.DialogOptions() { CloseOnEscapeKey = true, };

                // The dialog has an empty title and closes on Escape.
                var dialog = dialogService.Show<MissingInputOperationDialog>("",  parameters, CloseOnEscapeKey);

                // The matching records are reloaded only when the dialog returns data that is
                // boolean true. A null result, false or cancel skips the reload, and the reload
                // itself is not awaited.
                dialog.Result.ContinueWith(res =>
                {
                    if (res.Result.Data != null && (bool)res.Result.Data == true)
                    {
                        InitMatchingRecordsSync();   
                    }
                });
            }
        }

        protected async void DeAllocButtonClick()
        {
            // Acts on the first selected matching row, so a row must already be selected and
            // SelectedMatching must not be null.
            await DeAllocSelectedRecord(SelectedMatching[0]);
            VisibilityDeAlloc = false;
            allocationButtondisabled = true;
            // All three grid indexes go back to 0 and both messages are cleared before the
            // matching data is reloaded.
            selectedMatchingGridIndex = 0;
            selectedOPGridIndex = 0;
            selectedTransplantGridIndex = 0;
            UI_Response = "";
            UI_ErrorResponse = "";
            await InitMatchingRecordsSync();
            StateHasChanged();
            // This is set after StateHasChanged, so the preview pane is hidden only on the next
            // render.
            showMatchingPreview = false;
        }
        /// <summary>The function hides the dialog box.</summary>
        protected void DeAllocButtonCancelClick()
        {
            // Closes the deallocation dialog without changing any data.
            VisibilityDeAlloc = false;
            return;
        }
        /// <summary>This function deallocates the given record.</summary>
        /// <param name="record">The record object to get removed from a matching</param>
        protected async Task DeAllocSelectedRecord(AllocatedMatchingRecordObject record)
        {
            // Messages are cleared and a render is triggered before the permission check, so old
            // messages disappear even when the method returns early.
            UI_Response = "";
            UI_ErrorResponse = "";
            StateHasChanged();
            // Only allocation managers may deallocate; for anyone else the call changes nothing
            // beyond the cleared messages.
            if (activeSessionContext.UserGroup != (int)PelleNiaLibrary.Tissue.User.UserPermissions.AllocationManager)
            {
                return;
            }

            // The matching row is fetched by MatchingId and its MatchGUID field is read; the
            // deallocation request is keyed by that GUID, not by the numeric id.
            ApiResult Result = await RestTissueDBAPI.ApiGet(PelleNia.Tissue.TissueServer.TissueServerDataAccess.DbTables.Matching.Matching_All, PelleNia.Tissue.TissueServer.TissueServerDataAccess.DbTables.Matching.Matching_Id, record.MatchingId);

            JObject _Matchingobject = JObject.Parse(Result.JsonResult);
            string sMatchingGuid = (string)_Matchingobject[PelleNia.Tissue.TissueServer.TissueServerDataAccess.DbTables.Matching.Matching_MatchGUID];

            ApiResult _DeallocationResultJson = await RestTissueDBAPI.ApiMatch_deallocationPost(sMatchingGuid);

            // The reload uses the session's selected database guid together with the current
            // user's group and id. A null result keeps the old list.
            matchingDataObject = await PelleNia.Tissue.TissueServer.TissueServerDataAccess.TissueServerSqlService.Matching_RetrieveAll(activeSessionContext.SelectedDataBase_Base_Guid, activeSessionContext.CurrentUserBase.UserGroup, activeSessionContext.CurrentUserBase.UserID);
            if (matchingDataObject != null)
            {
                allAllocatedMatchingRecords = matchingDataObject.AllAllocatedMatchingRecords;
                selectedMatchingStatus = selectedMatchingStatus;
                // lastSelectedMatching is reloaded from the database by its record id so that it
                // reflects the new state.
                lastSelectedMatching = await PelleNia.Tissue.TissueServer.TissueServerDataAccess.TissueServerSqlService.Record_GetSingle(lastSelectedMatching.SelectedRecord.RecordId);
            }

            StateHasChanged();
        }
        /// <summary>This function will allocate the selected record.</summary>
        /// <param name="record">The record object which will get allocated</param>
        public async Task AllocSelectedRecord(AllocatedMatchingRecordObject record)
        {
            UI_Response = "";
            UI_ErrorResponse = "";
            StateHasChanged();
            // Only allocation managers may allocate; for any other user group the method returns
            // right after clearing the messages.
            if (activeSessionContext.UserGroup != (int)PelleNiaLibrary.Tissue.User.UserPermissions.AllocationManager)
            {
                return;
            }

            // Resolves each side in three steps: the record is fetched by id, its RecordGUID is
            // read, the record-group row whose FormGuid equals that RecordGUID is fetched, and its
            // GroupGUID is read.
            ApiResult _sendResultOP = await RestTissueDBAPI.ApiGet(PelleNia.Tissue.TissueServer.TissueServerDataAccess.DbTables.Record.Record_All, PelleNia.Tissue.TissueServer.TissueServerDataAccess.DbTables.Record.Record_Id, record.OPRecordId);
            RecordObject _recordOPobject = JsonConvert.DeserializeObject<RecordObject>(_sendResultOP.JsonResult);
            ApiResult _sendResultOPG = await RestTissueDBAPI.ApiGet(PelleNia.Tissue.TissueServer.TissueServerDataAccess.DbTables.RecordGroup.RecordGroup_All, PelleNia.Tissue.TissueServer.TissueServerDataAccess.DbTables.RecordGroup.RecordGroup_FormGuid, _recordOPobject.RecordGUID);
            JObject _RecordOPGobject = JObject.Parse(_sendResultOPG.JsonResult);
            string sRecordOPGuid = (string)_RecordOPGobject[PelleNia.Tissue.TissueServer.TissueServerDataAccess.DbTables.RecordGroup.RecordGroup_GroupGUID];
            // The same three-step lookup runs for the transplantat side, starting from the
            // matching row's TransplantatRecordId.
            ApiResult _sendResultTransplantat =
                await RestTissueDBAPI.ApiGet(PelleNia.Tissue.TissueServer.TissueServerDataAccess.DbTables.Record.Record_All,
                    PelleNia.Tissue.TissueServer.TissueServerDataAccess.DbTables.Record.Record_Id, record.TransplantatRecordId);
            RecordObject _recordTransplantobject = JsonConvert.DeserializeObject<RecordObject>(_sendResultTransplantat.JsonResult);

            ApiResult _sendResultTransplantatG = await RestTissueDBAPI.ApiGet(PelleNia.Tissue.TissueServer.TissueServerDataAccess.DbTables.RecordGroup.RecordGroup_All, PelleNia.Tissue.TissueServer.TissueServerDataAccess.DbTables.RecordGroup.RecordGroup_FormGuid, _recordTransplantobject.RecordGUID);
            JObject _RecordTransplantGobject = JObject.Parse(_sendResultTransplantatG.JsonResult);
            string sRecordTransplantGuid = (string)_RecordTransplantGobject[PelleNia.Tissue.TissueServer.TissueServerDataAccess.DbTables.RecordGroup.RecordGroup_GroupGUID];
            // The allocation request takes the two group GUIDs, recipient first and transplantat
            // second.
            await RestTissueDBAPI.ApiMatch_allocationPost(sRecordOPGuid, sRecordTransplantGuid);

            // This reload uses activeDatabase.Guid, whereas DeAllocSelectedRecord reloads with the
            // session's selected database guid.
            matchingDataObject = await PelleNia.Tissue.TissueServer.TissueServerDataAccess.TissueServerSqlService.Matching_RetrieveAll(activeDatabase.Guid, activeSessionContext.CurrentUserBase.UserGroup, activeSessionContext.CurrentUserBase.UserID);
            if (matchingDataObject != null)
            {
                allAllocatedMatchingRecords = matchingDataObject.AllAllocatedMatchingRecords;
                selectedMatchingStatus = selectedMatchingStatus;
                lastSelectedMatching = await PelleNia.Tissue.TissueServer.TissueServerDataAccess.TissueServerSqlService.Record_GetSingle(lastSelectedMatching.SelectedRecord.RecordId);
            }

            StateHasChanged();
            return;
        }

        /// <summary>Boolean to determine if operation possible.</summary>
        protected bool allowOperation = true;

        /// <summary>
        /// Click event for the grid.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected async Task MatchingClicked(RecordClickEventArgs<AllocatedMatchingRecordObject> args)
        {
            // The preview is hidden while the selection state is recomputed and shown again
            // further down.
            showMatchingPreview = false;
            var SelectedMatchings = await sfgridMatchedRecords.GetSelectedRecordsAsync();

            // For allocation managers, a synthetic RowSelected action is passed so that
            // PreviewMatchingRecord always refreshes the preview and SelectedMatching.
            if (activeSessionContext.UserGroup == (int)PelleNiaLibrary.Tissue.User.UserPermissions.AllocationManager)
            {
                // MATCHING RECORDS STATE DE-/ALLOCATION
                await PreviewMatchingRecord(new ActionEventArgs<AllocatedMatchingRecordObject>()
                {
                    RequestType = Syncfusion.Blazor.Grids.Action.RowSelected,
                }, sfgridMatchedRecords);

                // Matching status 2 enables the allocation button and allows the operation. Any
                // other status, or no selection at all, blocks the operation.
                if(SelectedMatching != null && SelectedMatching[0].MatchingStatus == 2) {
                    allocationButtondisabled = false;
                    allowOperation = true;
                } else {
                    allowOperation = false;
                }

            }

            // Every user gets the preview back here; users outside AllocationManager get no button
            // changes in this method.
            showMatchingPreview = true;
            if (activeSessionContext.UserGroup == (int)PelleNiaLibrary.Tissue.User.UserPermissions.AllocationManager)
            {
                // The selection is read again. Status 1 enables the matching button and allows the
                // operation. Any other status disables both buttons and opens the deallocation
                // dialog; for status 2 this undoes the enabling done above.
                var SelectedMatcheds = await sfgridMatchedRecords.GetSelectedRecordsAsync();
                if (SelectedMatcheds.Count > 0)
                {
                    if (SelectedMatcheds[0].MatchingStatus == 1)
                    {
                        allowOperation = false;
                        MatchingButtonDisabled = false;
                       
                        allowOperation = true;
                        MatchingButtonDisabled = false;
                        ButtonText = StrRec["MatchingPage9"];
                        showMatchingPreview = true;
                    }
                    else
                    {
                        allocationButtondisabled = true;
                        MatchingButtonDisabled = true;
                        ButtonText = StrRec["MatchingPage9"];
                        VisibilityDeAlloc = true;
                    }
                }
            }

        }
        /// <summary>Content of preview pane</summary>
        protected string PreviewPaneContent { get; set; }
        /// <summary>Holds the id of the component to scroll into view.</summary>
        protected string ChildDivForScroll { get; set; }
        /// <summary>Boolean to show drag and drop element</summary>
        public bool IsOutsideDragging = false;
        /// <summary>Injection of the toast service</summary>
        [Inject]
        protected IToastService toastService { get; set; }
        /// <summary>
        /// The button caption and an empty matching object are set before the base initialization.
        /// pageloaded becomes true only after a 100 ms delay.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            ButtonText = StrRec["MatchingPage9"];
            matchingDataObject = new MatchingRetrieveAllObject();
            await base.OnInitializedAsync();
            await Task.Delay(100);
            pageloaded = true;
        }
        /// <summary>
        /// Async void click handler: it allocates the first selected matching row and then
        /// re-renders. It needs a non-null SelectedMatching.
        /// </summary>
        private async void OnClickAllocatePat(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            await AllocSelectedRecord(SelectedMatching[0]);
            StateHasChanged();
        }
        /// <summary>
        /// Async void click handler: it deallocates the first selected matching row without
        /// touching the dialog flag or the grid indexes.
        /// </summary>
        private async void OnClickDeAllocatePat(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            await DeAllocSelectedRecord(SelectedMatching[0]);
            StateHasChanged();
        }
        /// <summary>Toggle that decides whether the preview pane follows the mouse</summary>
        protected static int moveSurface = 1;
        /// <summary>Handles mouse movement on the preview pane</summary>
        /// <param name="args">Mouse event args</param>
        protected async Task dashboardMatchingPreview_OnMouseMove(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            // Only the recipient preview pane follows the mouse; when it is hidden, mouse movement
            // is ignored.
            if (showOPPreviewPane == true)
            {
                // moveSurface is static, so this toggle is shared by every instance of the
                // component in the process. A positive value means the panel follows the pointer.
                if (moveSurface > 0)
                {
                    // Scales the horizontal offset by 100 over the column width. For example,
                    // ColumnWidth 50 and OffsetX 10 give 100 / 50 = 2, times 10 = 20.
                    double xPos = (100 / dashboardMatching.ColumnWidth) * args.OffsetX;
                    double yPos = args.OffsetY;
                    // The new position is the panel's current transition end plus the pointer
                    // offset, so the panel moves relative to where it is now.
                    double newX = dashboardMatchingPreview.Transition.End.Left + xPos;
                    double newY = dashboardMatchingPreview.Transition.End.Top + yPos;
                    StateHasChanged();
                    await dashboardMatching.MovePanel(dashboardMatchingPreview.ID, newX, newY, IsOutsideDragging);
                }
            }
        }
        /// <summary>Handles drag event ongoing</summary>
        /// <param name="args">Mouse event args</param>
        protected async Task dashboardMatchingPreview_OnDragStart(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            if (showOPPreviewPane == true)
            {
                // Uses the same position calculation as the mouse-move handler before the panel's
                // mouse-follow mode is toggled.
                double xPos = (100 / dashboardMatching.ColumnWidth) * args.OffsetX;
                double yPos = args.OffsetY;

                double newX = dashboardMatchingPreview.Transition.End.Left + xPos;
                double newY = dashboardMatchingPreview.Transition.End.Top + yPos;

                // The move is started without awaiting, and the resize below follows right away.
                _ = dashboardMatching.MovePanel(dashboardMatchingPreview.ID, newX, newY, IsOutsideDragging);

                // Flips the shared toggle, so dragging switches mouse-follow off when it was on. A
                // matching drag stop switches it back.
                moveSurface *= -1;
                // 98 is negated to -98, which is not positive, so the else branch sets size to 20
                // and the panel is resized to 20 by 20.
                int size = 98;
                size *= -1;
                if (size > 0)
                {
                    size = 98;
                }
                else
                {
                    size = 20;
                }

                await dashboardMatching.ResizePanel(dashboardMatchingPreview.ID, size, size);
            }
        }
        /// <summary>Handles release of mouse btn</summary>
        /// <param name="args">Mouse event args</param>
        protected async Task dashboardMatchingPreview_OnDragStop(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            if (showOPPreviewPane == true)
            {
                // The panel is looked up again by the id "dashboardMatchingRecipientPrev" and
                // moved to position 0, 0 without awaiting.
                dashboardMatchingPreview = await dashboardMatching.GetPanelObject("dashboardMatchingRecipientPrev");
                _ = dashboardMatching.MovePanel(dashboardMatchingPreview.ID, 0, 0);
                // Undoes the flip made in the drag start handler: a start followed by a stop takes
                // the toggle from 1 to -1 and back to 1.
                moveSurface *= -1;

                // Same trace as in the drag start handler: -98 is not positive, so the panel is
                // resized to 20 by 20.
                int size = 98;
                size *= -1;
                if (size > 0)
                {
                    size = 98;
                }
                else
                {
                    size = 20;
                }

                await dashboardMatching.ResizePanel(dashboardMatchingPreview.ID, size, size);
            }
        }

        private void callbackClick()
        {

        }

        /// <summary>
        /// Returns the record group name stored for this GUID under the recipient protocol form
        /// name.
        /// </summary>
        protected async Task<string> getRecipientName(string RecordGUID)
        {
            return await Tissue.TissueServer.TissueServerDataAccess.TissueServerSqlService.RecordGroupName_Get(RecordGUID, DbTables.Forms.Recipientprotocol_Base_Name);
        }

        /// <summary>
        /// Returns the record group name stored for this GUID under the transplantat protocol form
        /// name.
        /// </summary>
        private async Task<string> getTransplantName(string RecordGUID)
        {
            return await Tissue.TissueServer.TissueServerDataAccess.TissueServerSqlService.RecordGroupName_Get(RecordGUID, DbTables.Forms.Transplantprotocol_Base_Name);
        }

        /// <summary>
        /// Builds a short eOp label for one recipient record from the details of its recipient
        /// forms, with "n.a." when there is no suitable form.
        /// </summary>
        protected async Task<string> getOPEyeNAValue(string RecordGUID)
        {
            ApiResult _recordDetailsResult = await RestTissueDBAPI.ApiRecordDetailsGetAsync(RecordGUID, [
                DbTables.Forms.Recipientprotocol_Base_Name,
                DbTables.Forms.BasicInformationForm_Base_Name,
                DbTables.Forms.Transplantprotocol_Base_Name
            ]);

            string sJson = _recordDetailsResult.JsonResult;
            JsonConverter[] Converters = { new SingleOrArrayConverter<FormBase>() };
            TissueApiDto Records = JsonConvert.DeserializeObject<TissueApiDto>(sJson, new SingleOrArrayConverter<FormBase>());

            // A record without any recipient form yields "n.a.".
            if (Records.RecipientForms.Count == 0)
            {
                return "n.a.";
            }

            // Only the first RecipientPreOperativeBloodForm_6_5_0 is considered; other form
            // versions match nothing here and lead to "n.a." at the end.
            RecipientPreOperativeBloodForm_6_5_0 RecipientPreOperativeBloodForm_6_5_0 = Records.RecipientForms.FirstOrDefault(ele => ele.FormType == (int)FormModel.FormTypeEnum.RecipientPreOperativeBloodForm_6_5_0) as RecipientPreOperativeBloodForm_6_5_0;
            if(RecipientPreOperativeBloodForm_6_5_0 != null ) {

                Recipient_6_5_0 _Recipient_6_5_0 = Newtonsoft.Json.JsonConvert.DeserializeObject<Recipient_6_5_0>(RecipientPreOperativeBloodForm_6_5_0.FormXml);
                // The raw eOp value is the default result, so any value other than "nein" or "ja",
                // null included, is returned unchanged.
                string sReturner = _Recipient_6_5_0.RecipientGroup.eOp;
                switch (_Recipient_6_5_0.RecipientGroup.eOp)
                {
                    case "nein":
                        sReturner = "nein";
                        break;
                    case "ja":
                        sReturner = "ja";
                        // "ja" with a null outcome returns "ja". A known outcome is mapped to its
                        // short label, and any other outcome becomes "n=1".
                        if (_Recipient_6_5_0.RecipientGroup.eOpOutcome != null)
                        {
                            switch (_Recipient_6_5_0.RecipientGroup.eOpOutcome)
                            {
                                case "MRSA-Risiko":
                                    sReturner = "MRSA-Risiko";
                                    break;
                                case "RES_ESBL":
                                    sReturner = "RES.ESBL";
                                    break;
                                case "RES_ESBL_VRE":
                                    sReturner = "RES.ESBL+VRE";
                                    break;
                                case "RES_VancoR":
                                    sReturner = "RES.VancoR";
                                    break;
                                case "nicht_getestet":
                                    sReturner = "nt";
                                    break;
                                default:
                                    sReturner = "n=1";
                                    break;
                            }
                        }

                        break;
                }

                return sReturner;
            }

            return "n.a.";
        }

        /// <summary>
        /// Used for the "overview" check in HandleSearchButton and for navigating to the operation
        /// pages in StartDialog.
        /// </summary>
        [Inject] NavigationManager Navigation { get; set; }
    }
}
