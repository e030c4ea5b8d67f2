namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos
{
    /// <summary>
    /// The signed-in application user with the names of its active roles and their permissions.
    /// </summary>
    public class ApplicationUserDto
    {
        public int Id { get; set; }
        public string UserName { get; set; } = string.Empty;
        public List<string> Roles { get; set; } = new();
        public List<string> Permissions { get; set; } = new();
    }
}
