// Stand-in for Syncfusion Blazor (not available here): the root enums, Data.Query, the placeholder
// types of namespaces that are only imported, and the internal helpers the components share.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor
{
    /// <summary>Search operator of a grid's search settings.</summary>
    public enum Operator
    {
        Contains,
        NotEqual,
        StartsWith,
    }

    /// <summary>Theme selector. The project only declares a property of this type.</summary>
    public enum Theme
    {
    }

    /// <summary>Renders its content after the sibling components that precede it were given their
    /// parameters, so a host can collect its child settings before it renders from them.</summary>
    internal sealed class Deferred : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }

    /// <summary>Implemented by components that collect child settings components.</summary>
    internal interface IChildHost
    {
        void Register(object child);
        void Unregister(object child);
    }

    /// <summary>A child settings component's link to its host: registers on every parameter set
    /// (hosts treat a repeat as an update) and unregisters on dispose.</summary>
    internal sealed class Registration
    {
        private IChildHost _host;

        public void Update(IChildHost host, object child)
        {
            if (host == null) return;
            if (_host != null && !ReferenceEquals(_host, host)) _host.Unregister(child);
            _host = host;
            host.Register(child);
        }

        public void Dispose(object child)
        {
            _host?.Unregister(child);
            _host = null;
        }
    }

    internal static class Util
    {
        /// <summary>Captured attributes minus the keys the component handles itself. Handlers that the
        /// browser cannot attach (a delegate under a name not starting with "on") are dropped.</summary>
        public static IEnumerable<KeyValuePair<string, object>> Attrs(IReadOnlyDictionary<string, object> attrs, params string[] skip)
        {
            if (attrs == null) yield break;
            foreach (var kv in attrs)
            {
                if (skip.Any(s => string.Equals(s, kv.Key, StringComparison.OrdinalIgnoreCase))) continue;
                if (IsHandler(kv.Value) && !kv.Key.StartsWith("on", StringComparison.OrdinalIgnoreCase)) continue;
                if (kv.Key.IndexOfAny(new[] { ' ', '"', '\'', '>', '/', '=' }) >= 0) continue;
                yield return kv;
            }
        }

        public static bool IsHandler(object value)
        {
            if (value == null) return false;
            if (value is Delegate || value is EventCallback) return true;
            var t = value.GetType();
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(EventCallback<>);
        }

        /// <summary>The component's own class joined with a captured "class" attribute.</summary>
        public static string Css(IReadOnlyDictionary<string, object> attrs, params string[] classes)
        {
            var parts = classes.Where(c => !string.IsNullOrWhiteSpace(c)).ToList();
            if (attrs != null)
            {
                foreach (var kv in attrs)
                {
                    if (string.Equals(kv.Key, "class", StringComparison.OrdinalIgnoreCase) && kv.Value != null)
                        parts.Add(kv.Value.ToString());
                }
            }
            return string.Join(" ", parts);
        }

        /// <summary>Invokes a captured handler (EventCallback, EventCallback&lt;T&gt; or delegate) if present.</summary>
        public static async Task InvokeCaptured(IReadOnlyDictionary<string, object> attrs, string key, object arg)
        {
            if (attrs == null) return;
            foreach (var kv in attrs)
            {
                if (!string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase)) continue;
                await InvokeHandler(kv.Value, arg);
            }
        }

        public static async Task InvokeHandler(object handler, object arg)
        {
            switch (handler)
            {
                case null:
                    return;
                case EventCallback cb:
                    await cb.InvokeAsync(arg);
                    return;
                case Delegate d:
                    {
                        var ps = d.Method.GetParameters();
                        var result = d.DynamicInvoke(ps.Length == 0 ? Array.Empty<object>() : new[] { arg });
                        if (result is Task t) await t;
                        return;
                    }
            }
            var type = handler.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(EventCallback<>))
            {
                var argType = type.GetGenericArguments()[0];
                var method = type.GetMethod("InvokeAsync", new[] { argType });
                if (method != null && (arg == null || argType.IsInstanceOfType(arg)))
                {
                    if (method.Invoke(handler, new[] { arg }) is Task t) await t;
                }
            }
        }

        public static Task Raise<T>(EventCallback<T> callback, T args) =>
            callback.HasDelegate ? callback.InvokeAsync(args) : Task.CompletedTask;

        /// <summary>"715" means pixels; anything with a unit is kept.</summary>
        public static string Size(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return null;
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out _) ? value + "px" : value;
        }

        // ---- reflection over row objects ----

        private static readonly Dictionary<(Type, string), MemberInfo> MemberCache = new();

        private static MemberInfo Member(Type type, string name)
        {
            lock (MemberCache)
            {
                if (MemberCache.TryGetValue((type, name), out var m)) return m;
                m = (MemberInfo)type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)
                    ?? type.GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                MemberCache[(type, name)] = m;
                return m;
            }
        }

        /// <summary>Value at a dotted path ("Module.ModuleName"); null when any step is missing.</summary>
        public static object GetPath(object obj, string path)
        {
            if (obj == null || string.IsNullOrEmpty(path)) return null;
            foreach (var part in path.Split('.'))
            {
                if (obj == null) return null;
                if (obj is IDictionary dict) { obj = dict.Contains(part) ? dict[part] : null; continue; }
                var m = Member(obj.GetType(), part);
                obj = m switch
                {
                    PropertyInfo p when p.GetIndexParameters().Length == 0 => p.GetValue(obj),
                    FieldInfo f => f.GetValue(obj),
                    _ => null,
                };
            }
            return obj;
        }

        public static Type PathType(Type type, string path)
        {
            if (type == null || string.IsNullOrEmpty(path)) return null;
            foreach (var part in path.Split('.'))
            {
                var m = Member(type, part);
                type = m switch { PropertyInfo p => p.PropertyType, FieldInfo f => f.FieldType, _ => null };
                if (type == null) return null;
            }
            return type;
        }

        public static bool SetPath(object obj, string path, object value)
        {
            if (obj == null || string.IsNullOrEmpty(path)) return false;
            var parts = path.Split('.');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                obj = GetPath(obj, parts[i]);
                if (obj == null) return false;
            }
            var m = Member(obj.GetType(), parts[^1]);
            try
            {
                switch (m)
                {
                    case PropertyInfo p when p.CanWrite && p.GetIndexParameters().Length == 0:
                        p.SetValue(obj, ConvertTo(value, p.PropertyType));
                        return true;
                    case FieldInfo f when !f.IsInitOnly:
                        f.SetValue(obj, ConvertTo(value, f.FieldType));
                        return true;
                }
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>Converts a value (usually a string from an input) to the given type.</summary>
        public static object ConvertTo(object value, Type type)
        {
            if (type == null) return value;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            bool nullable = !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            if (value == null || (value is string s0 && s0.Length == 0 && target != typeof(string)))
                return nullable ? null : Activator.CreateInstance(type);
            if (target.IsInstanceOfType(value)) return value;
            var s = value as string ?? Convert.ToString(value, CultureInfo.InvariantCulture);
            if (target == typeof(string)) return s;
            if (target.IsEnum) return Enum.Parse(target, s, true);
            if (target == typeof(Guid)) return Guid.Parse(s);
            if (target == typeof(DateTime)) return DateTime.Parse(s, CultureInfo.InvariantCulture);
            if (target == typeof(DateTimeOffset)) return DateTimeOffset.Parse(s, CultureInfo.InvariantCulture);
            if (target == typeof(DateOnly)) return value is DateTime dt ? DateOnly.FromDateTime(dt) : DateOnly.FromDateTime(DateTime.Parse(s, CultureInfo.InvariantCulture));
            if (target == typeof(TimeOnly)) return TimeOnly.Parse(s, CultureInfo.InvariantCulture);
            if (target == typeof(bool)) return s == "on" || bool.Parse(s);
            return Convert.ChangeType(s, target, CultureInfo.InvariantCulture);
        }

        public static bool TryConvert(object value, Type type, out object result)
        {
            try { result = ConvertTo(value, type); return true; }
            catch (Exception) { result = null; return false; }
        }

        /// <summary>The text a cell shows for a value and a .NET format string.</summary>
        public static string Display(object value, string format)
        {
            if (value == null) return "";
            if (!string.IsNullOrEmpty(format) && value is IFormattable f)
            {
                try { return f.ToString(format, CultureInfo.CurrentCulture); }
                catch (FormatException) { }
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        private static readonly MethodInfo CloneMethod =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        public static T ShallowClone<T>(T obj) => obj == null ? default : (T)CloneMethod.Invoke(obj, null);

        /// <summary>Copies every public writable property and field of source into target.</summary>
        public static void CopyInto(object source, object target)
        {
            if (source == null || target == null || ReferenceEquals(source, target)) return;
            var type = target.GetType();
            foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanRead || !p.CanWrite || p.GetIndexParameters().Length != 0) continue;
                if (p.SetMethod == null || !p.SetMethod.IsPublic) continue;
                try { p.SetValue(target, p.GetValue(source)); } catch (Exception) { }
            }
            foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.IsInitOnly) continue;
                try { f.SetValue(target, f.GetValue(source)); } catch (Exception) { }
            }
        }

        public static T NewInstance<T>()
        {
            var type = typeof(T);
            try
            {
                if (type.GetConstructor(Type.EmptyTypes) != null || type.IsValueType) return (T)Activator.CreateInstance(type);
                return (T)RuntimeHelpers.GetUninitializedObject(type);
            }
            catch (Exception) { return default; }
        }

        public static string Str(object value) => value == null ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);

        /// <summary>Reads a named property of an object of any type (items given as plain objects).</summary>
        public static string ReadString(object obj, string name) => obj == null ? null : GetPath(obj, name)?.ToString();
    }
}

