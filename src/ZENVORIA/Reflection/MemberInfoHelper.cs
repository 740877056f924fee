/*
 * Wraps one reflected field or property so callers can read, write and inspect it without caring
 * which kind it is. A helper is built through GetHelper, which looks for a field first and then a
 * property. Each instance then keeps its member type and its last attribute query cached. SetValue
 * and GetValue choose between the reflection call and a getter or setter delegate. SetValue also
 * consults the static IsValueType check, whose answers are cached per type in a dictionary shared
 * by every instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Vexe.Extensions;

namespace ZENVORIA.Reflection {
    public class MemberInfoHelper {
        /// <summary>
        /// Shared by all helpers: maps an assembly-and-type-name key to the result IsValueType
        /// computed for it, so each key is classified once.
        /// </summary>
        private static Dictionary<string, bool> canFastSetTypes = new Dictionary<string, bool>();

        private readonly FieldInfo field;
        private readonly MemberGetter<object, object> fieldGetter;
        private readonly MemberSetter<object, object> fieldSetter;
        private readonly PropertyInfo property;
        private readonly MemberGetter<object, object> propertyGetter;
        private readonly MemberSetter<object, object> propertySetter;
        private Type memberType;
        private object[] attributes;
        private Type attributesType;
        private bool attributesInherit;

        /// <summary>
        /// True once a constructor received a non-null member; a helper built from null reads back
        /// null and ignores writes.
        /// </summary>
        public bool Initalized {
            get {
                return field != null || property != null;
            }
        }

        public MemberInfoHelper(FieldInfo field) {
            this.field = field;
            this.property = null;
            this.propertySetter = null;
            this.propertyGetter = null;
        }

        public MemberInfoHelper(PropertyInfo property) {
            this.property = property;
            this.field = null;
            this.fieldGetter = null;
            this.fieldSetter = null;
        }

        /// <summary>
        /// Writes value to the wrapped member on target and does nothing for a read-only property.
        /// Reflection is used whenever IsValueType holds for the target's runtime type or the
        /// matching setter delegate is null; otherwise the delegate is invoked with target by
        /// reference. A null target throws at target.GetType().
        /// </summary>
        public void SetValue(ref object target, object value, params object[] idx) {
            if (field != null) {
                if (IsValueType(target.GetType()) || fieldSetter == null) {
                    field.SetValue(target, value);
                }
                else {
                    fieldSetter.Invoke(ref target, value);
                }
            }
            else if (property != null && property.CanWrite) {
                // A non-empty idx means an indexed property, which only PropertyInfo.SetValue can
                // receive, so the delegate path is skipped.
                if (IsValueType(target.GetType()) || propertySetter == null || (idx != null && idx.Length > 0)) {
                    property.SetValue(target, value, idx);
                }
                else {
                    propertySetter.Invoke(ref target, value);
                }
            }
        }

        /// <summary>
        /// Reads the member from source, using the getter delegate when one is set and no index is
        /// given. It returns null for an unreadable property, so a null result does not tell a
        /// stored null apart from a skipped read.
        /// </summary>
        public object GetValue(object source, object[] idx = null) {
            if (field != null) {
                if (fieldGetter == null) {
                    return field.GetValue(source);
                }
                else {
                    return fieldGetter.Invoke(source);
                }
            }
            else if (property != null && property.CanRead) {
                if (propertyGetter == null || (idx != null && idx.Length > 0)) {
                    return property.GetValue(source, idx);
                }
                else {
                    return propertyGetter.Invoke(source);
                }
            }
            return null;
        }

        public Type GetMemberType() {
            // Resolved on the first call and kept; it stays null, and is looked up again on each
            // call, when no member is wrapped.
            memberType = memberType ?? (
                field != null ? field.FieldType :
                property != null ? property.PropertyType :
                null
            );
            return memberType;
        }

        public object[] GetCustomAttributes(Type attributeType, bool inherit) {
            // Only the last query is cached: asking with a different attribute type or inherit
            // flag re-reads and replaces it, so alternating calls never hit the cache.
            if (attributes == null || attributesType != attributeType || attributesInherit != inherit) {
                attributesType = attributeType;
                attributesInherit = inherit;
                if (field != null) {
                    attributes = field.GetCustomAttributes(attributeType, inherit);
                }
                else if (property != null) {
                    attributes = property.GetCustomAttributes(attributeType, inherit);
                }
                else {
                    attributes = new object[0];
                }
            }

            return attributes;
        }

        /// <summary>
        /// Returns null when neither a field nor a property named memberName is found on source, so
        /// callers must null-check the result.
        /// </summary>
        public static MemberInfoHelper GetHelper(Type source, string memberName) {
            FieldInfo field = Utilities.GetFieldComprehensive(memberName, source);
            if (field != null) {
                // A const field has no storage to assign, so it gets no helper, and the lookup
                // does not fall through to properties.
                if (field.IsLiteral) { return null; }
                return new MemberInfoHelper(field);
            }

            PropertyInfo prop = Utilities.GetPropertyComprehensive(memberName, source);

            return prop != null ? new MemberInfoHelper(prop) : null;
        }

        private static bool IsValueType(Type type) {
            // Each type is classified once and cached under a key built from its assembly's full
            // name and its short Name.
            string key = string.Format("{0}.{1}", type.Assembly.FullName, type.Name);
            if (!canFastSetTypes.ContainsKey(key)) {
                bool canFastSet = false;
                if (type.IsValueType) {
                    canFastSet = true;
                }
                else if (type.IsArray || type.GetInterfaces().Contains(typeof(IEnumerable))) {
                    Type elementType = type.GetElementType();
                    if (elementType != null) {
                        canFastSet = elementType.IsValueType;
                    }
                    else {
                        Type[] typeParams = type.GetGenericArguments();
                        if (typeParams.Length > 0) {
                            if (typeParams.Any(x => x.IsValueType)) {
                                canFastSet = true;
                            }
                        }
                    }
                }
                else {
                    Type[] typeParams = type.GetGenericArguments();
                    if (typeParams.Length > 0) {
                        if (typeParams.Any(x => x.IsValueType)) {
                            canFastSet = true;
                        }
                    }
                }
                canFastSetTypes[key] = canFastSet;
            }
            return canFastSetTypes[key];
        }
    }
}
