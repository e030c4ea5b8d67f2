/*
 * Turns an ApplicationUserDto into a ClaimsIdentity carrying the name, the id, one claim per role
 * and one per permission. It can keep that identity's claims as JSON in StoredIdentity, which
 * lives on this instance and therefore lasts only as long as its scope.
 */
using System.Security.Claims;
using System.Text.Json;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Permission;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos;
using PelleNia.Tissue.TissueServer.TissueWebApp.Models;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Services
{
    public interface IIdentityService
    {
        ClaimsIdentity SetClaimsIdentity(ApplicationUserDto appUser);

        Task SetClaimsIdentityFile(ClaimsIdentity identity);
    }

    /// <summary>
    /// Builds the application identity of a user: its name, roles and permission claims.
    /// </summary>
    public class IdentityService : IIdentityService
    {
        public StoredClaimsPrincipal StoredIdentity { get; private set; }

        public ClaimsIdentity SetClaimsIdentity(ApplicationUserDto appUser)
        {
            // Roles and Permissions are taken as given, so duplicates become duplicate claims; the
            // non-empty authentication type "TissueServer" makes the identity count as
            // authenticated.
            var claims = new List<Claim> { new(ClaimTypes.Name, appUser.UserName), new(ClaimTypes.NameIdentifier, appUser.Id.ToString()) };
            claims.AddRange(appUser.Roles.Select(r => new Claim(ApplicationClaimTypes.AssignedRoles, r)));
            claims.AddRange(appUser.Permissions.Select(p => new Claim(ApplicationClaimTypes.Permission, p)));
            return new ClaimsIdentity(claims, "TissueServer");
        }

        /// <summary>
        /// Keeps the identity's claims, serialized, for the rest of the session.
        /// </summary>
        public Task SetClaimsIdentityFile(ClaimsIdentity identity)
        {
            StoredIdentity = new StoredClaimsPrincipal
            {
                Id = identity.Name,
                ClaimsPrincipalJson = JsonSerializer.Serialize(identity.Claims.Select(c => new { c.Type, c.Value }))
            };
            return Task.CompletedTask;
        }
    }
}
