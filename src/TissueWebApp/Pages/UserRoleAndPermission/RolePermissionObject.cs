using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.UserRoleAndPermission
{
    /// <summary>
    /// What the roles page shares between its role editor and its permission cards: the chosen role,
    /// its stored permissions, the catalogue grouped for the cards and the ticks made.
    /// </summary>
    public class RolePermissionObject
    {
        public UserRole SelectedRole { get; set; }

        public List<string> RoleClaims { get; set; } = new();

        public IEnumerable<IEnumerable<RolePermissionModel>> PermissionModelCategories { get; set; } = [];

        /// <summary>Ticks by "{RoleId}_{ClaimValue}".</summary>
        public Dictionary<string, bool> CheckboxStates { get; } = new();

        public bool PermissionDetailsSaveButtonDisabled { get; set; } = true;

        public bool CancelButtonDisabled { get; set; } = true;
    }

    public class RolePermissionModel
    {
        public int RoleId { get; set; }

        public string ClaimValue { get; set; }

        public string Group { get; set; }
    }
}
