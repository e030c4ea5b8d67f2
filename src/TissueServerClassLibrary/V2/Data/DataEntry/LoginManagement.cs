/*
 * Looks up an account for sign-in and builds the user DTO the application authorizes with. Only
 * accounts with LogonAllowed are returned. Its role names and distinct permission claim values
 * come from the roles assigned to it that are neither deleted nor explicitly inactive.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Permission;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    public class LoginManagement : TissueManagementBaseClass
    {
        public LoginManagement(IHttpContextAccessor accessor) : base(accessor)
        {
        }

        /// <summary>
        /// The account with this logon name when its logon is allowed, with the permission claims of
        /// its active roles; null otherwise.
        /// </summary>
        public async Task<ApplicationUserDto> GetAppUserAsync(string logonName)
        {
            var account = await thisdbContext.UserAccounts.FirstOrDefaultAsync(u => u.LogonName == logonName && u.LogonAllowed);
            if (account == null)
            {
                return null;
            }

            // Still an unexecuted query, so it becomes a subquery of the role query below.
            var roleIds = thisdbContext.UserUserRoleAssignments.Where(a => a.UserId == account.Id).Select(a => a.UserRoleId);
            // IsActive != false keeps roles whose flag is null as well as those set true; the
            // claims are loaded with the roles for the permission list.
            var roles = await thisdbContext.UserRoles.Include(r => r.UserRoleClaims)
                .Where(r => roleIds.Contains(r.Id) && r.IsActive != false && !r.IsDeleted).ToListAsync();

            return new ApplicationUserDto
            {
                Id = account.Id,
                UserName = account.LogonName,
                Roles = roles.Select(r => r.RoleName).ToList(),
                Permissions = roles.SelectMany(r => r.UserRoleClaims).Where(c => c.ClaimType == ApplicationClaimTypes.Permission)
                    .Select(c => c.ClaimValue).Distinct().ToList()
            };
        }
    }
}
