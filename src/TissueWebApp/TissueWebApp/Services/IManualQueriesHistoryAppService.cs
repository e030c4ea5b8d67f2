/*
 * Async contract, generic over a class type T, that lists history items for an integer QueryId and
 * adds one, each call taking a request URI and ClaimsPrincipal.
 */
using System.Security.Claims;

namespace TissueWebApp.Services
{
    public interface IManualQueriesHistoryAppService<T> where T : class
    {
        Task SetConnstring(string requestUri, string connstring, ClaimsPrincipal principal);
        Task<List<T>> GetQueryHistory(string requestUri, int QueryId, ClaimsPrincipal principal);
        Task<T> AddAsync(string requestUri, T obj, ClaimsPrincipal principal);
    }
}
