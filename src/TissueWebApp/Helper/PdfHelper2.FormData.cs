using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Pdf.Graphics;
using System.Xml;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Helper
{
    /// <summary>
    /// The record the printouts are made for and the form data they read. The operation dates
    /// (OpDatum, OpTerminTPProtocol) are set by the caller.
    /// </summary>
    public partial class PdfHelper2
    {
        IHttpContextAccessor _accessor;
        Record dataRecord;
        PdfStringFormat format = new PdfStringFormat();
        IEnumerable<FormDatum> fdFormsTrans;
        public DateTime OpDatum;
        public DateTime OpTerminTPProtocol;
        List<DateTime> MW1DateList = new List<DateTime>();
        List<DateTime> MW2DateList = new List<DateTime>();
        string letztesMW = "";
        List<FormDatum> medienwechselForms, SL1Forms, SL2Forms, Endo1Forms, Endo2Forms;

        public PdfHelper2(IHttpContextAccessor accessor, Record record)
        {
            _accessor = accessor;
            dataRecord = record;
            fdFormsTrans = new FormsManagement(accessor).GetFormsForRecord(record.RecordNumber);
        }

        /// <summary>
        /// The text at the XPath (e.g. "/doc/panels/Medium") in the form's JSON read as XML under a
        /// "doc" root; "" when the form has no data or the path finds nothing.
        /// </summary>
        public string GetDataPointData(FormDatum form, string xpath)
        {
            if (string.IsNullOrEmpty(form.FormDataJson))
                return "";
            XmlDocument doc = JsonConvert.DeserializeXmlNode("{\"doc\":" + form.FormDataJson + "}");
            return doc.SelectSingleNode(xpath)?.InnerText ?? "";
        }

        /// <summary>
        /// The newest version of the first form of the type on the record, or null.
        /// </summary>
        public FormDatum extractSpecificFormForRecord(int formType, long recordNumber)
        {
            return new FormsManagement(_accessor).GetFormsPerType(recordNumber, formType).FirstOrDefault();
        }
    }
}
