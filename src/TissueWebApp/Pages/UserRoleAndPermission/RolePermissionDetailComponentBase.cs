/*
 * Serves the permission cards from the shared RolePermissionObject. It lists a group's entries and
 * tells whether a claim is stored for the shown role. On any tick it enables Save and Cancel and
 * hands the object back through RolePermissionObjectDataChanged.
 */
using Microsoft.AspNetCore.Components;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.UserRoleAndPermission
{
    /// <summary>
    /// The permission cards of the chosen role; a tick is kept in the shared object until the
    /// role editor saves or cancels.
    /// </summary>
    public class RolePermissionDetailComponentBase : ComponentBase
    {
        [Parameter] public RolePermissionObject RolePermissionObjectData { get; set; }

        [Parameter] public EventCallback<RolePermissionObject> RolePermissionObjectDataChanged { get; set; }

        protected Dictionary<string, bool> CheckboxStates => RolePermissionObjectData.CheckboxStates;

        protected IEnumerable<RolePermissionModel> GetPermissionCategorySubItems(string group)
            => RolePermissionObjectData.PermissionModelCategories.SelectMany(c => c).Where(c => c.Group == group);

        /// <summary>
        /// True only when the item belongs to the role shown and its claim is among the stored
        /// RoleClaims; the tick dictionary is not consulted.
        /// </summary>
        protected bool GetCheckedStatus(int roleId, string claimValue)
            => RolePermissionObjectData.SelectedRole?.Id == roleId && RolePermissionObjectData.RoleClaims.Contains(claimValue);

        protected Task CheckboxClicked3(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args, RolePermissionModel item)
        {
            RolePermissionObjectData.PermissionDetailsSaveButtonDisabled = RolePermissionObjectData.CancelButtonDisabled = false;
            return RolePermissionObjectDataChanged.InvokeAsync(RolePermissionObjectData);
        }
    }
}
