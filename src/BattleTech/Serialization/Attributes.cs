using System;

namespace BattleTech.Serialization
{
    /// <summary>
    /// Should be placed on enums to test serializing to any string depending on the value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class SerializableEnumAttribute : Attribute
    {
        /// <summary>
        /// The string to use
        /// </summary>
        public String ContractName { get; set; }

        /// <summary>
        /// Constructural creating the attribute with the content name.
        /// </summary>
        /// <param name="name">Name.</param>
        public SerializableEnumAttribute(string name)
        {
            // The setter stays public, so the contract name can also be given or replaced as a
            // named argument.
            this.ContractName = name;
        }
    }

    /// <summary>
    /// Tells the serializer to serialize the variable.
    /// </summary>
    public class SerializableMemberAttribute : Attribute
    {
        /// <summary>
        /// The targets for this attribute
        /// </summary>
        public SerializationTarget Targets { get; set; }

        /// <summary>
        /// With no AttributeUsage declared, this attribute keeps the defaults: it can be placed on
        /// any target, only once per member, and it is inherited by derived members.
        /// </summary>
        public SerializableMemberAttribute(SerializationTarget target)
        {
            Targets = target;
        }

        /// <summary>
        /// With no target the member goes to every target.
        /// </summary>
        public SerializableMemberAttribute() : this(SerializationTarget.All)
        {
        }

        /// <summary>
        /// The number given after the target (0 wherever src gives one); kept, not read.
        /// </summary>
        public int Version { get; set; }

        public SerializableMemberAttribute(SerializationTarget target, int version) : this(target)
        {
            Version = version;
        }
    }

    /// <summary>
    /// This only marks the method and carries no data. Any effect depends on the serializer looking
    /// for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class PostDeserializationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class PreSerializationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class PostSerializationAttribute : Attribute
    {
    }

    /// <summary>
    /// Tells the serializer the options of the array
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.GenericParameter)]
    public class ArraySerializationOptionsAttribute : Attribute
    {
        /// <summary>
        /// The private setter means the options are fixed once the attribute is constructed.
        /// </summary>
        public ArraySerializationOptions Options { get; private set; }

        public ArraySerializationOptionsAttribute(ArraySerializationOptions options)
        {
            Options = options;
        }
    }
}
