/*
 * Links one system user to one role within one application. User navigates back to the owning
 * SystemUserAccount.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.ConfigModels
{
    public partial class UserRoleAppMapping
    {
        public int UserRoleAppMapptingId { get; set; }

        public int UserId { get; set; }

        public int AppId { get; set; }



        public int RoleId { get; set; }


        public virtual SystemUserAccount User { get; set; } = null!;
    }
}
