using Microsoft.AspNetCore.Http;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Logic
{
    /// <summary>
    /// The data extraction after a form is saved: the record's label columns are filled from the
    /// form by the DataExtraction mapping of the form type's membership in the record's type, as
    /// RecordManagementRepository does for the registration form of a new record.
    /// </summary>
    public class RecordsAndFormsManagementPostSaveProcessing : TissueManagementBaseClass
    {
        public RecordsAndFormsManagementPostSaveProcessing(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        public void ProcessSavedForm(FormDatum form)
        {
            var record = thisdbContext.Records.Where(r => r.RecordNumber == form.Record).First();
            var membership = thisdbContext.RecordFormMemberships.Where(m => m.RecordTypeId == record.RecordType && m.FormTypeId == form.FormType).FirstOrDefault();
            if (membership == null)
                return;
            new RecordManagementRepository(new RecordManagement.ContextFactory(), null).UpdateRecordLabel(membership.DataExtraction, form.FormDataJson, form.Record, form.FormType);
        }
    }
}
