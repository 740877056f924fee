/*
 * Builds a DataContract for a game class by reflection. It takes the id and name from the contract
 * attribute, adds a factory that creates instances, and adds delegates for the serialization
 * hooks. It then adds one field pair per attributed member, matched to the data object property
 * with the derived name. The class hierarchy is walked base-first, so base members and hooks come
 * before derived ones. Member types that are closed generic contract types are collected so that
 * they can get contracts of their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BattleTech.Serialization.Models;

namespace BattleTech.Serialization
{
    public partial class FunctionalityObjectGenerator
    {
        /// <summary>
        /// Only members declared on each type itself, both public and non-public. Inherited members
        /// are reached by walking the hierarchy explicitly, which also reaches private base
        /// members.
        /// </summary>
        private const BindingFlags DeclaredInstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// Fills the contract for a game class: its id from the contract name, a constructor, the
        /// hooks, and one field pair per [SerializableMember] field or property (base classes
        /// included), bound to the data object property of the same name. Members whose data
        /// object property is missing are left out with a warning.
        /// </summary>
        public DataContract GenerateContract(Type type, DataContract existingContract = null)
        {
            // An existing contract is filled in place. Its DataObjectType must already be set, or
            // no fields are produced.
            var contract = existingContract ?? new DataContract();
            var contractAttribute = type.GetCustomAttributes(typeof(SerializableContractAttribute), true).FirstOrDefault() as SerializableContractAttribute;

            contract.FunctionalityObjectType = type;
            if (contractAttribute != null)
            {
                contract.ContractName = contractAttribute.ContractName;
                contract.ID = classResolver.RegisterClass(type, contractAttribute);
                // Null entries in the upgrade factories are dropped.
                contract.RegisteredUpgradeBuilders = contractAttribute.UpgradeFactories.Where(f => f != null).ToList();
            }
            contract.FunctionalityObjectFactory = (parameters) => CreateFunctionalityObject(type, parameters);

            var hierarchy = new List<Type>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                // Inserting at the front gives base-first order: for C deriving from B deriving
                // from A, the list is A, B, C.
                hierarchy.Insert(0, t);
            }
            // An override and the method it overrides count once; invoking either runs the override.
            var methods = hierarchy.SelectMany(t => t.GetMethods(DeclaredInstanceMembers)).Where(m => m.GetParameters().Length == 0)
                .GroupBy(m => m.GetBaseDefinition().MethodHandle).ToArray();
            contract.PreSerializationMethods = HookMethods(methods, typeof(PreSerializationAttribute))
                .Select(m => (DataContract.PreSerializationMethod)(o => m.Invoke(o, null))).ToArray();
            contract.PostSerializationMethods = HookMethods(methods, typeof(PostSerializationAttribute))
                .Select(m => (DataContract.PostSerializationMethod)(o => m.Invoke(o, null))).ToArray();
            contract.PostDeserializationMethods = HookMethods(methods, typeof(PostDeserializationAttribute))
                .Select(m => (DataContract.PostDeserializationMethod)(o => m.Invoke(o, null))).ToArray();

            contract.DataContractFields = new List<DataContractFieldPair>();
            // Without a data object type, the contract gets its factory and hooks but no fields.
            if (contract.DataObjectType == null)
            {
                return contract;
            }
            var dataObjectProperties = contract.DataObjectType.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            var seen = new HashSet<string>();
            foreach (var t in hierarchy)
            {
                foreach (var member in t.GetMembers(DeclaredInstanceMembers))
                {
                    var field = member as FieldInfo;
                    var property = member as PropertyInfo;
                    // A name is recorded before its attribute is checked. Any field or property
                    // already seen in a base class, attributed or not, blocks a later member with
                    // the same name.
                    if ((field == null && property == null) || !seen.Add(member.Name))
                    {
                        continue;
                    }
                    var memberAttribute = member.GetCustomAttributes(typeof(SerializableMemberAttribute), true).FirstOrDefault() as SerializableMemberAttribute;
                    if (memberAttribute == null)
                    {
                        continue;
                    }
                    // The name is mapped first (see ContractMemberName), then looked up among the
                    // data object's public instance properties.
                    var dataProperty = GetPropertyInfo(ContractMemberName(member.Name), dataObjectProperties);
                    if (dataProperty == null)
                    {
                        logger.LogWarning($"[{type.Name}.{member.Name}] has no matching member in {contract.DataObjectType.Name}. Have you regenerated your DataObjects recently?");
                        continue;
                    }

                    var pair = new DataContractFieldPair();
                    if (property != null)
                    {
                        // Property pairs receive their targets through the bind call, while field
                        // pairs have their type and targets set directly below.
                        pair.BindToInstanceProperty(property, memberAttribute.Targets);
                    }
                    else
                    {
                        pair.BindToInstanceField(field);
                        pair.InstanceMemberFieldType = field.FieldType.ToFieldType();
                        pair.SerializationTargets = memberAttribute.Targets;
                    }
                    var optionsAttribute = member.GetCustomAttributes(typeof(ArraySerializationOptionsAttribute), true).FirstOrDefault() as ArraySerializationOptionsAttribute;
                    // Members without the options attribute get ArraySerializationOptions.None.
                    pair.ArrayOptions = optionsAttribute != null ? optionsAttribute.Options : ArraySerializationOptions.None;
                    pair.BindToDataObject(dataProperty);
                    contract.DataContractFields.Add(pair);

                    // Runs for every bound member, so generic contract types reached through any
                    // field are collected.
                    AddGenericReferences(contract, pair.InstanceMemberType);
                }
            }
            return contract;
        }

        /// <summary>
        /// The data object property name a member maps to: a leading underscore is spelled
        /// "Underscore" and other underscores are dropped, as in the generated messages.
        /// </summary>
        private static string ContractMemberName(string memberName)
        {
            // For example, "_target_guid" becomes "Underscoretarget_guid" and then
            // "Underscoretargetguid", and "max_armor" becomes "maxarmor".
            var name = memberName.StartsWith("_") ? "Underscore" + memberName.Substring(1) : memberName;
            return name.Replace("_", "");
        }

        private static IEnumerable<MethodInfo> HookMethods(IGrouping<RuntimeMethodHandle, MethodInfo>[] methods, Type attribute)
        {
            // A group is selected when any of its members carries the attribute. The first member
            // is taken, which is the base-most declaration because of the base-first ordering, and
            // invoking it runs the override.
            return methods.Where(g => g.Any(m => m.IsDefined(attribute, true))).Select(g => g.First());
        }

        private static object CreateFunctionalityObject(Type type, object[] parameters)
        {
            // ScriptableObjects are created through Unity and ignore the parameters. Components
            // and abstract types get a null instance.
            if (typeof(UnityEngine.ScriptableObject).IsAssignableFrom(type))
            {
                return UnityEngine.ScriptableObject.CreateInstance(type);
            }
            if (typeof(UnityEngine.Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                return null;
            }
            if (parameters == null || parameters.Length == 0)
            {
                // true allows a non-public parameterless constructor, such as a private one.
                return Activator.CreateInstance(type, true);
            }
            // The constructor is chosen, public or not, from the runtime types of the parameters.
            return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, parameters, null);
        }

        /// <summary>
        /// Closed generic contract types used by a member (directly, or as element, argument or
        /// value type) get their own contracts after the first pass.
        /// </summary>
        private static void AddGenericReferences(DataContract contract, Type memberType)
        {
            if (memberType == null)
            {
                return;
            }
            if (memberType.IsArray)
            {
                // Arrays are unwrapped, so Foo<int>[] is handled as Foo<int>.
                AddGenericReferences(contract, memberType.GetElementType());
                return;
            }
            // Non-generic types and open generic types stop the search.
            if (!memberType.IsGenericType || memberType.ContainsGenericParameters)
            {
                return;
            }
            // Only an attribute declared directly on the type counts, and each type is added once.
            if (memberType.IsDefined(typeof(SerializableContractAttribute), false) && !contract.GenericReferenceTypes.Contains(memberType))
            {
                contract.GenericReferenceTypes.Add(memberType);
            }
            // Type arguments are searched too. In Dictionary<string, Foo<int>>, Foo<int> is added
            // if it carries the attribute, even though Dictionary does not.
            foreach (var argument in memberType.GetGenericArguments())
            {
                AddGenericReferences(contract, argument);
            }
        }
    }
}
