/*
 * Defines two small data holders with public get/set properties and no logic of their own.
 * StatusChangeDDL pairs a display string with an integer, and RecordStatusHelper pairs an integer
 * status with a record's Guid.
 */
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using System.Reflection.Metadata;
using Microsoft.JSInterop;
using Action = System.Action;
using PelleNia.Tissue.TissueServer.TissueWebApp.Helper;
using Microsoft.AspNetCore.Components.Authorization;
using System.Security.Authentication;
using Microsoft.Extensions.Localization;
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

using Syncfusion.Blazor.DropDowns;
using PelleNia.TissueServer.TissueServerAuditingClassLibrary.ExternalDb_Logging;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    /// <summary>
    /// Text is the readable label and Value the integer that goes with it; neither is checked or
    /// defaulted here.
    /// </summary>
    public class StatusChangeDDL
    {
        public String Text { get; set; }
        public int Value { get; set; }
    }
    /// <summary>
    /// Links a status number to one record through its unique identifier rather than its record
    /// number.
    /// </summary>
    public class RecordStatusHelper
    {
        public int RecordStatus { get; set; }
        public Guid RecordUniqueIdentifier { get; set; }
    }
}
