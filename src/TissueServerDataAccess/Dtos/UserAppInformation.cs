/*
 * Flat view joining a system user with one application and one role. The string properties start
 * empty rather than null.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos
{
    public class UserAppInformation
    {
        public int SystemUserId { get; set; }
        public string UserName { get; set; } = string.Empty;
        public int AppId { get; set; }
        public string AppName { get; set; } = string.Empty;
        public string AppConnectionString { get; set; } = string.Empty;

        public int RoleId { get; set; }
    }
}
