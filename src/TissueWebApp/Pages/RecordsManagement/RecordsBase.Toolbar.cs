/*
 * Handles three actions for the records page: typing in the search box, adding an optional form to
 * the selected record, and applying an internal record filter. A search change clears grid
 * filtering, runs ExecuteSearch, then rebuilds GridQuery from RecordSearchTerm. An optional form
 * is added through FormsManagement, the record's form list is reloaded, and an audit event is
 * written whose id depends on the record type. The filter path maps the selected record type to
 * record type ids, asks ifmgmt for a filter id and display text, picks the matching RecordFilter,
 * then reloads the filters and the record list. All three read and write shared component state
 * such as SelectedRecord, SelectedRecordType, RecordFilters and selectedFilter.
 */
#pragma warning disable CS8625

using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.TissueServer.TissueServerAuditingClassLibrary.ExternalDb_Logging;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Settings;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Mvc;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Grids;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Microsoft.AspNetCore.Components.Forms;
using System.Text.Json;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Authorization;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    // Pages/FormsManagement is a namespace beside this one.
    using FormsManagement = PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry.FormsManagement;

    public partial class RecordsBase : ComponentBase
    {

        public async void SearchBoxValueChanged(ChangedEventArgs arg)
        {
            // Only reacts when the new value is non-null and searchButtonClicked is not set.
            if (arg.Value != null && !searchButtonClicked)
            {
                await sfgridRecords.ClearFilteringAsync();
                // The search runs with the RecordSearchTerm held before this change, because the
                // term is only updated below.
                await ExecuteSearch(false, false, RecordSearchTerm);

                string theString = "";
                theString = SearchBox?.Value.ToString();

                // The term is copied from the box only when the box text is empty. An emptied box
                // therefore sets RecordSearchTerm to "", and the else branch then gives GridQuery
                // a new Query with no conditions.
                if (theString == "")
                {
                    RecordSearchTerm = SearchBox?.Value.ToString();
                }

                if (RecordSearchTerm != "" && RecordSearchTerm != null)
                {
                    // A non-empty term builds the grid query through smgmt.OnInputAkten2 on
                    // sfgridRecords.
                    GridQuery = smgmt.OnInputAkten2(RecordSearchTerm, sfgridRecords, false);
                }
                else
                {
                    GridQuery = new Syncfusion.Blazor.Data.Query();
                }

                smgmt.searchIsStoredToDB = false;
            }

        }

        public async Task OptionalFormSelect(MenuEventArgs args)
        {


            int optionalFormID = -1;

            // The menu item id is the form type id as text. If it does not parse, formoptionTry is
            // false, the form type lookup below is skipped, and formName stays "".
            bool formoptionTry = int.TryParse(args.Item.Id, out optionalFormID);
            string formName = "";


            FormsManagement fmgmt = new FormsManagement(HttpContextAccessor);
            RecordManagement recmgmt = new RecordManagement(HttpContextAccessor);
            TissueServerDataAccess.Models.Record openOptionalForm = null;
            Guid OptionalFormGuid = Guid.Empty;
            if (SelectedRecord != null)
            {
                // When the form was added, this returns the updated record and fills
                // OptionalFormGuid through the out parameter.
                openOptionalForm = fmgmt.AddOptionalFormToRecord(SelectedRecord.RecordUniqueIdentifier, int.Parse(args.Item.Id), out OptionalFormGuid);
            }

            // A non-null result means the form was added. The page returns to its initial status,
            // SelectedRecord takes the updated record, and AllFormsOfRecord is reloaded for it.
            if (openOptionalForm != null)
            {
                pageStatus = (int)PageStatusEnum.initial;
                SelectedRecord = openOptionalForm;
                AllFormsOfRecord = fmgmt.GetFormsForRecordByRecordGuid(SelectedRecord.RecordUniqueIdentifier, false).ToList();
            }

            FormTypeManagement ftmgmt = new FormTypeManagement(HttpContextAccessor);
            TissueServerDataAccess.Models.FormType OptFormType = null;

            if (formoptionTry)
            {
                OptFormType = ftmgmt.GetFormType(optionalFormID);
                formName = OptFormType.FormTypeDisplayname;
            }

            // A new AuditLogInformation is created for each call, so the " Akte: " text is
            // appended to a fresh RecordNumber value.
            ali = new AuditLogInformation();

            ali.InformationDetail = formName;
            ali._logSourceName = "Record";
            ali.RecordNumber = ali.RecordNumber + " Akte: " + SelectedRecord.RecordNumber.ToString();

            // Each record type is checked on its own and writes one event id: 980, 981, 20032 or
            // 20033. A record of any other type writes no audit event.
            if (SelectedRecord.RecordType == TissueServerDataAccess.Models.RecordType.SpenderType)
            {

                cdbalmgmt.AddAuditLogEvent(980, LogEventSeverity.Information, "SpenderAddOptForm", ali, "", Guid.NewGuid(), null);
            }


            if (SelectedRecord.RecordType == TissueServerDataAccess.Models.RecordType.BrutschrankType)
            {
                cdbalmgmt.AddAuditLogEvent(981, LogEventSeverity.Information, "BrutschrankAddOptForm", ali, "", Guid.NewGuid(), null);
            }

            if (SelectedRecord.RecordType == TissueServerDataAccess.Models.RecordType.BrutschrankForeignType)
            {
                cdbalmgmt.AddAuditLogEvent(20032, LogEventSeverity.Information, "BrutschrankAddOptFormFremd", ali, "", Guid.NewGuid(), null);
            }

            if (SelectedRecord.RecordType == TissueServerDataAccess.Models.RecordType.LocationBasedNoContact)
            {
                cdbalmgmt.AddAuditLogEvent(20033, LogEventSeverity.Information, "BrutschrankAddOptFormLU", ali, "", Guid.NewGuid(), null);
            }

            // Re-renders the component so it shows the new record state and form list.
            StateHasChanged();
        }


        public async Task ApplyInternalFilter_Executed(bool isReset)
        {

            try
            {
                internalfilterApplied = true;

                // Holds a single 0 until one of the two record type GUIDs matches. With no match,
                // the Contains checks below compare only against 0.
                int[] recordTypes = new int[1];

                searchApplied = true;

                int recfilterIDtmp = -1;
                // Set the setting module name for the Record Filter

                ifmgmt._settingModuleName = settingModuleName;

                // Guid.ToString() gives the lowercase hyphenated form, which is why a plain string
                // comparison against the literal can match.
                if (SelectedRecordType.RecordTypeGuid.ToString() == "66c55000-9879-471b-84a6-87baeb386f76")
                {
                    recordTypes = new[] { RecordType.SpenderType };
                    recfilterIDtmp = SelectedRecordType.RecordTypeId;

                }

                if (SelectedRecordType.RecordTypeGuid.ToString() == "3671b3ae-46f7-49e8-80f1-48ecb2fbbbd8")
                {
                    // This GUID groups three record type ids, so a selected type of any of the
                    // three counts as included.
                    recordTypes = new[] { RecordType.BrutschrankType, RecordType.BrutschrankForeignType, RecordType.LocationBasedNoContact };

                    recfilterIDtmp = SelectedRecordType.RecordTypeId;
                }
                string displaytext = "";
                // Returns the filter id and fills displaytext through the ref parameter. A reset
                // then overrides the id with -1.
                int recfilterID = ifmgmt.applyInternalFilter(ref displaytext);

                if (isReset)
                {
                    recfilterID = -1;
                }
                ifmgmt.RecordFilterStatus = recfilterID;


                RecordFilter selectedAppliedFilter;
                selectedAppliedFilter = new RecordFilter();

                if (recfilterID != -1)
                {
                    if (recordTypes.Contains(SelectedRecordType.RecordTypeId))
                    {
                        // A filter matches only when both its id and its display name equal what
                        // ifmgmt returned. With no match, FirstOrDefault gives null and the reload
                        // below is skipped.
                        selectedAppliedFilter = RecordFilters.Where(rf => rf.RecordFilterId == recfilterID && rf.RecordFilterDisplayName == displaytext).FirstOrDefault();
                    }
                }
                else
                {
                    // Select Displaytext and set Dropdown Menu
                    if (recordTypes.Contains(SelectedRecordType.RecordTypeId))
                    {
                        // With id -1, the filter with RecordFilterId 4 for the same record type is
                        // chosen. The other types in recordTypes keep the blank RecordFilter
                        // created above.
                        if (SelectedRecordType.RecordTypeId == RecordType.SpenderType)
                        {
                            selectedAppliedFilter = RecordFilters.Where(rf => rf.RecordFilterId == 4 && rf.RecordType == RecordType.SpenderType).FirstOrDefault();
                        }
                        if (SelectedRecordType.RecordTypeId == RecordType.BrutschrankType)
                        {
                            selectedAppliedFilter = RecordFilters.Where(rf => rf.RecordFilterId == 4 && rf.RecordType == RecordType.BrutschrankType).FirstOrDefault();
                        }



                    }
                }



                // A blank RecordFilter is not null, so this branch also runs when no type matched
                // and the name is taken from an empty filter.
                if (selectedAppliedFilter != null)
                {
                    selectedFilter = selectedAppliedFilter;
                    selectedFilterName = selectedAppliedFilter.RecordFilterDisplayName;
                    // Then Run Query
                    LoadRecordFilters(false);
                    // The record list loads after the filters are reloaded. ifmgmt is told the
                    // filter completed only after the list load finishes.
                    await LoadRecordList();

                    ifmgmt.InternalFilterCompleted(selectedAppliedFilter, internalfilterApplied);
                }

                selectedAppliedFilter = null;
            }
            catch (Exception)
            {
            }


        }

    }
}
