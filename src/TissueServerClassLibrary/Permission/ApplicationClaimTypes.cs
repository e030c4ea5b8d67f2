/*
 * Constant strings naming four claim types, each equal to its own field name, for setting or
 * reading claims.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Permission
{
     public static class ApplicationClaimTypes
    {
        public const string Provider = "Provider";
        public const string Status = "Status";
        public const string Permission = "Permission";
        public const string AssignedRoles= "AssignedRoles";
    }

}
