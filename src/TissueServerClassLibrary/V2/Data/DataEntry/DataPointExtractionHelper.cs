using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    /// <summary>
    /// Reads one stored value of a record's form: the element's value in the panels of the newest
    /// version of the record's form of that type, or "" when there is none.
    /// </summary>
    public class DataPointExtractionHelper : TissueManagementBaseClass
    {
        public DataPointExtractionHelper(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        public string GetFormDataPoint(Guid recGuid, int formtype, string elmId)
        {
            var record = thisdbContext.Records.Where(r => r.RecordUniqueIdentifier == recGuid).FirstOrDefault();
            if (record == null)
                return "";
            foreach (var form in new FormsManagement(accessor).GetFormsPerType(record.RecordNumber, formtype).Where(f => !string.IsNullOrEmpty(f.FormDataJson)))
            {
                foreach (var panel in JObject.Parse(form.FormDataJson)["panels"]?.Children<JObject>() ?? Enumerable.Empty<JObject>())
                    if (panel[elmId] != null)
                        return panel[elmId].ToString();
            }
            return "";
        }
    }
}
