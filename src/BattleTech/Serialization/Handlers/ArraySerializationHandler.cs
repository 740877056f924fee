/*
 * Converts between .NET collections and the FlattenedArray protobuf model, which keeps the
 * dimension lengths and puts each element into one typed list chosen by KindOf. Serialize flattens
 * the member's value through ToFlattenedArray and stores it in the contract object. Deserialize
 * reads the member's current value and passes it, with the member's ArraySerializationOptions, to
 * FromFlattenedArray, which fills that value in place, refills it, or builds a new collection.
 * Class elements go through ClassSerializationHandler and may come back as reference requests
 * whose setters write into a slot later, so every position of the target must exist before
 * elements are assigned. Nested arrays recurse through the same pair of methods, and the
 * ClassTypeResolver given at construction is used for element type identifiers and enum
 * conversion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BattleTech.DataObjects;
using BattleTech.Serialization.Models;
using BattleTech.Serialization.Utility;
using Google.Protobuf;

namespace BattleTech.Serialization.Handlers
{
    /// <summary>
    /// Writes arrays (of any rank) and lists as a FlattenedArray: the lengths of each dimension,
    /// and the elements in order in the list for their kind (classes, enums, strings, integers,
    /// reals, binary, nested arrays). Reading honours the member's ArraySerializationOptions:
    /// DoNotInstantiate fills the elements already there (matched by IArrayIdentifiable guid with
    /// MatchElements, else by position), Overwrite refills the existing collection, and otherwise a
    /// new collection is set.
    /// </summary>
    public class ArraySerializationHandler : IContractFieldSerializationHandler
    {
        private enum ElementKind { Class, Enum, String, Integer, Real, Binary, Array }

        /// <summary>
        /// Every kind in declaration order. ElementsOf walks this order when the element type is
        /// object, so this order decides how mixed stored elements come back.
        /// </summary>
        private static readonly ElementKind[] AllKinds = (ElementKind[])Enum.GetValues(typeof(ElementKind));

        private readonly ClassTypeResolver classResolver;

        public ArraySerializationHandler(ClassTypeResolver classResolver)
        {
            this.classResolver = classResolver;
        }

        public bool CanHandle(DataContractFieldPair contractField, object value)
        {
            // The handler is chosen only by the contract member's type; the runtime value is not
            // looked at.
            return contractField.ContractMemberType == typeof(FlattenedArray);
        }

        public bool Serialize(ProtobufSerialization serializer, DataContractFieldPair contractField, object dataObject, object fieldValue, List<object> processedReferences)
        {
            // The field value is cast to IEnumerable, so this handler expects a collection value;
            // the flattened result is written into the contract object through its setter.
            contractField.ContractSetter(ref dataObject, ToFlattenedArray(serializer, (IEnumerable)fieldValue, processedReferences));
            return true;
        }

        public DeserializedClassResult Deserialize(ProtobufSerialization serializer, DataContractFieldPair contractField, object instance, object fieldValue, Dictionary<uint, object> deserializedReferences)
        {
            var requests = new List<ReferenceRequiredRequest>();
            // The current member value is fetched first so that the in-place modes can reuse it.
            var existing = contractField.InstanceGetter(instance);
            var value = FromFlattenedArray(serializer, (FlattenedArray)fieldValue, contractField.InstanceMemberType, existing, contractField.ArrayOptions, deserializedReferences, requests);
            // When FromFlattenedArray filled the existing collection it returns that same object,
            // and setting it again is skipped.
            if (!ReferenceEquals(value, existing))
            {
                contractField.InstanceSetter(ref instance, value);
            }
            return DeserializedClassResult.CreateSuccess(requests);
        }

        public FlattenedArray ToFlattenedArray(ProtobufSerialization serializer, IEnumerable collection, List<object> processedReferences)
        {
            var elementType = ElementTypeOf(collection.GetType());
            var result = new FlattenedArray();
            // The element type identifier is written only when the resolver knows the type; for
            // object or primitive elements it stays unset.
            if (classResolver.HasType(elementType))
            {
                result.ElementType = classResolver.GetTypeIdentifier(elementType);
            }
            // A multi-dimensional array records every dimension length, so a [2,3] array gives
            // Dimensions [2,3]. Foreach then yields its six elements in row-major order, which
            // SetAt reverses on reading.
            var array = collection as Array;
            if (array != null)
            {
                for (int dimension = 0; dimension < array.Rank; dimension++)
                {
                    result.Dimensions.Add(array.GetLength(dimension));
                }
            }
            else
            {
                // Any other collection is cast to ICollection and stored as one dimension of its
                // Count.
                result.Dimensions.Add(((ICollection)collection).Count);
            }

            foreach (var element in collection)
            {
                // With a declared element type the kind comes from that type. Only for a
                // collection of object is each element's runtime type used, and a null in such a
                // collection is classed by object itself, which KindOf maps to Class.
                switch (KindOf(element == null || elementType != typeof(object) ? elementType : element.GetType()))
                {
                    case ElementKind.Class:
                        result.Classes.Add(ClassSerializationHandler.ToNestedClass(serializer, element, processedReferences));
                        break;
                    case ElementKind.Enum:
                        result.Enums.Add(EnumSerializationHandler.ToEnumMember(classResolver, element));
                        break;
                    case ElementKind.String:
                        // A null string is stored as empty and so reads back as an empty string.
                        result.Strings.Add((string)element ?? string.Empty);
                        break;
                    case ElementKind.Integer:
                        // A bool becomes 1 or 0, and a ulong is reinterpreted bit for bit, so
                        // ulong.MaxValue is stored as -1 and ConvertNumber turns it back. Other
                        // numbers go through Convert.ToInt64, and a null nullable is stored as 0.
                        result.Integers.Add(element is bool ? ((bool)element ? 1L : 0L) : element is ulong ? unchecked((long)(ulong)element) : Convert.ToInt64(element ?? 0));
                        break;
                    case ElementKind.Real:
                        // A null nullable real is stored as 0.0.
                        result.Reals.Add(Convert.ToDouble(element ?? 0.0));
                        break;
                    case ElementKind.Binary:
                        // A null byte array is stored as empty bytes; the bytes are copied into
                        // the ByteString.
                        result.Binary.Add(ByteString.CopyFrom((byte[])element ?? new byte[0]));
                        break;
                    case ElementKind.Array:
                        // A null nested collection becomes an empty FlattenedArray, so it reads
                        // back as an empty collection, not null.
                        result.Arrays.Add(element == null ? new FlattenedArray() : ToFlattenedArray(serializer, (IEnumerable)element, processedReferences));
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the collection to store in the member; it is the existing one when that was
        /// filled in place.
        /// </summary>
        public object FromFlattenedArray(ProtobufSerialization serializer, FlattenedArray data, Type collectionType, object existing, ArraySerializationOptions options, Dictionary<uint, object> deserializedReferences, List<ReferenceRequiredRequest> requests)
        {
            // DoNotInstantiate applies only when the current value is an IList, which includes
            // arrays; otherwise the code falls through to building or refilling.
            var elementType = ElementTypeOf(collectionType);
            var existingList = existing as IList;
            if ((options & ArraySerializationOptions.DoNotInstantiate) != 0 && existingList != null)
            {
                RestoreIntoExisting(serializer, data, existingList, elementType, (options & ArraySerializationOptions.MatchElements) != 0, deserializedReferences, requests);
                return existing;
            }

            // Pairs each stored element with its kind and its position in that kind's list; the
            // count of these pairs fixes the length of the new collection.
            var elements = ElementsOf(data, elementType);
            IList target;
            if (collectionType.IsArray)
            {
                // The stored dimensions are used only when their count equals the declared rank
                // and their product equals the number of elements. Dimensions [2,3] with six
                // elements into a rank-2 type give [2,3]; anything else gives one dimension of the
                // element count.
                int[] lengths = data.Dimensions.Count == collectionType.GetArrayRank() && data.Dimensions.Aggregate(1, (a, b) => a * b) == elements.Count ? data.Dimensions.ToArray() : new[] { elements.Count };
                var existingArray = existing as Array;
                // The existing array is reused under Overwrite only when its rank and every length
                // match exactly, because an array cannot be resized.
                bool reuse = (options & ArraySerializationOptions.Overwrite) != 0 && existingArray != null && existingArray.Rank == lengths.Length
                             && Enumerable.Range(0, lengths.Length).All(d => existingArray.GetLength(d) == lengths[d]);
                target = reuse ? existingArray : Array.CreateInstance(elementType, lengths);
            }
            else
            {
                // Overwrite keeps the same list object but clears it, so references held elsewhere
                // see the new contents.
                if ((options & ArraySerializationOptions.Overwrite) != 0 && existingList != null)
                {
                    target = existingList;
                    target.Clear();
                }
                else
                {
                    // Interfaces and abstract types cannot be created, so they get a List of the
                    // element type. Any other type must have a parameterless constructor and
                    // implement IList.
                    var listType = collectionType.IsInterface || collectionType.IsAbstract ? typeof(List<>).MakeGenericType(elementType) : collectionType;
                    target = (IList)Activator.CreateInstance(listType);
                }
                // The list is padded to full length with the element default (null for reference
                // types) so that SetAt can write by index, including later writes from deferred
                // reference requests.
                var blank = elementType.IsValueType ? Activator.CreateInstance(elementType) : null;
                for (int i = 0; i < elements.Count; i++)
                {
                    target.Add(blank);
                }
            }

            for (int i = 0; i < elements.Count; i++)
            {
                // The loop variable is copied because a for-loop variable is one variable shared
                // by all iterations. Without the copy, every deferred setter would write to the
                // index after the last element.
                int index = i;
                Action<object> assign = value => SetAt(target, index, value);
                var element = elements[i];
                switch (element.Key)
                {
                    case ElementKind.Class:
                        // New elements get no existing instance. Both the assign delegate and the
                        // request's setter store the result at this element's index, whether now
                        // or when the referenced object is resolved later.
                        var result = ClassSerializationHandler.FromNestedClass(serializer, data.Classes[element.Value], elementType, null, false, deserializedReferences, assign,
                            (referenceId, classType) => new ReferenceRequiredRequest { Instance = target, ReferenceId = referenceId, ClassType = classType, ReferenceSetterDelegate = assign });
                        requests.AddRange(result.ReferenceRequests);
                        break;
                    case ElementKind.Enum:
                        assign(EnumSerializationHandler.FromEnumMember(classResolver, data.Enums[element.Value], elementType));
                        break;
                    case ElementKind.String:
                        assign(data.Strings[element.Value]);
                        break;
                    case ElementKind.Integer:
                        // Integers and reals are converted to the declared element type here, so a
                        // stored long 7 becomes an int 7 for a List<int>.
                        assign(ConvertNumber(data.Integers[element.Value], elementType));
                        break;
                    case ElementKind.Real:
                        assign(ConvertNumber(data.Reals[element.Value], elementType));
                        break;
                    case ElementKind.Binary:
                        assign(data.Binary[element.Value].ToByteArray());
                        break;
                    case ElementKind.Array:
                        // Nested collections are always built new, whatever options the outer
                        // member has.
                        assign(FromFlattenedArray(serializer, data.Arrays[element.Value], elementType, null, ArraySerializationOptions.None, deserializedReferences, requests));
                        break;
                }
            }
            return target;
        }

        /// <summary>
        /// Only the class list is read here, so filling in place touches class elements only.
        /// </summary>
        private void RestoreIntoExisting(ProtobufSerialization serializer, FlattenedArray data, IList existing, Type elementType, bool matchElements, Dictionary<uint, object> deserializedReferences, List<ReferenceRequiredRequest> requests)
        {
            for (int i = 0; i < data.Classes.Count; i++)
            {
                var nested = data.Classes[i];
                object element = null;
                // With MatchElements and an element type implementing IArrayIdentifiable, the
                // stored element is paired with the first existing element of the same guid.
                // Otherwise it is paired with the element at the same position, or with null when
                // the stored data has more entries than the list.
                if (matchElements && typeof(IArrayIdentifiable).IsAssignableFrom(elementType))
                {
                    var guid = StoredGuid(serializer, nested);
                    element = existing.OfType<IArrayIdentifiable>().FirstOrDefault(e => e.ArrayIdentifiableGuid == guid);
                }
                else if (i < existing.Count)
                {
                    element = existing[i];
                }
                // Both setters do nothing, so no result is written into the list through them; the
                // data reaches the list only through the element instance passed in.
                var result = ClassSerializationHandler.FromNestedClass(serializer, nested, elementType, element, true, deserializedReferences, value => { },
                    (referenceId, classType) => new ReferenceRequiredRequest { Instance = existing, ReferenceId = referenceId, ClassType = classType, ReferenceSetterDelegate = value => { } });
                requests.AddRange(result.ReferenceRequests);
            }
        }

        /// <summary>
        /// The ArrayIdentifiableGuid held in a stored element's data, or null.
        /// </summary>
        private static string StoredGuid(ProtobufSerialization serializer, NestedClass nested)
        {
            // The contract of the stored class type supplies a parser, so the guid is read from a
            // fully parsed data object.
            var contract = serializer.ContractManager.GetContract(nested.ClassType);
            if (contract == null || nested.ClassData.Length == 0)
            {
                return null;
            }
            var walker = DataObjectWalker.Create(contract.GetParser().ParseFrom(nested.ClassData));
            var getter = walker.GetDataObjectGetter("ArrayIdentifiableGuid");
            // The result is null when the data object has no ArrayIdentifiableGuid member or its
            // value is not a string.
            return getter == null ? null : walker.GetValue("ArrayIdentifiableGuid") as string;
        }

        /// <summary>
        /// The stored elements in order, as (kind, index in that kind's list). A collection of
        /// object takes every list in turn.
        /// </summary>
        private static List<KeyValuePair<ElementKind, int>> ElementsOf(FlattenedArray data, Type elementType)
        {
            // For a typed collection only the list of the matching kind is read, and the other
            // lists are ignored.
            var kinds = elementType == typeof(object) ? AllKinds : new[] { KindOf(elementType) };
            var elements = new List<KeyValuePair<ElementKind, int>>();
            foreach (var kind in kinds)
            {
                int count = CountOf(data, kind);
                for (int i = 0; i < count; i++)
                {
                    elements.Add(new KeyValuePair<ElementKind, int>(kind, i));
                }
            }
            return elements;
        }

        private static int CountOf(FlattenedArray data, ElementKind kind)
        {
            switch (kind)
            {
                case ElementKind.Class: return data.Classes.Count;
                case ElementKind.Enum: return data.Enums.Count;
                case ElementKind.String: return data.Strings.Count;
                case ElementKind.Integer: return data.Integers.Count;
                case ElementKind.Real: return data.Reals.Count;
                case ElementKind.Binary: return data.Binary.Count;
                // Array is the only kind left for the default branch.
                default: return data.Arrays.Count;
            }
        }

        private static ElementKind KindOf(Type type)
        {
            // Nullable types are classed by their underlying type, so int? is Integer.
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string)) return ElementKind.String;
            if (type.IsEnum) return ElementKind.Enum;
            // byte[] is tested before the array case because it is an array too. A generic type
            // implementing IList, such as List<T>, counts as a nested array, but a non-generic
            // list does not.
            if (type == typeof(byte[])) return ElementKind.Binary;
            if (type.IsArray || (typeof(IList).IsAssignableFrom(type) && type.IsGenericType)) return ElementKind.Array;
            // decimal is not a primitive, so it is named here to keep it out of Class. The
            // remaining primitives, such as bool, char and all integer types, are Integer.
            if (type == typeof(float) || type == typeof(double) || type == typeof(decimal)) return ElementKind.Real;
            if (type.IsPrimitive) return ElementKind.Integer;
            return ElementKind.Class;
        }

        /// <summary>
        /// An array takes its declared element type and a generic collection its first type
        /// argument; anything else is treated as holding object.
        /// </summary>
        private static Type ElementTypeOf(Type collectionType)
        {
            if (collectionType.IsArray)
            {
                return collectionType.GetElementType();
            }
            return collectionType.IsGenericType ? collectionType.GetGenericArguments()[0] : typeof(object);
        }

        private static object ConvertNumber(object number, Type elementType)
        {
            var type = Nullable.GetUnderlyingType(elementType) ?? elementType;
            // For object elements the stored long or double is kept as it is.
            if (type == typeof(object)) return number;
            if (type == typeof(bool)) return Convert.ToInt64(number) != 0;
            // Reverses the bit-for-bit cast made on writing, so -1 becomes ulong.MaxValue.
            if (type == typeof(ulong) && number is long) return unchecked((ulong)(long)number);
            // Convert.ChangeType throws OverflowException when a value does not fit, such as a
            // long 300 into a byte, and it rounds reals to the nearest integer instead of
            // truncating them.
            return Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// For an array of several dimensions the index counts in row-major order, the order in
        /// which the elements were written.
        /// </summary>
        private static void SetAt(IList target, int index, object value)
        {
            var array = target as Array;
            if (array == null || array.Rank == 1)
            {
                target[index] = value;
                return;
            }
            var indices = new int[array.Rank];
            // Indices are peeled off from the last dimension. In a [2,3] array, index 4 gives 4 %
            // 3 = 1 for the second dimension, then 4 / 3 = 1 and 1 % 2 = 1 for the first, so the
            // element goes to [1,1].
            for (int dimension = array.Rank - 1; dimension >= 0; dimension--)
            {
                int length = array.GetLength(dimension);
                indices[dimension] = index % length;
                index /= length;
            }
            array.SetValue(value, indices);
        }
    }
}
