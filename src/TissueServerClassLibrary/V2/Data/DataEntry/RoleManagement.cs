using System.ComponentModel;
using System.Reflection;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Permission;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    public class RoleManagement : TissueManagementBaseClass
    {
        public RoleManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        /// <summary>
        /// The roles not flagged deleted, by name.
        /// </summary>
        public List<UserRole> RetrieveAll()
        {
            return thisdbContext.UserRoles.AsNoTracking().Where(r => !r.IsDeleted).OrderBy(r => r.RoleName).ToList();
        }

        /// <summary>
        /// The permission claim values stored for the role.
        /// </summary>
        public List<string> GetRoleClaims(int roleId)
        {
            return thisdbContext.UserRoleClaims.Where(c => c.UserRoleId == roleId && c.ClaimType == ApplicationClaimTypes.Permission).Select(c => c.ClaimValue).ToList();
        }

        /// <summary>
        /// Every registered permission as an unsaved claim, its Group the DisplayName of its class in Permissions.
        /// </summary>
        public static List<UserRoleClaim> GetPermissionCatalogue()
        {
            var groups = typeof(Permissions).GetNestedTypes().SelectMany(t => t.GetFields().Select(f => KeyValuePair.Create((string)f.GetValue(null), t.GetCustomAttribute<DisplayNameAttribute>().DisplayName))).ToDictionary();
            return Permissions.GetRegisteredPermissions().Select(p => new UserRoleClaim { ClaimType = ApplicationClaimTypes.Permission, ClaimValue = p, Group = groups[p] }).ToList();
        }

        /// <summary>
        /// Stores name and active flag of the role (added when its Id is 0) and gives it exactly the
        /// permission claims listed.
        /// </summary>
        public UserRole Save(UserRole role, List<string> claimValues)
        {
            var stored = role.Id == 0 ? thisdbContext.UserRoles.Add(new UserRole()).Entity : thisdbContext.UserRoles.Include(r => r.UserRoleClaims).First(r => r.Id == role.Id);
            stored.RoleName = role.RoleName;
            stored.IsActive = role.IsActive;
            var permissionClaims = stored.UserRoleClaims.Where(c => c.ClaimType == ApplicationClaimTypes.Permission).ToList();
            thisdbContext.UserRoleClaims.RemoveRange(permissionClaims.Where(c => !claimValues.Contains(c.ClaimValue)));
            foreach (var claim in GetPermissionCatalogue().Where(c => claimValues.Contains(c.ClaimValue) && !permissionClaims.Any(p => p.ClaimValue == c.ClaimValue)))
                stored.UserRoleClaims.Add(claim);
            SaveDbChanges("Role " + stored.RoleName + " saved", 0);
            return stored;
        }
    }
}
