/*
 * Code-behind half of a Blazor page at the /edit-checks route, open only to users who meet the
 * Permissions.EditChecks.View policy; it gives the rest of the partial class two services injected
 * by the framework.
 */
using System.Net.Http.Json;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Services;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Gantt;
using Syncfusion.Blazor.Notifications;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.EditChecks;

[Authorize(Policy = "Permissions.EditChecks.View")]
[Route("/edit-checks")]
public partial class EditCheckAssignPage
{
    /// <summary>
    /// Localizer over the shared StringResources, which looks up display text by key.
    /// </summary>
    [Inject] private IStringLocalizer<StringResources> StrRec { get; set; }
    /// <summary>
    /// Blazor sets injected properties after construction, so this is still null inside the
    /// constructor.
    /// </summary>
    [Inject] private NavigationManager Navigation { get; set; }
}