namespace Syncfusion.Blazor.Data
{
    /// <summary>Narrows a grid's rows: each Where adds a condition that every row must meet.</summary>
    public class Query
    {
        internal readonly List<(string Field, string Op, object Value)> Conditions = new();

        public Query Where(string fieldName, string @operator, object value)
        {
            Conditions.Add((fieldName, (@operator ?? "equal").ToLowerInvariant(), value));
            return this;
        }

        internal readonly List<(string Key, string[] Fields)> Searches = new();

        /// <summary>Rows must hold the key (ignoring case) in at least one of the fields.</summary>
        public Query Search(string searchKey, IEnumerable<string> fieldNames)
        {
            Searches.Add((searchKey ?? "", fieldNames?.ToArray() ?? Array.Empty<string>()));
            return this;
        }

        internal IEnumerable<T> Apply<T>(IEnumerable<T> rows) =>
            rows.Where(r => Conditions.All(c => Matches(r, c.Field, c.Op, c.Value))
                         && Searches.All(s => s.Fields.Any(f => Util.Str(Util.GetPath(r, f)).Contains(s.Key, StringComparison.OrdinalIgnoreCase))));

        private static bool Matches(object row, string field, string op, object expected)
        {
            var actual = Util.GetPath(row, field);
            var a = actual?.ToString() ?? "";
            var e = expected?.ToString() ?? "";
            switch (op)
            {
                case "contains": return a.Contains(e, StringComparison.OrdinalIgnoreCase);
                case "startswith": return a.StartsWith(e, StringComparison.OrdinalIgnoreCase);
                case "endswith": return a.EndsWith(e, StringComparison.OrdinalIgnoreCase);
            }
            int cmp = Compare(actual, expected);
            return op switch
            {
                "equal" or "eq" or "==" => cmp == 0,
                "notequal" or "ne" or "!=" => cmp != 0,
                "greaterthan" or "gt" or ">" => cmp > 0,
                "greaterthanorequal" or "ge" or ">=" => cmp >= 0,
                "lessthan" or "lt" or "<" => cmp < 0,
                "lessthanorequal" or "le" or "<=" => cmp <= 0,
                _ => cmp == 0,
            };
        }

