using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Http;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    /// <summary>
    /// Records. Only the member PdfHelper2 calls; the records pages' issue brings the rest.
    /// </summary>
    public class RecordManagement : TissueManagementBaseClass
    {
        public RecordManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        public Record GetRecord(Guid recordGuid)
        {
            return thisdbContext.Records.Where(r => r.RecordUniqueIdentifier == recordGuid).First();
        }
    }
}
