/*
 * Transfer copy of UserRoleAppMapping without the User navigation, so it carries only the four
 * integer fields.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos
{
    public class UserRoleAppMappingDto
    {

        public int UserRoleAppMapptingId { get; set; }

        public int UserId { get; set; }

        public int AppId { get; set; }
        public int RoleId { get; set; }
    
    }
}
