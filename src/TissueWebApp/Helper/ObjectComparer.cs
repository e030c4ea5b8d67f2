namespace PelleNia.Tissue.TissueServer.TissueWebApp.Helper
{
    /// <summary>A property whose value differs between two objects, with the new value.</summary>
    public class ComparerInformationResult
    {
        public string propertyName { get; set; }
        public object propertyValue { get; set; }
    }

    /// <summary>
    /// Lists the properties that differ between two objects of a type, for the audit detail.
    /// </summary>
    public static class ObjectComparer
    {
        /// <summary>
        /// includeNulls: also list properties whose new value is null; onlySimpleTypes: skip
        /// navigation and collection properties; ignoredProperties: names left out.
        /// </summary>
        public static List<ComparerInformationResult> GetChangedProperties<T>(T oldObj, T newObj, bool includeNulls = false, bool onlySimpleTypes = true, string[] ignoredProperties = null)
        {
            var result = new List<ComparerInformationResult>();
            foreach (var property in typeof(T).GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (onlySimpleTypes && !(type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid)))
                    continue;
                if (ignoredProperties?.Contains(property.Name) == true)
                    continue;
                object oldValue = oldObj == null ? null : property.GetValue(oldObj);
                object newValue = newObj == null ? null : property.GetValue(newObj);
                if (Equals(oldValue, newValue) || (newValue == null && !includeNulls))
                    continue;
                result.Add(new ComparerInformationResult { propertyName = property.Name, propertyValue = newValue });
            }
            return result;
        }
    }
}
