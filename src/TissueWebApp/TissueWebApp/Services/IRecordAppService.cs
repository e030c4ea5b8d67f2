/*
 * Async record contract over a class type T covering listing, fetching, adding, updating and
 * deleting by int id or by Guid. It also covers creating a record from string inputs, adding a
 * form type to a record Guid, and a close-and-advance step driven by RecordCloseAndAdvanceOptions.
 * Every member takes a request URI and the caller's ClaimsPrincipal.
 */
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic;
using Microsoft.Extensions.Primitives;
using System.Security.Claims;

namespace TissueWebApp.Services
{
    public interface IRecordAppService<T> where T : class
    {
        Task<List<T>> AllAsync(string requestUri, ClaimsPrincipal principal);
        Task<List<T>> AllByIdAsync(string requestUri, int id, ClaimsPrincipal principal);
        Task<T> GetByIdAsync(string requestUri, int id, ClaimsPrincipal principal);
        Task<T> AddAsync(string requestUri, T obj, ClaimsPrincipal principal);
        /// <summary>
        /// Unlike UpdateAsync, this returns only a bool, not a T.
        /// </summary>
        Task<bool> UpdateListAsync(string requestUri, int id, List<T> itemList, ClaimsPrincipal principal);
        Task<T> UpdateAsync(string requestUri, int id, T obj, ClaimsPrincipal principal);

        Task<T> DeleteAsync(string requestUri, int id, ClaimsPrincipal principal);

        Task<T> GetByGuidAsync(string requestUri, Guid guid, ClaimsPrincipal principal);

        Task<T> DeleteAsyncByGuid(string requestUri, Guid guid, ClaimsPrincipal principal);

        Task<T> UpdateAsyncByGuid(string requestUri, Guid guid, T obj, ClaimsPrincipal principal);

        Task SetConnstring(string requestUri, string connstring, ClaimsPrincipal principal);

        /// <summary>
        /// The record type Guid and the new record both arrive as strings, not typed values.
        /// </summary>
        Task<T> CreateNewRecord(string requestUri, string recordTypeGuid, string newRecord, ClaimsPrincipal principal);

        Task<T> AddOptionalFormToRecord(string requestUri, Guid RecordGuid, int FormTypeId, ClaimsPrincipal principal);

        Task<bool> CloseAndAdvanced(string requestUri, Guid recordGuid, RecordCloseAndAdvanceOptions options, ClaimsPrincipal principal);
    }
}
