/*
 * Sets up the records page after it renders, runs record searches and loads the comment preview
 * for the selected record. On every render the search override is cleared and the grid layout is
 * reloaded. Only the first render registers the JavaScript comment handler, loads the user's
 * profile and stored sizes, and runs a search. That search either targets a record passed in the
 * query or applies the stored filters. PreviewComments copies the selected record's identifiers
 * into a template, and a CommentManagement instance fills the comment buffer from it.
 */
using global::Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Inputs;
using PelleNia.TissueServer.TissueServerAuditingClassLibrary.ExternalDb_Logging;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Logic;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    public partial class RecordsBaseEm : ComponentBase
    {
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            RecFilterForSearchOverWrite = null;
            // The grid layout and the stored column settings come first (RecordsBaseEm.GridLayout.cs).
            await LoadGridLayoutAfterRender(firstRender);
            // hasRenderd is set only after all the setup below has finished, so the one-time block
            // cannot run a second time.
            if (!firstRender || hasRenderd)
                return;

            CommentViewSelectorDisabled = true;
            CommentInIdleClearedByUser = false;
            // The reference is kept in a field and passed to the script so that JavaScript can
            // call back into this component's invokable methods.
            dotNetRefDeleteComment = DotNetObjectReference.Create(this);
            await JS.InvokeVoidAsync("registerCommentHandler", dotNetRefDeleteComment);

            ClaimsPrincipal user = HttpContextAccessor?.HttpContext?.User;
            string userName = user.Identity.Name;
            int userId = umgmt.GetUserIdByHttpName(userName);
            UProf = upmgmt.getUserProfile(userId);
            // A null result means there are no stored settings, so both size steps are skipped.
            // Otherwise both steps read the same list.
            List<Dictionary<string, Dictionary<string, string>>> userSettings = ReadSettings(userId);
            if (userSettings != null)
            {
                await applySizesFromUserProfileSetting(userSettings);
                await applySizesFromUserProfileSettingOP(userSettings);
            }

            // When a surgery id came in the query, the search term is built from the label,
            // RecordLabelText5 and the date's ToString text, joined by spaces. For example, "R12"
            // and "X" give "R12 X " followed by the date text.
            if (QueryPassedSurgeryId.HasValue)
            {
                useSingleSearchTermGlobal = true;
                bufferRecordForWLSwitch = SelectedRecord;
                if (SelectedRecord != null)
                {
                    RecordSearchTerm = SelectedRecord.RecordLabel + " " + SelectedRecord.RecordLabelText5 + " " + SelectedRecord.RecordLabelDate1.ToString();
                }
                else
                {
                    RecordSearchTerm = "";
                }

                // isPageLoad stays true after this search, because this branch never resets it.
                smgmt.isPageLoad = true;
                await ExecuteSearch(false, true, RecordSearchTerm);
                // Narrows the results to rows matching the selected record on all three fields;
                // this dereferences SelectedRecord, so it runs only when SelectedRecord is set.
                if (SelectedRecord != null)
                {
                    AllRecordsOfType = AllRecordsOfType.Where(o => o.RecordLabel == SelectedRecord.RecordLabel
                        && o.RecordLabelText5 == SelectedRecord.RecordLabelText5
                        && o.RecordLabelDate1 == SelectedRecord.RecordLabelDate1).ToList();
                }
                // The term is cleared after the search, so the narrowed results stay in the grid
                // while the search box shows no text.
                RecordSearchTerm = "";
            }
            else
            {
                if (SelectedRecord != null)
                {
                    RecordSearchTerm = SelectedRecord.RecordLabel + " " + SelectedRecord.RecordLabelText5 + " " + SelectedRecord.RecordLabelDate1.ToString();
                }
                else
                {
                    RecordSearchTerm = "";
                }

                RecordManagement recordManagement = new RecordManagement(HttpContextAccessor);

                // On the first pass applyFilters runs even when ReadFilters returns nothing. On
                // later passes it runs only if at least one filter was read, and isPageLoad is set
                // true just while the search settings are read. Both paths wait 200 ms before
                // applying filters.
                if (allfoundFilterSettings.Count == 0)
                {
                    allfoundFilterSettings = ReadFilters();
                    await Task.Delay(200);
                    await applyFilters();
                    allFoundSearchSettings = smgmt.ReadSearchSettings(UProf, settingModuleName);
                    smgmt.isPageLoad = false;
                }
                else
                {
                    allfoundFilterSettings = ReadFilters();
                    await Task.Delay(200);
                    if (allfoundFilterSettings.Count > 0)
                    {
                        await applyFilters();
                    }
                    smgmt.isPageLoad = true;
                    allFoundSearchSettings = smgmt.ReadSearchSettings(UProf, settingModuleName);
                    smgmt.isPageLoad = false;
                }

                // This default search passes true as the first argument and an empty term, unlike
                // the query branch.
                await ExecuteSearch(true, false, "");
                int currentViewRecordCount = sfgridRecords.GetCurrentViewRecordsAsync().Result.Count;
            }

            hasRenderd = true;
            // The re-render happens before the active filter is recorded and before the script is
            // asked to scroll the grid to selectedRowIndexRecipients.
            StateHasChanged();
            currentlyActiveInternalFilter = selectedFilter;
            await JsRuntime.InvokeVoidAsync("scroll", "sfgridRecords", selectedRowIndexRecipients);
        }

        /// <summary>
        /// Text-change handler. It ignores null or empty values and does nothing while
        /// searchButtonClicked is set.
        /// </summary>
        protected async void Search(ChangedEventArgs arg)
        {
            if (arg.Value != null && arg.Value != "" && !searchButtonClicked)
            {
                RecordSearchTerm = arg.Value.ToString();
                int resultcount = await ExecuteSearch(false, false, RecordSearchTerm);
            }
        }

        /// <summary>
        /// Button path. It searches only for a non-empty term and then writes audit event 920 with
        /// the term as its detail.
        /// </summary>
        protected async Task Search()
        {
            if (this.RecordSearchTerm != null && this.RecordSearchTerm != "")
            {
                int resultcount = await ExecuteSearch(false, false, RecordSearchTerm);

                ali = new AuditLogInformation();
                ali.InformationDetail = RecordSearchTerm;
                ali._logSourceName = "Record";
                cdbalmgmt.AddAuditLogEvent(920, LogEventSeverity.Information, "RecordsEmSuche", ali, "", Guid.NewGuid());
            }
        }

        /// <summary>
        /// Does nothing when no record is selected. The template carries only the record's number,
        /// unique identifier and type.
        /// </summary>
        protected async Task PreviewComments()
        {
            if (this.SelectedRecord != null)
            {
                CurrentEditingObjectForAutoSave = null;
                WarteListeKomplett newcomment = new WarteListeKomplett();
                newcomment.EmpfRecordNumber = this.SelectedRecord.RecordNumber;
                newcomment.EmpfRecordUniqueIdentifier = this.SelectedRecord.RecordUniqueIdentifier;
                newcomment.EmpfRecordType = this.SelectedRecord.RecordType;

                CommentManagement previewCmgmt = new CommentManagement(HttpContextAccessor, AuthorizationService);
                // Delete buttons are shown exactly when deleted entries are excluded from the
                // list.
                previewCmgmt.setDeleteButtonDisplayStatus(!includeDetedEntriesInCommentsList);

                bool? hideDeletedEntries = !includeDetedEntriesInCommentsList;
                var comments = itemInEdition;
                // Preview fills comments and patientComment through their ref arguments. The
                // comments result is stored in commentsBuffer at the end.
                previewCmgmt.Preview(newcomment.EmpfRecordNumber, newcomment, ref comments, CurrentEditingObjectForAutoSave, ref patientComment, includeDetedEntriesInCommentsList, hideDeletedEntries);

                this.bCommentsSaveButtonDisabled = false;
                // Saving stays disabled for users who cannot edit comments.
                if (!_canEditComments)
                {
                    this.bCommentsSaveButtonDisabled = true;
                }

                // When Preview requests identifier assignment for erroneous comments, the instance
                // that ran the preview is kept in privateCmgmt.
                if (previewCmgmt.mgmtTMPforAssigningIdentifiersToErronousCommentsIsRequested)
                {
                    privateCmgmt = new CommentManagement(HttpContextAccessor, AuthorizationService);
                    privateCmgmt = previewCmgmt;
                }

                this.commentsBuffer = comments;
            }
        }
    }
}
