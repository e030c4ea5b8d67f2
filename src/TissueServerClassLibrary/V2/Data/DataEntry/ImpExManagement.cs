/*
 * Turns the rows of any entity type into XML and back. Columns decides which properties count:
 * writable primitives, strings, Guids, DateTimes and decimals, and their nullable forms. Export
 * writes them with the invariant culture and round-trip dates, and Parse reads them back the same
 * way. Import first parses the whole file into new objects. Only then does it look up each row by
 * primary key, updating a row it finds or adding a new one.
 */
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    /// <summary>
    /// Export and import of settings tables as XML: the table's entity name as root, one Row element
    /// per row with an element per column. An import adds new rows and updates rows whose key exists.
    /// </summary>
    public class ImpExManagement : TissueManagementBaseClass
    {
        public ImpExManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        private static bool IsColumn(PropertyInfo p)
        {
            // Unwrapping the nullable makes int? count as a column. Navigation and collection
            // properties fail this test.
            var t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
            return p.CanWrite && (t.IsPrimitive || t == typeof(string) || t == typeof(Guid) || t == typeof(DateTime) || t == typeof(decimal));
        }

        private static Dictionary<string, PropertyInfo> Columns<T>() => typeof(T).GetProperties().Where(IsColumn).ToDictionary(p => p.Name);

        /// <summary>
        /// Null values get no element, so on import those properties keep the defaults of a new T.
        /// </summary>
        public static string Export<T>(IEnumerable<T> rows) =>
            new XElement(typeof(T).Name, rows.Select(r => new XElement("Row", Columns<T>().Values
                .Select(p => (p.Name, Value: p.GetValue(r))).Where(c => c.Value != null)
                .Select(c => new XElement(c.Name, c.Value is DateTime d ? d.ToString("o") : Convert.ToString(c.Value, CultureInfo.InvariantCulture)))))).ToString();

        private static object Parse(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(Guid)) return Guid.Parse(text);
            // RoundtripKind keeps the DateTimeKind written by the "o" format.
            if (type == typeof(DateTime)) return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            // Other types are converted in the invariant culture, so "1.5" reads as a decimal 1.5
            // on any server locale.
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Reads such a file into the table; a file not valid for the table changes nothing and gives false.</summary>
        public bool Import<T>(string xml) where T : class, new()
        {
            var columns = Columns<T>();
            var rows = new List<T>();
            try
            {
                // A null input becomes "", which fails to parse and so returns false through the
                // catch.
                var root = XElement.Parse(xml ?? "");
                if (root.Name != typeof(T).Name || root.Elements().Any(e => e.Name != "Row")) return false;
                foreach (var element in root.Elements())
                {
                    var row = new T();
                    foreach (var value in element.Elements())
                        columns[value.Name.LocalName].SetValue(row, Parse(value.Value, columns[value.Name.LocalName].PropertyType));
                    rows.Add(row);
                }
            }
            catch (Exception ex) when (ex is System.Xml.XmlException or KeyNotFoundException or FormatException or InvalidCastException or OverflowException)
            {
                return false;
            }
            var key = thisdbContext.Model.FindEntityType(typeof(T)).FindPrimaryKey().Properties;
            // Clearing tracked entities makes Find return the stored row rather than a copy
            // tracked earlier.
            thisdbContext.ChangeTracker.Clear();
            foreach (var row in rows)
            {
                // Find takes the key values in the model's key order.
                var existing = thisdbContext.Set<T>().Find(key.Select(k => k.PropertyInfo.GetValue(row)).ToArray());
                if (existing != null)
                {
                    // SetValues copies every scalar property of row, so a column absent from the
                    // file overwrites the stored value with its default.
                    thisdbContext.Entry(existing).CurrentValues.SetValues(row);
                    continue;
                }
                // A key the database numbers is given anew.
                foreach (var k in key.Where(k => k.ValueGenerated != Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never))
                    k.PropertyInfo.SetValue(row, Activator.CreateInstance(k.ClrType));
                thisdbContext.Set<T>().Add(row);
            }
            // All rows are written in a single SaveDbChanges call.
            SaveDbChanges("Import " + typeof(T).Name, 0);
            return true;
        }
    }
}
