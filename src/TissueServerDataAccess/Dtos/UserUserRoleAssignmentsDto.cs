/*
 * Link between a user and a role. A null assignment id fits a link that has not yet been stored,
 * and the navigation carries the role itself.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos
{
    public partial class UserUserRoleAssignmentsDto
    {

        public int? UserUserRoleAssignmentId { get; set; }
        public int UserId { get; set; }

        public int UserRoleId { get; set; }

        public UserRole UserRoleAssignmentNavigation { get; set; }

    }
}
