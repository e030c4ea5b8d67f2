/*
 * One claim granted to a role, made of a type, value, description and group, linked through
 * UserRoleId.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos
{
    public class UserRoleClaimResponse
    {
        public int Id { get; set; }
        public int UserRoleId { get; set; }
        public string Description { get; set; }
        public string Group { get; set; }
        public string ClaimType { get; set; }
        public string ClaimValue { get; set; }

    }
}
