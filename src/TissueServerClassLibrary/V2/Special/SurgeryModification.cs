using Microsoft.AspNetCore.Http;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Special
{
    /// <summary>
    /// One-off change of the surgery forms: their record's creation (enrollment) date written into
    /// them. No file names the surgery form type or the field for the date, so this changes
    /// nothing (README "Left out").
    /// </summary>
    public class SurgeryModification : TissueManagementBaseClass
    {
        public SurgeryModification(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        public void AddCreationDateToForm()
        {
        }
    }
}
