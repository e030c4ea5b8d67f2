namespace PelleNia.Tissue.TissueServer.TissueWebApp.Services
{
    /// <summary>
    /// The session of the signed-in user; the login page takes it but keeps nothing in it yet.
    /// </summary>
    public interface ISessionService
    {
    }

    public class SessionService : ISessionService
    {
    }
}
