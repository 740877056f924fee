/*
 * Links one member of a functionality object to the matching property of its data object through
 * reflection-based getter and setter delegates, and records the member's type, field kind and
 * serialization targets. Because this is a struct, each Bind method changes only the copy it is
 * called on, so the pair must be stored after binding.
 */
using System;
using System.Reflection;
using BattleTech.Serialization.Handlers;
using Google.Protobuf.Collections;

namespace BattleTech.Serialization.Models {
    public struct DataContractFieldPair {
        public delegate object GetterMethod(object instance);
        public delegate void SetterMethod(ref object instance, object value);
        public string MemberName { get; set; }
        public Type InstanceMemberType { get; set; }
        public Type ContractMemberType { get; set; } 
        //Used mostly as a cache.
        public SerializableFieldType InstanceMemberFieldType { get; set; }
        //Getter method for the object that is actually being serialized
        public GetterMethod ContractGetter { get; set; }
        //Setter method for the object that is being actually serialized
        public SetterMethod ContractSetter { get; set; }
        //Getter method for the object that is the functionality object
        public GetterMethod InstanceGetter { get; set; }
        //Setter method for the object that is the functionality object
        public SetterMethod InstanceSetter { get; set; }
        public SerializationTarget SerializationTargets { get; set; }
        public ArraySerializationOptions ArrayOptions { get; set; }

        /// <summary>
        /// ContractSetter is left null for RepeatedField and MapField properties. Those collections
        /// must be filled through ContractGetter, and callers must check for a null setter first.
        /// </summary>
        public void BindToDataObject(PropertyInfo propertyInfo) {
            ContractGetter = (instance) => propertyInfo.GetValue(instance, null);
            ContractMemberType = propertyInfo.PropertyType;
            if (!(propertyInfo.PropertyType.IsGenericType && propertyInfo.PropertyType.GetGenericTypeDefinition() == typeof(RepeatedField<>) ||
                propertyInfo.PropertyType.IsGenericType && propertyInfo.PropertyType.GetGenericTypeDefinition() == typeof(MapField<,>))
            ) {
                ContractSetter = (ref object instance, object value) => propertyInfo.SetValue(instance, value, null);
            }
        }
        /// <summary>
        /// Besides the accessors, this caches the property's SerializableFieldType (for example,
        /// int? becomes Int32) and stores which targets the member belongs to, which GetFields
        /// filters on.
        /// </summary>
        public void BindToInstanceProperty(PropertyInfo propertyInfo, SerializationTarget targets) {
            MemberName = propertyInfo.Name;
            InstanceMemberType = propertyInfo.PropertyType;
            InstanceGetter = (instance) => propertyInfo.GetValue(instance, null);
            InstanceSetter = (ref object instance, object value) => propertyInfo.SetValue(instance, value, null);
            InstanceMemberFieldType = propertyInfo.PropertyType.ToFieldType();
            SerializationTargets = targets;
        }
        /// <summary>
        /// Unlike the property bind, this sets neither InstanceMemberFieldType nor
        /// SerializationTargets. Those keep whatever values the struct already held.
        /// </summary>
        public void BindToInstanceField(FieldInfo fieldInfo) {
            MemberName = fieldInfo.Name;
            InstanceMemberType = fieldInfo.FieldType;
            InstanceGetter = fieldInfo.GetValue;
            InstanceSetter = (ref object instance, object value) => fieldInfo.SetValue(instance, value);
            InstanceMemberType = fieldInfo.FieldType;
        }
    }
}
