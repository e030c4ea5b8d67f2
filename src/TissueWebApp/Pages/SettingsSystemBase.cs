/*
 * Shows the system settings in a grid built on EntityGridBase. It sets Management to a
 * SettingsManagement before calling base.OnInitialized, and it routes the grid's begin and
 * complete events to the base's WriteChange and ReadAgain.
 */
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.Grids;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages
{
    public class SettingsSystemBase : EntityGridBase<SettingsSystem>
    {
        protected IEnumerable<SettingsSystem> SettingsSystems => Rows;

        /// <summary>
        /// No Add or Delete items: existing settings can only be edited or searched.
        /// </summary>
        protected List<string> ToolbarItems { get; } = new() { "Edit", "Update", "Cancel", "Search" };

        protected SfGrid<SettingsSystem> Settingsgrid { get; set; }

        protected override void OnInitialized()
        {
            // Set before base.OnInitialized, so the base finds the manager already in place.
            Management = new SettingsManagement(HttpContextAccessor);
            base.OnInitialized();
        }

        protected Task ActionBegin(ActionEventArgs<SettingsSystem> args) => WriteChange(args);

        protected Task ActionComplete(ActionEventArgs<SettingsSystem> args) => ReadAgain(args);
    }
}
