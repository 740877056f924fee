/*
 * Defines named, numbered values whose identity is the pair of type string from GetEnumType and
 * integer ID. Equals, GetHashCode and CompareTo all use only those two, so Name, FriendlyName and
 * Description never affect equality or ordering. Subclasses supply the type string and an empty
 * instance, which GenerateJSONTemplate serializes as the default shape. ToJSON and FromJSON pass
 * the object through JSONSerializationUtility typed as EnumValue.
 */
using System;
using BattleTech.Data;
using fastJSON;
using ZENVORIA.Util;

namespace BattleTech
{
    public abstract class EnumValue : IComparable, IJsonTemplated
    {
        public EnumValue()
        {

        }

        public EnumValue(int id, string name, string friendlyName, string description)
        {
            ID = id;
            Name = name;
            FriendlyName = friendlyName;
            Description = description;
        }

        /// <summary>
        /// Description is set to string.Empty because the database row supplies none, and the row's
        /// EnumValueID is narrowed to int.
        /// </summary>
        public EnumValue (EnumValue_MDD enumValue_MDD)
            : this((int)enumValue_MDD.EnumValueID, enumValue_MDD.Name, enumValue_MDD.FriendlyName, string.Empty)
        {
            
        }

        public int ID { get; set; }

        public string Name { get; set; }

        public string FriendlyName { get; set; }

        public string Description { get; protected set; }

        public abstract string GetEnumType();
        public abstract EnumValue GetEmptyEnumValue();

        public override Boolean Equals(System.Object obj)
        {
            // If parameter is null return false.
            EnumValue enumValue = (obj as EnumValue);
            if (enumValue == null)
            {
                return false;
            }

            // Two values are equal only when both the type string and the ID match, so ID 3 of one
            // type differs from ID 3 of another.
            return (String.Compare(GetEnumType(), enumValue.GetEnumType()) == 0) &&
                   (ID.Equals(enumValue.ID));
        }

        public override int GetHashCode()
        {
            // Summing the type's hash and the ID keeps the hash consistent with Equals, since
            // equal values share both parts.
            return 0 + GetEnumType().GetHashCode() + ID.GetHashCode();
        }

        public int CompareTo(object obj)
        {
            EnumValue enumValue = (obj as EnumValue);
            if (enumValue == null)
            {
                // A null or non-EnumValue argument sorts before this value, because 1 is returned.
                return 1;
            }

            // Values order first by type string, then by ID; for example, IDs 2 and 10 of the same
            // type give a negative result.
            int compare = String.Compare(GetEnumType(), enumValue.GetEnumType());
            if (compare != 0)
            {
                return compare;
            }

            return ID.CompareTo(enumValue.ID);
        }

        public override string ToString()
        {
            return Name;
        }

        public virtual string ToDebugString()
        {
            return String.Format("ID: [{0}.{1}] Name: [{2}]", GetEnumType(), ID, Name);
        }


        #region Serialization

        public virtual string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<EnumValue>(this);
        }

        public virtual void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<EnumValue>(this, json);
        }

        public virtual string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<EnumValue>(GetEmptyEnumValue());
        }

        #endregion
    }
}
