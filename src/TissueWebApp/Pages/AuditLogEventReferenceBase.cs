/*
 * Backs a Blazor page, gated by the audit log view policy, that reads all audit log event
 * reference rows from the database once, on initialization.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages
{
    [Authorize(Policy ="Permissions.AuditLogs.View")]
    public class AuditLogEventReferenceBase : ComponentBase
    {
        [Inject]
        protected IJSRuntime JsRuntime { get; set; }

        [Inject]
        protected AuthenticationStateProvider authenticationStateProvider { get; set; }

        protected List<AuditLogEventReference>? AuditLogEventReferences { get; set; } = new();

        protected override void OnInitialized()
        {
            // The context is disposed when OnInitialized returns, so ToList must materialize the
            // rows before then for the list to stay usable.
            using var db = new CorneaBankDb1Context();
            AuditLogEventReferences = db.AuditLogEventReferences.ToList();
        }
    }
}
