/*
 * Assignment of one permission to one role. UserPermissionAssignment is the assignment's own
 * integer value.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos
{
    public partial class UserRolePermissionsAssignmentDto
    {

        public int UserPermissionAssignment { get; set; }

        public int RoleId { get; set; }

        public int PermissionId { get; set; }

    }
}
