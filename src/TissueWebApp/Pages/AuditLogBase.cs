/*
 * Backs a Blazor page, gated by the audit log view policy, that lists audit log entries, shows one
 * selected entry and filters by a date range. On initialization it builds Almgmt from the injected
 * HTTP context accessor and loads every entry through RetrieveAll. Clicking a grid row stores that
 * row and raises a flag to show its data change record.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Calendars;
using Microsoft.AspNetCore.Http;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages
{
    [Authorize(Policy = "Permissions.AuditLogs.View")]
    public class AuditLogBase : ComponentBase
    {
        protected List<string> ToolbarItems;
        [Inject]
        protected IHttpContextAccessor? HttpContextAccessor { get; set; }
        [Inject]
        protected IJSRuntime JsRuntime { get; set; }
        protected List<AuditLog>? AuditLogs { get; set; }

        protected bool ShowDataChangeRecord { get; set; } = false;
        protected AuditLog AuditLogSelected { get; set; }
        protected AuditLogManagement Almgmt { get; set; }
        protected override void OnInitialized()
        {
            // Must run before LoadAuditLogs, which calls RetrieveAll on this instance.
            Almgmt = new AuditLogManagement(HttpContextAccessor);
            LoadAuditLogs();
            StateHasChanged();
        }

        private void LoadAuditLogs()
        {
            AuditLogs = Almgmt.RetrieveAll();
        }

        #region Grid Events
        protected async Task AuditLogClickHandler(RecordClickEventArgs<AuditLog> args)
        {
            ShowDataChangeRecord = true;
            AuditLogSelected = args.RowData;
        }

        #endregion

        protected async void ValueChangeHandler(RangePickerEventArgs<DateTime?> args)
        {
            //When the date is cleared
            if (args.StartDate == null && args.EndDate == null)
            {
                // Clearing both dates reloads the full list of entries.
                LoadAuditLogs();
            }
            else
            {
                // Refetching first makes every filter start from the full list, so widening the
                // range after narrowing it brings entries back.
                LoadAuditLogs();

                // Only a set start date triggers filtering; with just an end date, the full list
                // stays.
                if (args.StartDate != null)
                {
                    // Both bounds are inclusive, so an entry stamped exactly at the start or end
                    // value is kept.
                    AuditLogs = AuditLogs.Where(o => 
                        o.Timestamp >= args.StartDate && 
                        o.Timestamp <= args.EndDate
                    ).ToList();
                }
            }
            StateHasChanged(); 
        }
    }
}
