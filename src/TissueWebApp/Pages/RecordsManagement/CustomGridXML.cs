/*
 * Plain data holders for a records-management custom grid: column header/value pairs, dropdown
 * field names and per-grid settings, plus a static holder for an XML document and a grid data
 * list.
 */
using System.Collections.Generic;
using System.Xml;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    public class CustomGridItem
    {
        public string HeaderText { get; set; }
        public string ValueColumn { get; set; }
        public string RecordTableFieldname { get; set; }
        public CustomGridItem()
        {

        }
        /// <summary>
        /// RecordTableFieldname is left null here; only header and value column are set.
        /// </summary>
        public CustomGridItem(string header, string colval)
        {
            HeaderText = header;
            ValueColumn = colval;
        }
    }
    public class DropdownListItem
    {
        public string FieldName { get; set; }
        public DropdownListItem()
        {

        }
        public DropdownListItem(string fieldname)
        {
            FieldName = fieldname;
        }
    }

    /// <summary>
    /// Static properties hold one XmlDocument and one list for every caller in the app domain, and
    /// both stay null until assigned.
    /// </summary>
    public static class CustomGridXML
    {
        public static XmlDocument xDoc { get; set; }
        public static List<CustomGridData> customgriddatasource { get; set; }
    }

    public class CustomGridData
    {
        public string headerText { get; set; }
        public string valueColumn { get; set; }
        public List<CustomGridItem> CustomGridItems { get; set; }
        public CustomGridItem SelectedCustomGridItem { get; set; }
        public List<DropdownListItem> allFieldsForRecordType { get; set; }
        public List<string> allCustomFieldsFromRecordTable { get; set; }
        /// <summary>
        /// Starts as an empty item with a null FieldName, so unlike the list properties it is never
        /// null on a new instance.
        /// </summary>
        public DropdownListItem ddlItm { get; set; } = new DropdownListItem();

    }

}
