using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.DataObjects;
using BattleTech.Serialization.Models;
using BattleTech.Serialization.Utility;

namespace BattleTech.Serialization.Handlers
{
    /// <summary>
    /// Writes enum members as EnumMember (the enum's registered id and the numeric value), or as a
    /// plain int where the data object holds an int.
    /// </summary>
    public class EnumSerializationHandler : IContractFieldSerializationHandler
    {
        private readonly ClassTypeResolver classResolver;

        public EnumSerializationHandler(ClassTypeResolver classResolver)
        {
            this.classResolver = classResolver;
        }

        public bool CanHandle(DataContractFieldPair contractField, object value)
        {
            if (contractField.ContractMemberType == typeof(EnumMember))
            {
                return true;
            }
            var instanceType = contractField.InstanceMemberType;
            return contractField.ContractMemberType == typeof(int) && instanceType != null && (Nullable.GetUnderlyingType(instanceType) ?? instanceType).IsEnum;
        }

        public bool Serialize(ProtobufSerialization serializer, DataContractFieldPair contractField, object dataObject, object fieldValue, List<object> processedReferences)
        {
            object value = contractField.ContractMemberType == typeof(int) ? (int)Convert.ToInt64(fieldValue) : ToEnumMember(fieldValue);
            contractField.ContractSetter(ref dataObject, value);
            return true;
        }

        public DeserializedClassResult Deserialize(ProtobufSerialization serializer, DataContractFieldPair contractField, object instance, object fieldValue, Dictionary<uint, object> deserializedReferences)
        {
            var enumMember = fieldValue as EnumMember ?? new EnumMember { Value = (int)fieldValue };
            contractField.InstanceSetter(ref instance, FromEnumMember(enumMember, contractField.InstanceMemberType));
            return DeserializedClassResult.CreateSuccess();
        }

        public EnumMember ToEnumMember(object value)
        {
            return ToEnumMember(classResolver, value);
        }

        public object FromEnumMember(EnumMember enumMember, Type targetType)
        {
            return FromEnumMember(classResolver, enumMember, targetType);
        }

        /// <summary>
        /// An enum without a [SerializableEnum] contract is written with enum id 0.
        /// </summary>
        internal static EnumMember ToEnumMember(ClassTypeResolver classResolver, object value)
        {
            var type = value.GetType();
            return new EnumMember {
                EnumType = classResolver.HasType(type) ? classResolver.GetTypeIdentifier(type) : 0,
                Value = (int)Convert.ToInt64(value)
            };
        }

        /// <summary>
        /// The target type decides the enum; only a target that is not an enum (e.g. object) falls
        /// back to the stored enum id, and to the plain int when that is unknown too.
        /// </summary>
        internal static object FromEnumMember(ClassTypeResolver classResolver, EnumMember enumMember, Type targetType)
        {
            var type = targetType == null ? null : Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (type == null || !type.IsEnum)
            {
                var mapping = classResolver.ClassMappingTable.FirstOrDefault(c => c.ID == enumMember.EnumType && c.ClassType != null && c.ClassType.IsEnum);
                type = mapping != null ? mapping.ClassType : null;
            }
            return type != null ? Enum.ToObject(type, enumMember.Value) : enumMember.Value;
        }
    }
}
