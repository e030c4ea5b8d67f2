/*
 * Code-behind for the records page that handles four kinds of user action: double-clicking a grid
 * row to open a record for editing, single-clicking a row to preview it, creating a record through
 * its type's registration form, and opening one of a record's forms. The methods share component
 * state. SelectedRecord and SelectedRecordType decide which forms, templates and print buttons
 * apply. AllFormsOfRecord lists the record's forms. SelectedForm, SelectedFormType and
 * formSpecToLoad describe the form being shown. SelectedRecordType must be set before
 * PrepareNewRecordForm, GetActiveRegistrationForm or DisableOptionalFormsButton run, and
 * SelectedRecord before LoadRecordData. Opening, previewing and creating a record each write an
 * audit event through cdbalmgmt, chosen by record type.
 */
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.TissueServer.TissueServerAuditingClassLibrary.ExternalDb_Logging;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataInputCheck;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Helper;
using MudBlazor;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using System.Net.Http.Headers;
using System.Xml;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Http;
using System.Data;
using Syncfusion.Blazor.Popups;
using Newtonsoft.Json;
using Syncfusion.Blazor.SplitButtons;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Authentication;
using System.Security.Claims;
using Syncfusion.Blazor.BarcodeGenerator;
using System;
using Syncfusion.Blazor.GridExport;
using Microsoft.AspNetCore.Authorization;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    // Pages/FormsManagement is a namespace beside this one.
    using FormsManagement = PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry.FormsManagement;

    public partial class RecordsBase : ComponentBase
    {
        /// <summary>
        /// Resets the page to edit mode and clears any open form before taking the clicked row as
        /// the selected record, so state from the previous record does not carry over.
        /// </summary>
        public async Task OpenRecord(RecordDoubleClickEventArgs<Record> args)
        {
            isSideNavMenuClicked = false;
            OperationName = "Akte bearbeiten";
            pageStatus = (int)PageStatusEnum.initial;
            ClearForm();

            SelectedRecord = args.RowData;
            // First throws InvalidOperationException if AllRecordTypes has no entry for the
            // record's type id, and that stops the whole open.
            SelectedRecordType = AllRecordTypes.Where(rt => rt.RecordTypeId == SelectedRecord.RecordType).First();

            // LoadRecordData has no await in its body, so it runs to the end before this call
            // returns and AllFormsOfRecord is already filled here.
            LoadRecordData();
            // Default position for page turning; it is replaced below only if the clicked row is
            // found in recordsForTurnPageIndexed.
            currentRecordIndex = 0;

            if (SelectedRecord.RecordType == RecordType.BrutschrankType)//Brutschrank-Akte
            {
                try
                {
                    printViroloyVisible = false;
                    printReleasedisabled = await pdfDisabled();
                    printReleaseVisible = true;
                    // The graft record is looked up again in AllRecordsOfType by record number.
                    // First throws if the number is not there, and that lands in the catch below.
                    SelectedTransplantatRecord = AllRecordsOfType.Where(o => o.RecordNumber == SelectedRecord.RecordNumber).First();
                    //load spender relevant data
                    if (AllRecordsOfSpenders == null)
                        await loadSpenderRelevantData();
                    // The donor is the record whose unique identifier equals the graft's
                    // AssociatedRecordGuid. If no donor matches, First throws and the catch clears
                    // the link.
                    SelectedTransplantatSpenderRelationRecord = AllRecordsOfSpenders.Where(o => (o.RecordUniqueIdentifier == SelectedTransplantatRecord.AssociatedRecordGuid)).First();

                    // The form data of both graft and donor is kept together in
                    // matchingDataObject, and the correlation below stores the ids that tie the
                    // two records.
                    matchingDataObject.FormDataOfTransplantat = GetFormData(args.RowData.RecordNumber);
                    matchingDataObject.FormDataOfSpender = GetFormData(SelectedTransplantatSpenderRelationRecord.RecordNumber);

                    selectedSpenderTransplantatCorrelation.TransplantatRecordUniqueIdendtifier = SelectedTransplantatRecord.RecordUniqueIdentifier;
                    selectedSpenderTransplantatCorrelation.SpenderRecordUniqueIdendtifier = SelectedTransplantatSpenderRelationRecord.RecordUniqueIdentifier;
                    selectedSpenderTransplantatCorrelation.SpenderRecordId = SelectedTransplantatSpenderRelationRecord.RecordNumber;
                    PrintLabelButtonVisible = true;
                }
                catch (Exception)
                {
                    // Any failure while linking the graft to its donor is caught here and the
                    // graft-specific state is cleared, so opening the record and writing its
                    // audit entry still go ahead.
                    PrintLabelButtonVisible = false;
                    matchingDataObject.FormDataOfTransplantat = default;
                    matchingDataObject.FormDataOfSpender = default;
                    selectedSpenderTransplantatCorrelation.TransplantatRecordUniqueIdendtifier = default;
                    selectedSpenderTransplantatCorrelation.SpenderRecordUniqueIdendtifier = default;
                    selectedSpenderTransplantatCorrelation.SpenderRecordId = default;
                }

            }
            else if (SelectedRecord.RecordType == RecordType.BrutschrankForeignType)//Brutschrank-Akte Fremd
            {
                // These two branches leave PrintLabelButtonVisible unchanged, so it keeps whatever
                // value it had from the last record opened.
                printViroloyVisible = false;
                printReleasedisabled = await pdfDisabled();
                printReleaseVisible = false;
            }
            else if (SelectedRecord.RecordType == RecordType.LocationBasedNoContact)//Brutschrank-Akte LU
            {
                printViroloyVisible = false;
                printReleasedisabled = await pdfDisabled();
                printReleaseVisible = false;
            }
            else if (siteName == "HOM")//Spender-Akte
            {
                printReleaseVisible = false;
                PrintLabelButtonVisible = true;
                printViroloyVisible = true;
            }
            else
            {
                printReleaseVisible = false;
                PrintLabelButtonVisible = false;
                printViroloyVisible = false;
            }

            // Maps the grid row index to the record's position in the paging list. For example, if
            // the entry with IndexForPaging 5 sits at list position 2, currentRecordIndex becomes
            // 2; if no entry matches, it stays 0.
            RecordIndexed? tempIndexed = recordsForTurnPageIndexed.Where(o => o.IndexForPaging == args.RowIndex)?.FirstOrDefault();
            if (tempIndexed != null)
            {
                currentRecordIndex = recordsForTurnPageIndexed.IndexOf(tempIndexed);
            }

            printPDFdisabled = await pdfDisabled();

            ali = new AuditLogInformation();
            ali.InformationDetail = "";
            ali._logSourceName = "Record";
            ali.RecordNumber += SelectedRecord.RecordNumber;
            // Each of the four known record types writes its own audit event; any other type opens
            // without an audit entry.
            switch (SelectedRecord.RecordType)
            {
                case RecordType.SpenderType://Spender
                    cdbalmgmt.AddAuditLogEvent((int)ServerOrchestrationMessageType.SpenderRecordOpen, LogEventSeverity.Information, "SpenderRecordOpen", ali, "", Guid.NewGuid());
                    break;
                case RecordType.BrutschrankType://Brutschrank - Eigen
                    cdbalmgmt.AddAuditLogEvent((int)ServerOrchestrationMessageType.BrutschrankRecordOpen, LogEventSeverity.Information, "BrutschrankRecordOpen", ali, "", Guid.NewGuid());
                    break;
                case RecordType.BrutschrankForeignType://Brutschrank - Fremd
                    cdbalmgmt.AddAuditLogEvent((int)ServerOrchestrationMessageType.BrutschrankRecordOpenFremd, LogEventSeverity.Information, "BrutschrankRecordOpenFremd", ali, "", Guid.NewGuid());
                    break;
                case RecordType.LocationBasedNoContact://Brutschrank - LU
                    cdbalmgmt.AddAuditLogEvent((int)ServerOrchestrationMessageType.BrutschrankRecordOpenLU, LogEventSeverity.Information, "BrutschrankRecordOpenLU", ali, "", Guid.NewGuid());
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Refreshes the validation summary and the form list for SelectedRecord, then asks the
        /// component to re-render; it throws if SelectedRecord is null.
        /// </summary>
        private async void LoadRecordData()
        {
            var dataInputChecks = new DataInputChecks(HttpContextAccessor);
            SelectedRecordFormValidationSummary = dataInputChecks.GetFormValidationSummaryForRecord(SelectedRecord.RecordUniqueIdentifier);

            var formManager = new FormsManagement(HttpContextAccessor);
            // The newest version of each form, as after creating a record or adding a form (the
            // stack listed every version before).
            AllFormsOfRecord = formManager.GetFormsForRecordByRecordGuid(SelectedRecord.RecordUniqueIdentifier, false).ToList();

            StateHasChanged();
        }

        public async Task PreviewRecord(RecordClickEventArgs<Record> args)
        {
            // A RowIndex of -1 marks a click that did not land on a data row.
            if (args.RowIndex != -1)
            {
                SelectedRecord = args.RowData;
                isSideNavMenuClicked = false;
                // The return value is discarded, but the call also writes template 1 into
                // RecordHtmlTemplate2. The next line then overwrites it with template 2, so the
                // field ends up holding the type 2 template.
                await GetRecordHtmlTemplate(1);
                RecordHtmlTemplate2 = await GetRecordHtmlTemplate(2);
                LoadRecordData();

                showPreviewPane = true;
                ali = new AuditLogInformation();
                ali.InformationDetail = "";
                ali._logSourceName = "Record";
                ali.RecordNumber += SelectedRecord.RecordNumber;

                // The same record-type switch as in OpenRecord, but it logs a selection event
                // rather than an open event.
                switch (SelectedRecord.RecordType)
                {
                    case RecordType.SpenderType://Spender
                        cdbalmgmt.AddAuditLogEvent((int)ServerOrchestrationMessageType.SpenderRecordSelected, LogEventSeverity.Information, "SpenderRecordSelected", ali, "", Guid.NewGuid());
                        break;
                    case RecordType.BrutschrankType://Brutschrank - Eigen
                        cdbalmgmt.AddAuditLogEvent((int)ServerOrchestrationMessageType.BrutschrankRecordSelected, LogEventSeverity.Information, "BrutschrankRecordSelected", ali, "", Guid.NewGuid());
                        break;
                    case RecordType.BrutschrankForeignType://Brutschrank - Fremd
                        cdbalmgmt.AddAuditLogEvent((int)ServerOrchestrationMessageType.BrutschrankRecordSelectedFremd, LogEventSeverity.Information, "BrutschrankRecordSelectedFremd", ali, "", Guid.NewGuid());
                        break;
                    case RecordType.LocationBasedNoContact://Brutschrank - LU
                        cdbalmgmt.AddAuditLogEvent((int)ServerOrchestrationMessageType.BrutschrankRecordSelectedLU, LogEventSeverity.Information, "BrutschrankRecordSelectedLU", ali, "", Guid.NewGuid());
                        break;
                    default:
                        break;
                }

                StateHasChanged();
            }
            else
            {
                //Header was clicked
                showPreviewPane = false;
            }
        }

        /// <summary>
        /// Renders the preview for the selected record's number on each call and gives empty markup
        /// when no record is selected.
        /// </summary>
        protected MarkupString GetRecordPreview(int templateType)
        {
            var previewRenderer = new DataPreviewRenderer(HttpContextAccessor);
            if (SelectedRecord != null)
            {
                string html = previewRenderer.GetRenderedOutput(templateType, SelectedRecord.RecordNumber);
                return (MarkupString)html;
            }
            return (MarkupString)"";
        }

        /// <summary>
        /// Besides returning the template, this stores it in RecordHtmlTemplate2, so any caller
        /// (GetRenderTemplateString too) replaces what that field held.
        /// </summary>
        private async Task<RecordHtmlTemplate> GetRecordHtmlTemplate(int TemplateTypeId)
        {
            var templateManager = new RecordHtmlTemplateManager(HttpContextAccessor);
            RecordHtmlTemplate2 = templateManager.GetRecordPreviewForRecordGuid(TemplateTypeId, SelectedRecord.RecordUniqueIdentifier);

            return RecordHtmlTemplate2;
        }
        /// <summary>
        /// A missing template gives empty markup instead of a null dereference on Template.
        /// </summary>
        protected async Task<MarkupString> GetRenderTemplateString(int type)
        {
            var template = await GetRecordHtmlTemplate(type);
            if (template == null)
                return (MarkupString)"";

            return (MarkupString)template.Template;
        }



        public void ClosePreviewRecord()
        {
            showPreviewPane = false;
        }



        #region create a new record
        /// <summary>
        /// Needs SelectedRecordType to be set. If the type has no active registration form,
        /// activeFormName becomes null and the previous SelectedFormType and formSpecToLoad stay as
        /// they were.
        /// </summary>
        public void PrepareNewRecordForm()
        {
            OperationName = "Neuanlage Akte";

            FormType? registrationForm = null;

            registrationForm = GetActiveRegistrationForm();
            activeFormName = registrationForm?.FormTypeDisplayname;

            if (registrationForm != null)
            {
                string spec = registrationForm.FormTypeDescription;
                var xmlDoc = new XmlDocument();
                // The form type's description holds the form layout as XML; LoadXml throws
                // XmlException if it is not well-formed.
                xmlDoc.LoadXml(spec);


                SelectedFormType = registrationForm;
                formSpecToLoad = xmlDoc;
            }
        }

        /// <summary>
        /// Takes the entered registration data as a string from the form component and creates a
        /// record of the selected type's variation. If no record comes back, the page and audit log
        /// stay untouched.
        /// </summary>
        public async Task SaveNewRecordForm()
        {
            string data = await enrollmentForm.GetFormData();
            var recordManager = new RecordManagement(HttpContextAccessor);

            var record = recordManager.CreateNewRecord(SelectedRecordType.RecordTypeVariationGuid, data, null, 1);
            if (record != null)
            {
                pageStatus = (int)PageStatusEnum.initial;
                OperationName = "Akte bearbeiten";
                SelectedRecord = record;

                ReloadForms();
                // The new record's first form is opened at once. First throws if the record was
                // created without any form.
                FormDatum fd = AllFormsOfRecord.First();

                OpenForm(fd);
                StateHasChanged();

                string label = AllRecordTypes.Where(o => o.RecordTypeId == record.RecordType).First().RecordTypeShortName;

                List<ComparerInformationResult> result = new List<ComparerInformationResult>();
                // Comparing a blank Record with the new one lists the properties the new record
                // has set, and these go into the audit details.
                result = ObjectComparer.GetChangedProperties(new Record(), record, false, true, null);

                // The details array is sized as one label slot plus one slot per changed property.
                // With three changes it has length 4: index 0 holds the record type label and
                // indexes 1 to 3 hold "name: value" pairs.
                int addtionInformation = 1;

                ali = new AuditLogInformation();
                ali._logSourceName = "Record";
                ali.InformationDetail = SelectedRecord.RecordNumber.ToString();
                ali.InformationDetails = new string[addtionInformation + result.Count()];
                ali.InformationDetails[0] = (" Akte: " + label);
                if (result.Count() > 0) {
                    foreach (var r in result)
                    {
                        ali.InformationDetails[addtionInformation] = (r.propertyName + ": " + r.propertyValue);
                        addtionInformation++;
                    }
                }

                switch (SelectedRecord.RecordType)
                {
                    case RecordType.SpenderType://Spender
                        cdbalmgmt.AddAuditLogEvent((int)ServerOrchestrationMessageType.SpeichernNeuSpenderAkte, LogEventSeverity.Information, "SpeichernNeuSpenderAkte", ali, "", Guid.NewGuid());
                        break;
                    case RecordType.BrutschrankType://Brutschrank - Eigen
                        cdbalmgmt.AddAuditLogEvent((int)ServerOrchestrationMessageType.SpeichernNeueBrutschrankAkte, LogEventSeverity.Information, "SpeichernNeueBrutschrankAkte", ali, "", Guid.NewGuid());
                        break;
                    case RecordType.BrutschrankForeignType://Brutschrank - Fremd
                        cdbalmgmt.AddAuditLogEvent((int)ServerOrchestrationMessageType.SpeichernNeueBrutschrankAkteFremd, LogEventSeverity.Information, "SpeichernNeueBrutschrankAkteFremd", ali, "", Guid.NewGuid());
                        break;
                    case RecordType.LocationBasedNoContact://Brutschrank - LU
                        cdbalmgmt.AddAuditLogEvent((int)ServerOrchestrationMessageType.SpeichernNeueBrutschrankAkteLU, LogEventSeverity.Information, "SpeichernNeueBrutschrankAkteLU", ali, "", Guid.NewGuid());
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        #region GetData

        /// <summary>
        /// Finds the form type that is marked as the registration form and active for new records
        /// of SelectedRecordType. The break leaves only the inner loop, so if several memberships
        /// qualify the last one wins; it returns null if none qualify.
        /// </summary>
        private FormType GetActiveRegistrationForm()
        {
            FormType? registrationForm = null;
            foreach (var x in RecordTypeFormTypeMemberships)
            {
                if (x.IsRecordRegistrationForm && x.MappingActiveForNewRecord && x.RecordTypeId == SelectedRecordType.RecordTypeId)
                {
                    foreach (var ft in AllFormTypes)
                    {
                        if (ft.FormTypeId == x.FormTypeId)
                        {
                            registrationForm = ft;
                            break;
                        }
                    }
                }
            }
            return registrationForm;
        }

        #endregion


        #region open forms

        /// <summary>
        /// Opens the first form selected in the forms grid and does nothing when the grid has no
        /// selection.
        /// </summary>
        public void OpenForm()
        {
            if (sfGridForms.SelectedRecords.Count == 0)
                return;

            var form = sfGridForms.SelectedRecords.First();
            OpenForm(form);
        }

        /// <summary>
        /// If the form's type is not in AllFormTypes, the previous SelectedFormType and
        /// formSpecToLoad are kept, while SelectedForm still switches to fd.
        /// </summary>
        public void OpenForm(FormDatum fd)
        {
            var formType = GetFormType(fd.FormType);
            if (formType != null)
            {
                string spec = formType.FormTypeDescription;
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(spec);

                SelectedFormType = formType;
                formSpecToLoad = xmlDoc;
            }

            // SelectedForm is assigned before the status, attachment, signature and query lists
            // are loaded.
            SelectedForm = fd;
            LoadSdvCheckStatus();
            LoadRequiredAttachmentList();
            LoadRequiredSignatureList();
            LoadSignaturesForForm(fd);
            LoadManualQueries();

            // Locked or invalidated forms open read-only; every other status can be edited.
            if (fd.FormStatus == (int)EnrollmentStatus.Lock || fd.FormStatus == (int)EnrollmentStatus.Invalidated)
            {
                FormisEditable = false;
            }
            else
            {
                FormisEditable = true;
            }

            StateHasChanged();
        }

        #endregion

        /// <summary>
        /// Dropping the form and its layout spec together keeps them from belonging to different
        /// forms.
        /// </summary>
        public void ClearForm()
        {
            SelectedForm = null;
            SelectedFormType = null;
            formSpecToLoad = null;

            StateHasChanged();
        }

        /// <summary>
        /// The loop does not stop at the first hit, so with duplicate ids the last matching form
        /// type is returned; it returns null when none match.
        /// </summary>
        protected FormType GetFormType(int formTypeId)
        {
            FormType ft = null;
            foreach (var form in AllFormTypes)
            {
                if (form.FormTypeId == formTypeId)
                {
                    ft = form;
                }
            }
            return ft;
        }

        /// <summary>
        /// Starts as true and becomes false if the selected type has any form with minimum
        /// occurrence 0, or if no record is selected. A donor record with status 3 or higher
        /// returns true in every case. For example, an incubator record whose type has an optional
        /// form gives false. SelectedRecordType must not be null, since it is read before
        /// SelectedRecord is checked.
        /// </summary>
        public bool DisableOptionalFormsButton()
        {
            bool enable = true;
            foreach (var memberships in RecordTypeFormTypeMemberships)
            {
                if (memberships.FormMinOccurance == 0 && memberships.RecordTypeId == SelectedRecordType.RecordTypeId)
                {
                    enable = false;
                }
            }

            if (SelectedRecord == null)
                enable = false;
            else if (SelectedRecord.RecordType == RecordType.SpenderType && SelectedRecord.RecordStatus >= 3)
                enable = true;

            return enable;
        }



        protected async Task NewRecordItemSelected(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {
            await Task.Yield(); // avoids a potential race if a user click too close to the opening of the dialog
            // The menu item's Id carries the record type id; int.Parse throws FormatException if
            // it is not numeric.
            int recordTypeID = int.Parse(args.Item.Id);
            var recordTypeManager = new RecordTypeManagement(HttpContextAccessor);
            SelectedRecordType = recordTypeManager.GetRecordType(recordTypeID);

            // The page switches to new-record mode before the registration form is prepared for
            // the chosen type.
            pageStatus = (int)PageStatusEnum.newRecord;
            PrepareNewRecordForm();

            StateHasChanged();
        }
    }

}
