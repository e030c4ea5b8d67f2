/*
 * System user with a list of registered applications attached. UserName starts as an empty string,
 * while AppRegistries stays null until it is assigned.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.ConfigModels;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos
{
    public class SystemUserDto
    {
        public int SystemUserId { get; set; }
        public string UserName { get; set; } = string.Empty;

        public List<AppRegistry> AppRegistries { get; set; }
    }
}
