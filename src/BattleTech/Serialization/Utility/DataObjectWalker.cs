/*
 * Reads values from a protobuf message by field number or by property name using reflection.
 * Create requires an IMessage instance. A tag lookup finds the public constant whose value equals
 * the tag, strips its "FieldNumber" suffix (for example, NameFieldNumber becomes Name) and then
 * looks up the property by that prefix.
 */
using System;
using System.Linq;
using System.Reflection;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Vexe.Extensions;

namespace BattleTech.Serialization.Utility {
    public sealed class DataObjectWalker {
        private readonly IMessage dataObject;
        private readonly Type dataObjectType;

        private DataObjectWalker(IMessage instance, Type type) {
            dataObject = instance;
            dataObjectType = type;
        }

        public static DataObjectWalker Create(object instance) {
            return new DataObjectWalker((IMessage) instance, instance.GetType());
        }

        public MemberGetter<object, object> GetDataObjectGetter(uint tag) {
            // The literal, non-init-only filter selects const fields. The (uint)(int) unboxing
            // cast requires every such const on the type to be an int.
            var tagProperty = dataObjectType.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy)
                                            .Where(f => f.IsLiteral && !f.IsInitOnly)
                                            .FirstOrDefault(f => (uint) (int) f.GetRawConstantValue() == tag);
            if (tagProperty == null) return null;
            // A matching const's name must contain "FieldNumber". Otherwise the index is -1 and
            // Substring throws.
            int fieldNumberIndex = tagProperty.Name.LastIndexOf("FieldNumber", StringComparison.InvariantCultureIgnoreCase);
            var propertyName = tagProperty.Name.Substring(0, fieldNumberIndex);
            return GetDataObjectGetter(propertyName);
        }

        public object GetValue(string propertyName, int maxVersion = 1) {
            return GetDataObjectGetter(propertyName, maxVersion).Invoke(dataObject);
        }

        /// <summary>
        /// Matches properties by case-insensitive name prefix and takes the first one whose current
        /// value is non-null. It returns null when none qualifies. maxVersion is not read.
        /// </summary>
        public MemberGetter<object, object> GetDataObjectGetter(string propertyName, int maxVersion = 1) {
            var properties = dataObjectType.GetProperties().Where(p => p.Name.StartsWith(propertyName, StringComparison.InvariantCultureIgnoreCase))
                                           .Where(p => HasValue(p, dataObject));
            var property = properties.FirstOrDefault();
            if (property == null) return null;
            return property.DelegateForGet();
        }

        private bool HasValue(PropertyInfo property, IMessage instance) {
            // RepeatedField properties always count as having no value, so these getters never
            // return them.
            if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(RepeatedField<>)) return false;
            return property.GetValue(instance, null) != null;
        }
    }
}
