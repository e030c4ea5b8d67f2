/*
 * User in the configuration model, with the id of the currently active application and its
 * role-per-application mappings, which start as an empty list.
 */
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.ConfigModels
{
    public class SystemUserAccount
    {
        public int UserId { get; set; }

        public string UserName { get; set; } = null!;

        public int ActiveAppId { get; set; }

        public virtual ICollection<UserRoleAppMapping> UserRoleAppMappings { get; set; } = new List<UserRoleAppMapping>();

    }

}
