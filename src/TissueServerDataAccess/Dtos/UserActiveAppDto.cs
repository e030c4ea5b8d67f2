/*
 * Pairs a user name with the application id to mark as active.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos
{
    public class UserActiveAppDto
    {
        public string AuthUserName { get; set; }
        public int ActiveUserAppId { get; set; }
    }
}
