using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using Microsoft.AspNetCore.Http;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataInputCheck
{
    public class DataInputChecks : TissueManagementBaseClass
    {

        public DataInputChecks(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        /// <summary>
        /// Hands the work to the V2 validation logic for the record identified by recordGuid.
        /// </summary>
        public FormValidationSummary[] GetFormValidationSummaryForRecord(Guid recordGuid)
        {
            var validationManager = new V2.Data.Logic.DataInputValidation();
            //currently only the error summary is needed, so only retrieve this for now
            return validationManager.GetFormValidationSummaryForRecord(recordGuid).Select(s => new FormValidationSummary { FormVersionGuid = s.FormVersionGuid, DataPointInputEditChecks = s.DataPointInputEditChecks, FormFailedInputChecks = s.FormFailedInputChecks }).ToArray();
        }
    }


}
