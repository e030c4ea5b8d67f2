/*
 * Async contract, generic over a class type T, that lists items for a form instance Guid and adds
 * one, each call taking a request URI and ClaimsPrincipal.
 */
using System.Security.Claims;

namespace TissueWebApp.Services
{
    public interface IManualQueriesAppService<T> where T : class
    {
        Task SetConnstring(string requestUri, string connstring, ClaimsPrincipal principal);
        Task<List<T>> GetQueries(string requestUri, Guid formInstanceGuid, ClaimsPrincipal principal);
        Task<T> AddAsync(string requestUri, T obj, ClaimsPrincipal principal);
    }
}
