/*
 * Reads a named member from an ExpandoObject, matching the name ignoring case, and converts the
 * value to the requested type. Nullable targets convert to their underlying type.
 */
using System;
using System.Dynamic;

namespace PelleNia.Tissue.TissueServer.TissueServerAuditingClassLibrary
{
    public static class ExpandoExtensions
    {
        /// <summary>
        /// Scans the members in order and uses the first name that matches. A null value returns
        /// true with default. A missing name or a failed conversion returns false. For example, a
        /// long 7 read as int? converts to int 7, and the string "active" reads as enum member
        /// Active.
        /// </summary>
        public static bool TryGet<T>(this ExpandoObject exp, string name, out T value)
        {
            value = default!;
            foreach (var k in exp)
            {
                if (!name.Equals(k.Key, StringComparison.OrdinalIgnoreCase))
                    continue;

                if (k.Value is null)
                    return true; // value stays default (null for ref types)

                try
                {
                    var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);

                    // Special-cases SQL often returns
                    object converted =
                        target == typeof(Guid) ? (k.Value is Guid g ? g : Guid.Parse(k.Value.ToString()!)) :
                        target == typeof(DateTimeOffset) ? (k.Value is DateTimeOffset dto ? dto : DateTimeOffset.Parse(k.Value.ToString()!)) :
                        target == typeof(TimeSpan) ? (k.Value is TimeSpan ts ? ts : TimeSpan.Parse(k.Value.ToString()!)) :
                        target.IsEnum ? Enum.Parse(target, k.Value.ToString()!, ignoreCase: true) :
                        Convert.ChangeType(k.Value, target);

                    value = (T)converted;
                    return true;
                }
                catch
                {
                    return false; // value already default
                }
            }
            return false;
        }

        public static T? GetOrDefault<T>(this ExpandoObject exp, string name, T? fallback = default)
        {
            // A stored null returns default(T), not the fallback. The fallback is used only when
            // TryGet returns false.
            return exp.TryGet<T>(name, out var val) ? val : fallback;
        }
    }

}
