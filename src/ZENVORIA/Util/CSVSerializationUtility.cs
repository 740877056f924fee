/*
 * Turns objects into CSV value rows and back through reflection on the compile-time type T,
 * reading only members selected by the binding flags, which are public instance ones by default.
 * Each writer overload walks the members in reflection order and writes one cell per member,
 * turning null into an empty cell. The filtering overloads mirror the name-row writers in
 * CSVTemplatingUtility, so a header and its value rows have the same columns. SetFieldValues and
 * SetPropertyValues go the other way: they pair names and texts by position and convert each text
 * through ConvertText before assigning it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace ZENVORIA.Util {
    public static class CSVSerializationUtility {
        private const BindingFlags defaultFlags = BindingFlags.Public | BindingFlags.Instance;

        /// <summary>
        /// Members come from typeof(T), not source.GetType(), so passing a derived instance typed
        /// as its base writes only the base type's members.
        /// </summary>
        public static void WriteFieldValuesToRow<T>(T source, CSVWriter writer, BindingFlags flags = defaultFlags) {
            FieldInfo[] fields = typeof(T).GetFields(flags);
            foreach (FieldInfo field in fields) {
                object val = field.GetValue(source);
                writer.WriteField(val == null ? "" : val.ToString());
            }
        }

        /// <summary>
        /// Writes only fields whose own TemplateCategory attribute names templateCategory, compared
        /// ignoring case.
        /// </summary>
        public static void WriteFieldValuesToRow<T>(T source, CSVWriter writer, string templateCategory, BindingFlags flags = defaultFlags) {
            FieldInfo[] fields = typeof(T).GetFields(flags);
            foreach (FieldInfo field in fields) {
                if (CSVTemplatingUtility.MatchesTemplateCategory(field, templateCategory)) {
                    object val = field.GetValue(source);
                    writer.WriteField(val == null ? "" : val.ToString());
                }
            }
        }

        /// <summary>
        /// Ignored types are matched exactly by List.Contains, so a field whose type derives from
        /// or implements a listed type is still written.
        /// </summary>
        public static void WriteFieldValuesToRow<T>(T source, CSVWriter writer, Type[] ignoreTypes, BindingFlags flags = defaultFlags) {
            var ignoreTypesList = new List<Type>(ignoreTypes);
            FieldInfo[] fields = typeof(T).GetFields(flags);
            foreach (FieldInfo field in fields) {
                if (ignoreTypesList.Contains(field.FieldType)) { continue; }

                object val = field.GetValue(source);
                writer.WriteField(val == null ? "" : val.ToString());
            }
        }

        /// <summary>
        /// Names are compared case-sensitively, so an entry must match the declared field name
        /// exactly.
        /// </summary>
        public static void WriteFieldValuesToRow<T>(T source, CSVWriter writer, string[] ignoreNames, BindingFlags flags = defaultFlags) {
            var ignoreNamesList = new List<string>(ignoreNames);
            FieldInfo[] fields = typeof(T).GetFields(flags);
            foreach (FieldInfo field in fields) {
                if (ignoreNamesList.Contains(field.Name)) { continue; }

                object val = field.GetValue(source);
                writer.WriteField(val == null ? "" : val.ToString());
            }
        }

        /// <summary>
        /// Properties without a setter are skipped, since SetPropertyValues could not assign them
        /// back; the same index is passed to every property's getter.
        /// </summary>
        public static void WritePropertyValuesToRow<T>(T source, CSVWriter writer, object[] index = null, BindingFlags flags = defaultFlags) {
            PropertyInfo[] properties = typeof(T).GetProperties(flags);
            foreach (PropertyInfo property in properties) {
                if (property.CanWrite == false) { continue; }

                object val = property.GetValue(source, index);
                writer.WriteField(val == null ? "" : val.ToString());
            }
        }

        public static void WritePropertyValuesToRow<T>(T source, CSVWriter writer, string templateCategory, object[] index = null, BindingFlags flags = defaultFlags) {
            PropertyInfo[] properties = typeof(T).GetProperties(flags);
            foreach (PropertyInfo property in properties) {
                if (CSVTemplatingUtility.MatchesTemplateCategory(property, templateCategory) == false || property.CanWrite == false) { continue; }

                object val = property.GetValue(source, index);
                writer.WriteField(val == null ? "" : val.ToString());
            }
        }

        public static void WritePropertyValuesToRow<T>(T source, CSVWriter writer, Type[] ignoreTypes, object[] index = null, BindingFlags flags = defaultFlags) {
            var ignoreTypesList = new List<Type>(ignoreTypes);
            PropertyInfo[] properties = typeof(T).GetProperties(flags);
            foreach (PropertyInfo property in properties) {
                if (property.CanWrite == false || ignoreTypesList.Contains(property.PropertyType)) { continue; }

                object val = property.GetValue(source, index);
                writer.WriteField(val == null ? "" : val.ToString());
            }
        }

        public static void WritePropertyValuesToRow<T>(T source, CSVWriter writer, string[] ignoreNames, object[] index = null, BindingFlags flags = defaultFlags) {
            var ignoreNamesList = new List<string>(ignoreNames);
            PropertyInfo[] properties = typeof(T).GetProperties(flags);
            foreach (PropertyInfo property in properties) {
                if (property.CanWrite == false || ignoreNamesList.Contains(property.Name)) { continue; }

                object val = property.GetValue(source, index);
                writer.WriteField(val == null ? "" : val.ToString());
            }
        }

        /// <summary>
        /// Assigns fieldValues[i] to the field named fieldNames[i]. For example, names ["hp", ""]
        /// with values ["12", "x"] set hp to 12 and ignore the second column.
        /// </summary>
        public static void SetFieldValues<T>(List<string> fieldNames, List<string> fieldValues, T target, BindingFlags flags = defaultFlags) {
            // The lists pair by position, so any length difference is rejected before anything is
            // assigned.
            if (fieldNames.Count != fieldValues.Count) {
				throw new ArgumentException(String.Format("SetFieldValues fields{0}:values{1} count mismatch", fieldNames.Count, fieldValues.Count));
            }

            Type type = typeof(T);
            for (int i = 0; i < fieldNames.Count; i++) {
                string fieldName = fieldNames[i];
                // A blank name lets a CSV column be left out of loading without shifting the
                // pairing of the others.
                if (string.IsNullOrEmpty(fieldName)) { continue; }

                string fieldValue = fieldValues[i];
                FieldInfo fieldRef = type.GetField(fieldName, flags);
                // An unknown name is logged and skipped, so the remaining columns still load.
                if (fieldRef == null) {
					Debug.LogError(String.Format("Could not find field {0} in type {1}", fieldName, type.Name));
                    continue;
                }

                // An empty cell gives the type default: 0 for int, false for bool, null for
                // strings and references. Other text is parsed as an enum name or goes through
                // Convert.ChangeType under the current culture.
                object val = string.IsNullOrEmpty(fieldValue) ? GetDefaultValueForType(fieldRef.FieldType) : ConvertText(fieldValue, fieldRef.FieldType);
                fieldRef.SetValue(target, val);
            }
        }

        /// <summary>
        /// Public so other code can ask for the same default; a Nullable&lt;T&gt; type also yields
        /// null here, because Activator returns an empty nullable as null.
        /// </summary>
        public static object GetDefaultValueForType(Type type) {
            if (type.IsValueType) {
                return Activator.CreateInstance(type);
            }
            return null;
        }

        /// <summary>
        /// Text-to-value conversion shared by both setters: Nullable&lt;T&gt; is unwrapped to T
        /// first, so "5" for an int? member becomes the int 5.
        /// </summary>
        private static object ConvertText(string text, Type type) {
            Type targetType = Nullable.GetUnderlyingType(type) ?? type;
            // Only nullable targets turn empty text into null; SetFieldValues never reaches here
            // with empty text, but SetPropertyValues passes it through.
            if (targetType != type && string.IsNullOrEmpty(text)) {
                return null;
            }
            // Enum.Parse is case-sensitive and accepts a member name, a numeric string or
            // comma-joined flag names; unknown text throws.
            if (targetType.IsEnum) {
                return Enum.Parse(targetType, text);
            }
            return Convert.ChangeType(text, targetType);
        }

        /// <summary>
        /// Unlike SetFieldValues, empty names and empty cells are not skipped. An empty cell for a
        /// non-nullable enum or number reaches Enum.Parse or Convert.ChangeType and throws, while a
        /// string property receives "".
        /// </summary>
        public static void SetPropertyValues<T>(List<string> propertyNames, List<string> propertyValues, T target, object[] index = null, BindingFlags flags = defaultFlags) {
            if (propertyNames.Count != propertyValues.Count) {
				throw new ArgumentException(String.Format("SetFieldValues fields{0}:values{1} count mismatch", propertyNames.Count, propertyValues.Count));
            }

            Type type = typeof(T);
            for (int i = 0; i < propertyNames.Count; i++) {
                string propName = propertyNames[i];
                string fieldValue = propertyValues[i];
                PropertyInfo propertyRef = type.GetProperty(propName, flags);
                if (propertyRef == null) {
					Debug.LogError(String.Format("Could not find field {0} in type {1}", propName, type.Name));
                    continue;
                }

                // The same index goes to every property's setter, so a non-null index suits only
                // lists of indexed properties with matching parameters.
                propertyRef.SetValue(target, ConvertText(fieldValue, propertyRef.PropertyType), index);
            }
        }
    }
}
