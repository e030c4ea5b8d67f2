using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    /// <summary>
    /// The records of the main database.
    /// </summary>
    public class RecordManagement : TissueManagementBaseClass
    {
        public RecordManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        public IEnumerable<Record> RetrieveAll()
        {
            return thisdbContext.Records.ToList();
        }

        public IEnumerable<Record> GetAllRecordsByType(int recordType)
        {
            return thisdbContext.Records.Where(r => r.RecordType == recordType).ToList();
        }

        /// <summary>
        /// The records of every variant of the record type with this GUID.
        /// </summary>
        public IEnumerable<Record> GetRecordByRecordType(Guid recordTypeGuid)
        {
            return thisdbContext.Records.Where(r => r.RecordTypeNavigation.RecordTypeGuid == recordTypeGuid).ToList();
        }

        /// <summary>
        /// Creates a record of the record type variant with its forms, the registration form
        /// holding enrollmentJson, and fills its labels from that form (RecordManagementRepository).
        /// </summary>
        public Record CreateNewRecord(Guid recordTypeVariationGuid, string enrollmentJson, Guid? associatedRecord, int status)
        {
            var recordType = thisdbContext.RecordTypes.Where(rt => rt.RecordTypeVariationGuid == recordTypeVariationGuid).First();
            var repository = Repository();
            var record = associatedRecord == null ? repository.CreateNewRecord(recordType.RecordTypeGuid, enrollmentJson, recordType.RecordTypeId)
                : repository.CreateNewRecord(recordType.RecordTypeGuid, enrollmentJson, associatedRecord.Value, recordType.RecordTypeId);
            return GetRecord(record.RecordUniqueIdentifier);
        }

        /// <summary>Closes the record and opens its follow-up records (RecordManagementRepository).</summary>
        public Record CloseAndAdvanced(Guid recordGuid, RecordCloseAndAdvanceOptions options)
        {
            Repository().CloseAndAdvanced(recordGuid, options);
            return GetRecord(recordGuid);
        }

        private RecordManagementRepository Repository() => new RecordManagementRepository(new ContextFactory(), null);

        internal sealed class ContextFactory : IDbContextFactory<CorneaBankDb1Context>
        {
            public CorneaBankDb1Context CreateDbContext() => new CorneaBankDb1Context();
        }

        public Record GetRecord(Guid recordGuid)
        {
            return thisdbContext.Records.Where(r => r.RecordUniqueIdentifier == recordGuid).FirstOrDefault();
        }
    }

    /// <summary>
    /// Record types; variants of one type share its RecordTypeGuid.
    /// </summary>
    public class RecordTypeManagement : EntityManagement<RecordType>
    {
        public RecordTypeManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        public RecordType GetRecordType(int recordTypeId)
        {
            return thisdbContext.RecordTypes.Where(rt => rt.RecordTypeId == recordTypeId).FirstOrDefault();
        }

        /// <summary>
        /// The variants of the type that users may create, only the active ones when onlyActive.
        /// </summary>
        public IList<RecordType> GetUserCreatableRecordTypeVariants(Guid recordTypeGuid, bool onlyActive)
        {
            return thisdbContext.RecordTypes.Where(rt => rt.RecordTypeGuid == recordTypeGuid && rt.IsCreatableByUser && (rt.IsActive || !onlyActive))
                .OrderBy(rt => rt.RecordTypeVariationId).ToList();
        }
    }

    /// <summary>
    /// The status values of the record types.
    /// </summary>
    public class RecordStatusManagement : EntityManagement<RecordStatusValue>
    {
        public RecordStatusManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }
    }
}
