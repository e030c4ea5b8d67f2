/*
 * Edits roles through the RolePermissionObject parameter. Every handler changes that shared object
 * and then invokes RolePermissionObjectDataChanged, either through ShowRole or through Modified.
 * ShowRole loads a role's stored claims and the permission catalogue, clears all ticks and sets
 * the buttons; Modified only enables Save and Cancel. save turns the ticks whose key starts with
 * the role id into claims, stores the role through RoleManagement and reloads AllRoles.
 * RoleManagement and AllRoles are set in OnInitialized, which must run before any handler.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.UserRoleAndPermission
{
    /// <summary>
    /// Role editor: choose a role, add one or rename it, set it active, and save it with the
    /// permissions ticked in the cards (or cancel). The shared object is handed back to the page
    /// after every change so that the cards follow.
    /// </summary>
    public class RolePermissionAssignmentComponentBase : ComponentBase
    {
        [Inject] protected IHttpContextAccessor HttpContextAccessor { get; set; }

        [Inject] protected IStringLocalizer<StringResources> Localizer { get; set; }

        [Parameter] public RolePermissionObject RolePermissionObjectData { get; set; }

        [Parameter] public EventCallback<RolePermissionObject> RolePermissionObjectDataChanged { get; set; }

        protected RoleManagement RoleManagement { get; set; }

        protected IEnumerable<UserRole> AllRoles { get; set; }

        protected int DDLRolesSelectedItemId { get; set; }

        protected SfDropDownList<int, UserRole> DDLRoles { get; set; }

        protected bool isActiveChecked { get; set; }

        protected SfCheckBox<bool> sfcheck { get; set; }

        protected SfTextBox sfTB { get; set; }

        /// <summary>Shows the role-name box while a role is added or renamed.</summary>
        protected bool RoleNameBoxVisible { get; set; }

        protected bool AddButtonDisabled { get; set; }

        protected bool EditButtonDisabled { get; set; } = true;

        protected bool SaveButtonDisabled { get; set; }

        protected string SaveButtonText { get; set; }

        protected string UI_Response { get; set; }

        protected string UI_ErrorResponse { get; set; }

        protected SfButton SfAddButton { get; set; }

        protected SfButton SfEditButton { get; set; }

        protected SfButton SfSaveButton { get; set; }

        protected override void OnInitialized()
        {
            // AllRoles is the list every lookup in this class searches, and it is reloaded only
            // after a save.
            RoleManagement = new RoleManagement(HttpContextAccessor);
            AllRoles = RoleManagement.RetrieveAll();
            SaveButtonText = Localizer["RolePageEditSave"];
        }

        protected Task OnValueChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, UserRole> args)
        {
            UI_Response = UI_ErrorResponse = "";
            // FirstOrDefault gives null for an id not in AllRoles, and ShowRole then empties the
            // shared object.
            return ShowRole(AllRoles.FirstOrDefault(r => r.Id == args.Value));
        }

        protected Task isActiveChange(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args) => Modified();

        protected Task addRole()
        {
            sfTB.Value = "";
            // The new role has Id 0 and is marked as modified, so Save and Cancel are enabled at
            // once and ShowRole shows the name box.
            return ShowRole(new UserRole { IsActive = true }, true);
        }

        protected Task editRole()
        {
            // Prefills the box with the current name; a typed name is taken over only in save.
            sfTB.Value = RolePermissionObjectData.SelectedRole.RoleName;
            RoleNameBoxVisible = true;
            return Modified();
        }

        protected async Task save()
        {
            var role = RolePermissionObjectData.SelectedRole;
            // The typed name is used only while the box is shown and not blank; otherwise the
            // stored name is kept, and a blank result from either source stops the save with an
            // error message.
            var name = RoleNameBoxVisible && !string.IsNullOrWhiteSpace(sfTB.Value) ? sfTB.Value.Trim() : role.RoleName;
            if (string.IsNullOrWhiteSpace(name))
            {
                UI_ErrorResponse = "Bitte einen Rollennamen eingeben.";
                return;
            }
            var prefix = role.Id + "_";
            // Keys are "{RoleId}_{ClaimValue}": for role 7 the prefix is "7_", so a ticked
            // "7_Users.Read" yields "Users.Read", while unticked keys and keys such as
            // "71_Users.Read" are dropped.
            var claims = RolePermissionObjectData.CheckboxStates.Where(s => s.Value && s.Key.StartsWith(prefix)).Select(s => s.Key[prefix.Length..]).ToList();
            // The active flag comes from the checkbox field, not from the role object.
            var saved = RoleManagement.Save(new UserRole { Id = role.Id, RoleName = name, IsActive = isActiveChecked }, claims);
            AllRoles = RoleManagement.RetrieveAll();
            // The drop-down follows the saved id, so a new role's id becomes the one Cancel falls
            // back to.
            DDLRolesSelectedItemId = saved.Id;
            await ShowRole(AllRoles.First(r => r.Id == saved.Id));
            UI_ErrorResponse = "";
            UI_Response = "Rolle " + saved.RoleName + " gespeichert.";
        }

        protected Task cancel()
        {
            UI_Response = UI_ErrorResponse = "";
            // Reloads the role chosen in the drop-down, which discards ticks and an unsaved new
            // role; with no match the shared object is emptied.
            return ShowRole(AllRoles.FirstOrDefault(r => r.Id == DDLRolesSelectedItemId));
        }

        /// <summary>
        /// Puts the role (null: none, Id 0: a new one) with its stored permissions into the shared object.
        /// </summary>
        private Task ShowRole(UserRole role, bool modified = false)
        {
            var data = RolePermissionObjectData;
            data.SelectedRole = role;
            // A null role gets no claims and no cards; otherwise the whole catalogue becomes
            // entries carrying this role's id, grouped by Group.
            data.RoleClaims = role == null ? new() : RoleManagement.GetRoleClaims(role.Id);
            data.CheckboxStates.Clear();
            data.PermissionModelCategories = role == null ? [] : RoleManagement.GetPermissionCatalogue()
                .Select(c => new RolePermissionModel { RoleId = role.Id, ClaimValue = c.ClaimValue, Group = c.Group }).GroupBy(c => c.Group).ToList();
            // Both buttons are enabled only when modified is true, as addRole passes.
            data.PermissionDetailsSaveButtonDisabled = data.CancelButtonDisabled = !modified;
            // role?.IsActive != false is also true for a null role, so the box starts ticked when
            // nothing is chosen.
            isActiveChecked = role?.IsActive != false;
            // Edit needs an existing role; the name box is shown only for Id 0, so showing any
            // other role also ends a rename.
            EditButtonDisabled = role == null || role.Id == 0;
            RoleNameBoxVisible = role?.Id == 0;
            return RolePermissionObjectDataChanged.InvokeAsync(data);
        }

        private Task Modified()
        {
            // With no role chosen, a change enables nothing.
            if (RolePermissionObjectData.SelectedRole == null)
                return Task.CompletedTask;
            RolePermissionObjectData.PermissionDetailsSaveButtonDisabled = RolePermissionObjectData.CancelButtonDisabled = false;
            return RolePermissionObjectDataChanged.InvokeAsync(RolePermissionObjectData);
        }
    }
}
