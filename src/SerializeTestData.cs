/*
 * Holds one int, one float, one bool and one string, each marked for the Networking serialization
 * target. It defines value equality over these four fields through Equals, GetHashCode and the ==
 * and != operators. The field-by-field constructor fills all four, and intTest has a private
 * setter, so instances are set up only through construction or serialization.
 */
using System;
using BattleTech.Serialization;
using ZENVORIA.Util;
using UnityEngine;

[SerializableContract("SerializeTestData")]
public class SerializeTestData
{
    /// <summary>
    /// Only the Networking target is marked, so these members take part only when that target is
    /// being serialized.
    /// </summary>
    [SerializableMember(SerializationTarget.Networking)]
    public int intTest { get; private set; }

    [SerializableMember(SerializationTarget.Networking)]
    private float floatTest;

    [SerializableMember(SerializationTarget.Networking)]
    private bool boolTest;

    [SerializableMember(SerializationTarget.Networking)]
    private string stringTest;

    protected bool Equals(SerializeTestData other)
    {
        // Compares all four fields; the float uses float.Equals, so two NaN values count as equal
        // here.
        return floatTest.Equals(other.floatTest) && boolTest == other.boolTest && string.Equals(stringTest, other.stringTest) && intTest == other.intTest;
    }
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // The exact runtime types must match, so an instance of a subclass is never equal to a
        // base instance, even when all fields agree.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return Equals((SerializeTestData) obj);
    }
    public override int GetHashCode()
    {
        // The multiply-and-XOR steps may overflow, and unchecked makes them wrap. Example: with
        // float 0 (hash 0), bool true (hash 1), a null string and int 5, the steps give 1, then
        // 397, then 157609 XOR 5, which is 157612.
        unchecked
        {
            int hashCode = floatTest.GetHashCode();
            hashCode = (hashCode*397) ^ boolTest.GetHashCode();
            hashCode = (hashCode*397) ^ (stringTest != null ? stringTest.GetHashCode() : 0);
            hashCode = (hashCode*397) ^ intTest;
            return hashCode;
        }
    }

    public SerializeTestData() { }
    public SerializeTestData(int _int, float _float, bool _bool, string _string)
    {
        intTest = _int;
        floatTest = _float;
        boolTest = _bool;
        stringTest = _string;
    }
    /// <summary>
    /// Compares the fields directly with the == operator on float, so a NaN floatTest makes two
    /// instances unequal here even though Equals treats them as equal.
    /// </summary>
    public static bool operator ==(SerializeTestData left, SerializeTestData right)
    {
        if (left.intTest == right.intTest && left.floatTest == right.floatTest && left.boolTest == right.boolTest && left.stringTest == right.stringTest) return true;
        return false;
    }

    public static bool operator !=(SerializeTestData left, SerializeTestData right)
    {
        if (left.intTest != right.intTest || left.floatTest != right.floatTest || left.boolTest != right.boolTest || left.stringTest != right.stringTest) return true;
        return false;
    }
}
