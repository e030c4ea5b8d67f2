/*
 * Role as returned to callers, with active and deleted flags and its permissions. UserPermissions
 * stays null until assigned.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos
{
    public partial class UserRoleResponseDto
    {

        public int Id { get; set; }
        public string RoleName { get; set; }

        public bool IsActive { get; set; }

        public bool IsDeleted { get; set; }

        public  List<UserPermission> UserPermissions { get; set; } 
    }
}
