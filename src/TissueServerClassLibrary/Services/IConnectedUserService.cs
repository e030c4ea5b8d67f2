/*
 * Contract exposing the active-application details of the connected user as a settable property.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Services
{
    public interface IConnectedUserService
    {
        UserActiveAppDto UserActiveApp { get; set; }
    }
}
