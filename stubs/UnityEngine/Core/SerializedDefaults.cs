// Stand-in for the engine's serializer filling a new component's serialized fields: arrays, lists and fields of the
// plain [Serializable] classes are never null.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class SerializedDefaults
    {
        static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

        internal static void Fill(object target)
        {
            var type = target.GetType();
            if (!s_Fields.TryGetValue(type, out var fields)) s_Fields[type] = fields = Collect(type);
            foreach (var f in fields)
                if (f.GetValue(target) == null)
                    f.SetValue(target, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0)
                        // A class without a constructor that takes nothing is made as the serializer makes it, without one.
                        : f.FieldType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null
                            ? System.Runtime.Serialization.FormatterServices.GetUninitializedObject(f.FieldType) : Activator.CreateInstance(f.FieldType, true));
        }

        static List<FieldInfo> Collect(Type type)
        {
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly;
                    var ft = f.FieldType;
                    bool collection = (ft.IsArray && ft.GetArrayRank() == 1) || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>));
                    // The engine's serializer takes the script's own [Serializable] classes, not the framework's collections.
                    bool plainClass = ft.IsClass && !ft.IsAbstract && !ft.IsGenericType && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft)
                        && !(ft.Namespace ?? "").StartsWith("System") && !typeof(Delegate).IsAssignableFrom(ft);
                    if (serialized && (collection || plainClass)) list.Add(f);
                }
            return list;
        }
    }
}
