// Stand-in for the engine's serializer filling a new component's serialized fields: arrays and lists are never null.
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
                    f.SetValue(target, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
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
                    if (serialized && collection) list.Add(f);
                }
            return list;
        }
    }
}
