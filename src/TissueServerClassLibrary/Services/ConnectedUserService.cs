/*
 * Holds one settable UserActiveAppDto for whoever shares this IConnectedUserService instance; it
 * has no logic.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Services
{
    public class ConnectedUserService : IConnectedUserService
    {
        public UserActiveAppDto UserActiveApp { get; set; }

        public ConnectedUserService()
        {
        }
    }
}
