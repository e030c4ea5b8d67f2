/*
 * Async contract, generic over a class type T, that lists status items for a form instance Guid
 * and toggles one, each call taking a request URI and ClaimsPrincipal.
 */
using System.Security.Claims;

namespace TissueWebApp.Services
{
    public interface ISdvCheckStatusAppService<T> where T : class
    {
        Task SetConnstring(string requestUri, string connstring, ClaimsPrincipal principal);
        Task<List<T>> GetSdvStatusForForm(string requestUri, Guid formInstanceGuid, ClaimsPrincipal principal);
        Task<T> ToggleSdvStatus(string requestUri, T obj, ClaimsPrincipal principal);
    }
}
