/*
 * Writes the header-style rows of a CSV template: one cell per member name of T, or per enum
 * member name. The member writers use the same four filters (none, template category, ignored
 * types, ignored names) and the same default flags as the value writers in
 * CSVSerializationUtility. Keeping filters and flags equal on both sides puts each header cell
 * above the value of its member. Category matching is shared with the value writers through
 * MatchesTemplateCategory.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ZENVORIA.Util {
    public static class CSVTemplatingUtility {
        public const BindingFlags defaultFlags = BindingFlags.Public | BindingFlags.Instance;

        /// <summary>
        /// Names are written in the order GetFields returns them, the same call the value writers
        /// make, so the columns line up.
        /// </summary>
        public static void WriteFieldNamesToRow<T>(CSVWriter writer, BindingFlags flags = defaultFlags) {
            FieldInfo[] fields = typeof(T).GetFields(flags);
            foreach (FieldInfo field in fields) {
                writer.WriteField(field.Name);
            }
        }

        public static void WriteFieldNamesToRow<T>(CSVWriter writer, string categoryName, BindingFlags flags = defaultFlags) {
            FieldInfo[] fields = typeof(T).GetFields(flags);
            foreach (FieldInfo field in fields) {
                if (MatchesTemplateCategory(field, categoryName)) {
                    writer.WriteField(field.Name);
                }
            }
        }

        /// <summary>
        /// Type filtering uses exact equality, as in the value writers; a field of a derived type
        /// is not excluded.
        /// </summary>
        public static void WriteFieldNamesToRow<T>(CSVWriter writer, Type[] ignoreTypes, BindingFlags flags = defaultFlags) {
            var ignoreTypesList = new List<Type>(ignoreTypes);
            FieldInfo[] fields = typeof(T).GetFields(flags);
            foreach (FieldInfo field in fields) {
                if (ignoreTypesList.Contains(field.FieldType)) { continue; }

                writer.WriteField(field.Name);
            }
        }

        /// <summary>
        /// Name filtering is case-sensitive, matching the value writers' ignoreNames overloads.
        /// </summary>
        public static void WriteFieldNamesToRow<T>(CSVWriter writer, string[] ignoreNames, BindingFlags flags = defaultFlags) {
            var ignoreNamesList = new List<string>(ignoreNames);
            FieldInfo[] fields = typeof(T).GetFields(flags);
            foreach (FieldInfo field in fields) {
                if (ignoreNamesList.Contains(field.Name)) { continue; }

                writer.WriteField(field.Name);
            }
        }

        public static void WritePropertyNamesToRow<T>(CSVWriter writer, BindingFlags flags = defaultFlags) {
            PropertyInfo[] properties = typeof(T).GetProperties(flags);
            foreach (PropertyInfo property in properties) {
                // Read-only properties get no column, which matches WritePropertyValuesToRow and
                // SetPropertyValues.
                if (property.CanWrite == false) { continue; }

                writer.WriteField(property.Name);
            }
        }

        public static void WritePropertyNamesToRow<T>(CSVWriter writer, string categoryName, BindingFlags flags = defaultFlags) {
            PropertyInfo[] properties = typeof(T).GetProperties(flags);
            foreach (PropertyInfo property in properties) {
                if (property.CanWrite == false || MatchesTemplateCategory(property, categoryName) == false) { continue; }

                writer.WriteField(property.Name);
            }
        }

        public static void WritePropertyNamesToRow<T>(CSVWriter writer, Type[] ignoreTypes, BindingFlags flags = defaultFlags) {
            var ignoreTypesList = new List<Type>(ignoreTypes);
            PropertyInfo[] properties = typeof(T).GetProperties(flags);
            foreach (PropertyInfo property in properties) {
                if (property.CanWrite == false || ignoreTypesList.Contains(property.PropertyType)) { continue; }

                writer.WriteField(property.Name);
            }
        }

        public static void WritePropertyNamesToRow<T>(CSVWriter writer, string[] ignoreNames, BindingFlags flags = defaultFlags) {
            var ignoreNamesList = new List<string>(ignoreNames);
            PropertyInfo[] properties = typeof(T).GetProperties(flags);
            foreach (PropertyInfo property in properties) {
                if (property.CanWrite == false || ignoreNamesList.Contains(property.Name)) { continue; }

                writer.WriteField(property.Name);
            }
        }

        /// <summary>
        /// The struct, IConvertible constraint still admits types such as int, so the enum
        /// requirement is enforced at run time with an ArgumentException.
        /// </summary>
        public static void WriteEnumValuesToRow<T>(CSVWriter writer) where T : struct, IConvertible {
            if (!typeof(T).IsEnum) { throw new ArgumentException("T must be an enumerated type"); }

            // Writes one cell per declared member name; names that share a value each get their
            // own cell.
            string[] names = Enum.GetNames(typeof(T));
            foreach (string name in names) {
                writer.WriteField(name);
            }
        }

        /// <summary>
        /// Reads only the member's own attributes, without inheritance, and reports whether any
        /// TemplateCategory among them names categoryName.
        /// </summary>
        public static bool MatchesTemplateCategory(FieldInfo field, string categoryName) {
            object[] attrs = field.GetCustomAttributes(false);
            return ContainsTemplateCategory(attrs, categoryName);

        }

        public static bool MatchesTemplateCategory(PropertyInfo property, string categoryName) {
            object[] attrs = property.GetCustomAttributes(false);
            return ContainsTemplateCategory(attrs, categoryName);
        }

        #region Private Functions
        /// <summary>
        /// Returns true on the first TemplateCategory whose Category equals categoryName ignoring
        /// case, so "Stats" matches "stats". A null categoryName matches only a null Category, and
        /// a member with no such attribute never matches.
        /// </summary>
        private static bool ContainsTemplateCategory(object[] attrs, string categoryName) {
            foreach (var attr in attrs) {
                if (attr is TemplateCategory templateAttr && string.Equals(categoryName, templateAttr.Category, StringComparison.OrdinalIgnoreCase)) {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
