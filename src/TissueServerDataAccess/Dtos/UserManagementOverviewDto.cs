/*
 * Row of a user management overview. It combines account fields with a role id and an optional
 * linked configuration account.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.ConfigModels;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos
{
    public class UserManagementOverviewDto 
    {
        public int Id { get; set; }

        public int? AccountTypeId { get; set; }

        public string? LogonName { get; set; }

        public bool? LogonAllowed { get; set; }

        /// <summary>
        /// Flag that records whether the account also exists in the configuration database.
        /// SysAccount can hold the matching record.
        /// </summary>
        public bool isInConfigDb { get; set; }
        public virtual SystemUserAccount? SysAccount { get; set; }

        public int RoleId { get; set; }

    }
}
