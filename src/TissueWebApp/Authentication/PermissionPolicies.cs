using Microsoft.AspNetCore.Authorization;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Permission;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Authentication
{
    public static class PermissionPolicies
    {
        /// <summary>
        /// One policy per permission of Permissions.cs, met by a Permission claim of that value.
        /// </summary>
        public static void AddPermissionPolicies(this AuthorizationOptions options)
        {
            foreach (var permission in Permissions.GetRegisteredPermissions())
                options.AddPolicy(permission, policy => policy.RequireClaim(ApplicationClaimTypes.Permission, permission));
        }
    }
}
