/*
 * Walks two object graphs side by side and reports the first point where they differ. AreEqual
 * recurses through four cases in turn: identity or null, type mismatch, simple values compared
 * with Equals, and then either collections compared element by element or other objects compared
 * by their readable public properties. Each step adds to a path string, so a difference is located
 * as, for example, "Order.Lines[2].Price". The search stops at the first mismatch. differences is
 * written only when a mismatch is found, so a successful comparison leaves it as the caller passed
 * it.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace JALNOBEX.Common.Utilities
{
    /// <summary>
    /// Compares two objects by the values of their public properties, into nested objects and
    /// element by element in collections, skipping properties with the given names (at any
    /// depth). The first difference found is described in differences ("Path: a != b").
    /// </summary>
    public static class ObjectsCompares
    {
        public static bool AreObjectsEqual<T>(this T first, T second, ref string differences, params string[] ignoredProperties)
        {
            // A null ignoredProperties becomes an empty list. The root of every path is the static
            // type name, e.g. "Order" for T = Order.
            return AreEqual(typeof(T).Name, first, second, ignoredProperties ?? new string[0], ref differences);
        }

        private static bool AreEqual(string path, object first, object second, string[] ignored, ref string differences)
        {
            // This also covers both values being null.
            if (ReferenceEquals(first, second))
                return true;

            if (first == null || second == null)
                return Different(path, first, second, ref differences);

            var type = first.GetType();
            // The runtime types must match exactly, not just T. A base object against a derived
            // one is reported by their type names.
            if (type != second.GetType())
                return Different(path, type.Name, second.GetType().Name, ref differences);

            // For example, 3 against 4 under "Order.Qty" gives "Order.Qty: 3 != 4".
            if (IsSimple(type))
                return first.Equals(second) || Different(path, first, second, ref differences);

            // This check has to come after IsSimple because string is IEnumerable too. Without
            // that order, strings would be compared char by char. Collections are compared by
            // position, so the same items in a different order count as different.
            var firstItems = first as IEnumerable;
            if (firstItems != null)
            {
                var a = firstItems.Cast<object>().ToArray();
                var b = ((IEnumerable)second).Cast<object>().ToArray();
                // The collections are read into arrays first so both lengths are known before any
                // element is compared. Lengths of 3 and 2 give "Path.Count: 3 != 2".
                if (a.Length != b.Length)
                    return Different(path + ".Count", a.Length, b.Length, ref differences);
                for (var i = 0; i < a.Length; i++)
                    if (!AreEqual($"{path}[{i}]", a[i], b[i], ignored, ref differences))
                        return false;
                return true;
            }

            // An object whose type has no readable public instance properties is always reported
            // equal.
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Indexers are skipped because GetValue would need index arguments. An ignored
                // name is skipped on every type at any depth, not only at the root.
                if (!property.CanRead || property.GetIndexParameters().Length > 0 || ignored.Contains(property.Name))
                    continue;

                if (!AreEqual(path + "." + property.Name, property.GetValue(first), property.GetValue(second), ignored, ref differences))
                    return false;
            }
            return true;
        }

        private static bool IsSimple(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(Uri)
                || type == typeof(DateTimeOffset);
        }

        private static bool Different(string path, object first, object second, ref string differences)
        {
            // Both values are formatted with ToString, with null shown as "null".
            differences = $"{path}: {first ?? "null"} != {second ?? "null"}";
            return false;
        }
    }
}