        private static int Compare(object actual, object expected)
        {
            if (actual == null && expected == null) return 0;
            if (actual == null) return -1;
            if (expected == null) return 1;
            if (Util.TryConvert(expected, actual.GetType(), out var conv) && conv is IComparable c)
            {
                try { return ((IComparable)actual).CompareTo(c); } catch (Exception) { }
            }
            return string.Compare(actual.ToString(), expected.ToString(), StringComparison.OrdinalIgnoreCase);
        }
    }
}

// ---- Namespaces the project only imports: one placeholder type each, marked as such. ----

namespace Syncfusion.Base
{
    /// <summary>Placeholder so that the namespace exists; it has no function.</summary>
    public static class BasePlaceholder { }
}

namespace Syncfusion.Blazor.Gantt
{
    /// <summary>Placeholder so that the namespace exists; it has no function.</summary>
    public static class GanttPlaceholder { }
}

namespace Syncfusion.Blazor.Kanban
{
    /// <summary>Placeholder so that the namespace exists; it has no function.</summary>
    public static class KanbanPlaceholder { }
}

namespace Syncfusion.Blazor.Charts
{
    /// <summary>Placeholder so that the namespace exists; it has no function.</summary>
    public static class ChartsPlaceholder { }
}

namespace Syncfusion.Blazor.Charts.Chart.Internal
{
    /// <summary>Placeholder so that the namespace exists; it has no function.</summary>
    public static class ChartInternalPlaceholder { }
}

namespace Syncfusion.Charts
{
    /// <summary>Placeholder so that the namespace exists; it has no function.</summary>
    public static class ChartsLegacyPlaceholder { }
}

namespace Syncfusion.Blazor.Lists
{
    /// <summary>Placeholder so that the namespace exists; it has no function.</summary>
    public static class ListsPlaceholder { }
}

namespace Syncfusion.Blazor.BarcodeGenerator
{
    /// <summary>Placeholder so that the namespace exists; it has no function.</summary>
    public static class BarcodeGeneratorPlaceholder { }
}

namespace Syncfusion.Blazor.GridExport
{
    /// <summary>Placeholder so that the namespace exists; it has no function.</summary>
    public static class GridExportPlaceholder { }
}

namespace Syncfusion.Pdf.BarcodeGenerator
{
    /// <summary>Placeholder so that the namespace exists; it has no function.</summary>
    public static class PdfBarcodeGeneratorPlaceholder { }
}
