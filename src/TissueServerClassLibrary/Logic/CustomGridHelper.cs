using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using System.Xml;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Logic
{
    public static class CustomGridHelper
    {
        /// <summary>Set by the caller on its own thread just before the calls that read it.</summary>
        [ThreadStatic]
        public static CorneaBankDb1Context _dbContext;

        /// <summary>
        /// Returns the text a Records column stores for the value at xpath: the prompt (Form/Page/Panel/Prompt)
        /// whose Id is the last step of xpath gives the Type; selection ids become item texts, dates
        /// dd.MM.yyyy, anything else passes through.
        /// </summary>
        public static string extractStaticValueFromDataDocument(XmlDocument formModelData, XmlDocument formFormatData, string xpath, string formModelValue)
        {
            string fieldName = xpath.Substring(xpath.LastIndexOf('/') + 1);
            XmlNode prompt = null;
            foreach (XmlNode p in formFormatData.SelectNodes("Form/Page/Panel/Prompt"))
            {
                if (p.SelectSingleNode("Id")?.InnerText == fieldName)
                {
                    prompt = p;
                    break;
                }
            }
            string type = prompt?.SelectSingleNode("Type")?.InnerText.ToLower();

            if (type == "selection" || type == "multiselection")
            {
                Guid listGuid = Guid.Parse(prompt.SelectSingleNode("SelectionListId").InnerText);
                var items = _dbContext.FormSelectionListItems.Where(i => i.FormSelectionList.FormSelectionListGuid == listGuid).ToList();
                return string.Join(", ", formModelValue.Split(',').Select(v => items.Where(i => i.FormSelectionListItemValue.ToString() == v.Trim()).Select(i => i.FormSelectionListItemText).FirstOrDefault() ?? v));
            }
            if (type == "date" && DateTime.TryParse(formModelValue, out DateTime date))
            {
                return date.ToString("dd.MM.yyyy");
            }
            return formModelValue;
        }
    }
}
