/*
 * Converts between CLR types and SerializableFieldType values. ToType maps only the ten scalar
 * kinds back to a type. ToFieldType first unwraps Nullable<T>, then tests exact primitive types,
 * then List<>, enums, Dictionary<,> and arrays, and finally falls back to a catch-all Class
 * branch.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BattleTech.Serialization.Models {
    public static class SerializableFieldTypeExtensions {
        /// <summary>
        /// The List, Enum, Dictionary, Array, Class and None kinds have no single CLR type, so they
        /// reach the null return.
        /// </summary>
        public static Type ToType(this SerializableFieldType fieldType) {
            switch (fieldType) {
                case SerializableFieldType.Bool:
                    return typeof(bool);
                case SerializableFieldType.Bytes:
                    return typeof(byte[]);
                case SerializableFieldType.Byte:
                    return typeof(byte);
                case SerializableFieldType.Double:
                    return typeof(double);
                case SerializableFieldType.Float:
                    return typeof(float);
                case SerializableFieldType.Int32:
                    return typeof(Int32);
                case SerializableFieldType.Int64:
                    return typeof(Int64);
                case SerializableFieldType.String:
                    return typeof(string);
                case SerializableFieldType.UInt32:
                    return typeof(uint);
                case SerializableFieldType.UInt64:
                    return typeof(ulong);
            }
            return null;
        }
        public static SerializableFieldType ToFieldType(this Type type) {
            // Unwrapping means int? maps to Int32, so a round trip through ToType gives int, not
            // int?.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>)) {
                type = type.GetGenericArguments().First();
            }
            if (type == typeof(double)) {
                return SerializableFieldType.Double;
            }
            else if (type == typeof(float)) {
                return SerializableFieldType.Float;
            }
            else if (type == typeof(Int64)) {
                return SerializableFieldType.Int64;
            }
            else if (type == typeof(UInt64)) {
                return SerializableFieldType.UInt64;
            }
            else if (type == typeof(Int32)) {
                return SerializableFieldType.Int32;
            }
            else if (type == typeof(UInt32)) {
                return SerializableFieldType.UInt32;
            }
            else if (type == typeof(bool)) {
                return SerializableFieldType.Bool;
            }
            else if (type == typeof(byte)) {
                return SerializableFieldType.Byte;
            }
            else if (type == typeof(string)) {
                return SerializableFieldType.String;
            }
            else if (type == typeof(byte[])) {
                return SerializableFieldType.Bytes;
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
                return SerializableFieldType.List;
            }
            else if (type.IsEnum) {
                return SerializableFieldType.Enum;
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>)) {
                return SerializableFieldType.Dictionary;
            }
            else if (type.IsArray) {
                return SerializableFieldType.Array;
            }
            else if (type.IsClass || type.IsInterface || (type.IsValueType && !type.IsEnum)){
                return SerializableFieldType.Class;
            }
            return SerializableFieldType.None;
        }
    }
}
