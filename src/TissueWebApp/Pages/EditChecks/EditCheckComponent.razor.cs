/*
 * Code-behind for the edit check component: Blazor injects a string localizer and the navigation
 * manager into this part of the class, which derives from EditCheckBase, and it declares a handler
 * for a Syncfusion dropdown that holds int values with EditCheckSet items.
 */
using Microsoft.Extensions.Localization;
using Syncfusion.Blazor.Grids;
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using System.Text.Json;
using Microsoft.AspNetCore.Mvc;
using Syncfusion.Blazor.DropDowns;
using PelleNia.Tissue.TissueServer.TissueServerAuditingClassLibrary;
using Syncfusion.Blazor.Notifications;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Inputs;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.EditChecks
{
    public partial class EditCheckComponent : EditCheckBase
    {
        /// <summary>
        /// Set by Blazor's injector before the component's lifecycle methods run; it resolves text
        /// from the shared StringResources.
        /// </summary>
        [Inject] private IStringLocalizer<StringResources> StrRec { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }

        private void OnValueChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, EditCheckSet> args)
        {
        }
    }
}
