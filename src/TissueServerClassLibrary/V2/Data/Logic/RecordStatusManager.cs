using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using System.Xml;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Logic
{
    /// <summary>
    /// Sets a record's status from its forms. The one rule the code base gives is that of
    /// SignatureManager's post-processing: a signed consent form (type 5) whose "Einverständnis"
    /// is "0" gives the record status 16 (Keine Einwilligung).
    /// </summary>
    public class RecordStatusManager : TissueManagementBaseClass
    {
        public RecordStatusManager(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        public void ProcessRecord(long recordNumber)
        {
            var consent = new FormsManagement(accessor).GetFormsPerType(recordNumber, 5).FirstOrDefault();
            if (consent == null || consent.SignaturesPresent < 1 || string.IsNullOrEmpty(consent.FormDataJson))
                return;
            XmlDocument doc = JsonConvert.DeserializeXmlNode("{\"doc\":" + consent.FormDataJson + "}");
            if (doc.SelectSingleNode("/doc/panels/Einverständnis")?.InnerText == "0")
            {
                thisdbContext.Records.Where(r => r.RecordNumber == recordNumber).First().RecordStatus = 16;
                thisdbContext.SaveChanges();
            }
        }
    }
}
