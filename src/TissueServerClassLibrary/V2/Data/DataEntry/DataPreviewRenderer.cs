using System.Text.RegularExpressions;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    /// <summary>
    /// The HTML preview templates (RecordHtmlTemplates) of a record type, one per template type.
    /// </summary>
    public class RecordHtmlTemplateManager : TissueManagementBaseClass
    {
        public RecordHtmlTemplateManager(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        /// <summary>
        /// The template of this type for the record's type, or null.
        /// </summary>
        public RecordHtmlTemplate GetRecordPreviewForRecordGuid(int templateTypeId, Guid recordGuid)
        {
            var record = thisdbContext.Records.Where(r => r.RecordUniqueIdentifier == recordGuid).FirstOrDefault();
            if (record == null)
                return null;
            return thisdbContext.RecordHtmlTemplates.Where(t => t.TemplateType == templateTypeId && t.RecordTypeId == record.RecordType).FirstOrDefault();
        }
    }

    /// <summary>
    /// Fills a record's HTML template: {{Name}} becomes the record column of that name, else the
    /// value of that key in the panels of the record's newest forms; unknown names become empty.
    /// </summary>
    public class DataPreviewRenderer : TissueManagementBaseClass
    {
        public DataPreviewRenderer(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        public string GetRenderedOutput(int templateType, long recordNumber)
        {
            var record = thisdbContext.Records.Where(r => r.RecordNumber == recordNumber).FirstOrDefault();
            if (record == null)
                return "";
            var template = thisdbContext.RecordHtmlTemplates.Where(t => t.TemplateType == templateType && t.RecordTypeId == record.RecordType).FirstOrDefault();
            if (template?.Template == null)
                return "";

            var values = new Dictionary<string, string>();
            foreach (var form in new FormsManagement(accessor).GetFormsForRecord(recordNumber).Where(f => !string.IsNullOrEmpty(f.FormDataJson)))
            {
                foreach (var panel in JObject.Parse(form.FormDataJson)["panels"]?.Children<JObject>() ?? Enumerable.Empty<JObject>())
                    foreach (var field in panel.Properties())
                        values[field.Name] = field.Value.ToString();
            }
            foreach (var property in typeof(Record).GetProperties().Where(p => p.PropertyType.IsValueType || p.PropertyType == typeof(string)))
                values[property.Name] = property.GetValue(record)?.ToString() ?? "";

            return Regex.Replace(template.Template, @"\{\{\s*(\w+)\s*\}\}",
                m => System.Net.WebUtility.HtmlEncode(values.TryGetValue(m.Groups[1].Value, out var v) ? v : ""));
        }
    }
}
