/*
 * Grid page for user permissions on EntityGridBase: the rows come from Rows, and each grid action
 * is passed to WriteChange when it begins and to ReadAgain when it completes.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.Grids;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.UserRoleAndPermission
{
    public class UserPermissionBase : EntityGridBase<UserPermission>
    {
        protected IEnumerable<UserPermission> UserPermissions => Rows;

        protected List<string> ToolbarItems { get; } = new() { "Add", "Edit", "Delete", "Update", "Cancel", "Search" };

        protected Task ActionBeginHandlerAsync(ActionEventArgs<UserPermission> args) => WriteChange(args);

        protected Task ActionCompleteHandlerAsync(ActionEventArgs<UserPermission> args) => ReadAgain(args);
    }
}
