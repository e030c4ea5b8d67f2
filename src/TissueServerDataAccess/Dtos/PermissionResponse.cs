/*
 * Response that pairs a user role with its claims. RoleClaims stays null until it is assigned.
 */
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos
{
    public class PermissionResponse
    {
        public int UserRoleId { get; set; }
        public string RoleName { get; set; }
        public List<UserRoleClaimResponse> RoleClaims { get; set; }
    }
}
