/*
 * Round-trip checks for the Serializer used on networked data. Two test types fill their
 * networking members with known and random values. TestSerialization serializes and deserializes
 * each one, then compares the copies field by field and adds up the mismatches.
 * SerializeMechMovement wraps a movement invocation in a network message, round-trips it through
 * the base NetworkMessage type, then unwraps it and logs its fields.
 */
using System;
using System.Collections.Generic;
using BattleTech;
using BattleTech.Network.Client;
using BattleTech.Network.Models.Messages;
using BattleTech.Serialization;
using ZENVORIA.Logging;
using ZENVORIA.Scripting.Attributes;
using Newtonsoft.Json.Linq;
using UnityEngine;

[SerializableContract("TestClassOne")]
public class TestClassOne
{
    /// <summary>
    /// Neither value is zero and the constructor picks the second, so a member left at its default
    /// reads as 0 and fails the comparison.
    /// </summary>
    [SerializableEnum("PublicEnum")]
    public enum PublicEnum
    {
        DEFAULT = 1,
        PUBLIC_ENUM_FIELD = 1000
    }
    
    [SerializableMember(SerializationTarget.Networking)] public PublicEnum publicEnum;
    [SerializableMember(SerializationTarget.Networking)] public int I { get; set; }
    [SerializableMember(SerializationTarget.Networking)] public float F { get; set; }
    [SerializableMember(SerializationTarget.Networking)] public List<string> strings;

    [SerializableMember(SerializationTarget.Networking)]
    public WayPoint waypoint { get; set; }

    /// <summary>
    /// Fills every networking member, setting the enum to its non-default value and adding 100
    /// random numeric strings, so a round trip that drops or reorders list items shows up in Test.
    /// </summary>
    public TestClassOne(int i, float f)
    {
        this.I = i;
        this.F = f;
        this.publicEnum = PublicEnum.PUBLIC_ENUM_FIELD;
        this.strings = new List<string>();
        for (int i1 = 0; i1 < 100; i1++) this.strings.Add(UnityEngine.Random.Range(0, 9999999).ToString());
        this.waypoint = new WayPoint(new Vector3(1, 2, 3), true);
    }

    /// <summary>
    /// Leaves every member at its default, so strings and waypoint are null.
    /// </summary>
    public TestClassOne()
    {
    }

    /// <summary>
    /// Returns the number of mismatched members and logs each one; zero means the copies agree.
    /// Floats are compared exactly, so any change in value through serialization counts.
    /// </summary>
    public int Test(TestClassOne other)
    {
        if (other == null)
        {
            throw new ArgumentException("OTHER IS NULL");
        }

        int errors = 0;
        if (this.publicEnum.CompareTo(other.publicEnum) != 0)
        {
            errors++; Debug.LogError("TestClassOne publicEnum doesn't match");
        }
        if (this.I.CompareTo(other.I) != 0)
        {
            errors++; Debug.LogError("TestClassOne I doesn't match");
        }
        if (this.F.CompareTo(other.F) != 0)
        {
            errors++; Debug.LogError("TestClassOne F doesn't match");
        }
        // A length mismatch is counted here, and the loop below still indexes other by this list's
        // length, so a shorter other list throws out of Test.
        if (this.strings.Count != other.strings.Count)
        {
            errors++; Debug.LogError("TestClassOne strings doesn't match");
        }
        for (int i = 0; i < this.strings.Count; i++)
        {
            if (this.strings[i].CompareTo(other.strings[i]) != 0)
            {
                // Stops at the first differing element, so reordering adds at most one error.
                errors++; Debug.LogError("TestClassOne strings order doesn't match"); break;
            }
        }
        if (this.waypoint.Position.x.CompareTo(other.waypoint.Position.x) != 0 ||
            this.waypoint.Position.y.CompareTo(other.waypoint.Position.y) != 0 ||
            this.waypoint.Position.z.CompareTo(other.waypoint.Position.z) != 0 ||
            this.waypoint.Backwards.CompareTo(other.waypoint.Backwards) != 0)
        {
            errors++; Debug.LogError("TestClassOne WayPoint doesn't match");
        }

        return errors;
    }
}

/// <summary>
/// Covers private members, a private constructor and a nested TestClassOne, so the round trip has
/// to restore non-public state and the nested object.
/// </summary>
[SerializableContract("TestClassTwo")]
public class TestClassTwo
{
    [SerializableEnum("PrivateEnum")]
    private enum PrivateEnum
    {
        DEAFAULT = 1,
        PUBLIC_ENUM_FIELD = 2000
    }

    [SerializableMember(SerializationTarget.Networking)] private PrivateEnum privateEnum;

    [SerializableMember(SerializationTarget.Networking)] public int I { get; private set; }
    [SerializableMember(SerializationTarget.Networking)] public float F { get; set; }
    [SerializableMember(SerializationTarget.Networking)] public List<string> strings;
    [SerializableMember(SerializationTarget.Networking)] private TestClassOne testClassOne;

    public TestClassTwo(int i, float f, TestClassOne testClassOne)
    {
        this.I = i;
        this.F = f;
        this.privateEnum = PrivateEnum.PUBLIC_ENUM_FIELD;
        this.strings = new List<string>();
        for (int i1 = 0; i1 < 100; i1++) this.strings.Add(UnityEngine.Random.Range(0, 9999999).ToString());
        this.testClassOne = testClassOne;
    }

    private TestClassTwo()
    {
    }

    public int Test(TestClassTwo other)
    {
        if (other == null)
        {
            throw new ArgumentException("OTHER IS NULL");
        }

        // Starts from the nested object's error count, so the total covers both levels. A null
        // testClassOne here throws, and a null one in other throws from the nested Test.
        int errors = this.testClassOne.Test(other.testClassOne);
        if (this.privateEnum.CompareTo(other.privateEnum) != 0)
        {
            errors++;
            Debug.LogError("TestClassOne publicEnum doesn't match");
        }

        if (this.I.CompareTo(other.I) != 0)
        {
            errors++;
            Debug.LogError("TestClassOne I doesn't match");
        }

        if (this.F.CompareTo(other.F) != 0)
        {
            errors++;
            Debug.LogError("TestClassOne F doesn't match");
        }

        if (this.strings.Count != other.strings.Count)
        {
            errors++;
            Debug.LogError("TestClassOne strings doesn't match");
        }

        for (int i = 0; i < this.strings.Count; i++)
        {
            if (this.strings[i].CompareTo(other.strings[i]) != 0)
            {
                errors++;
                Debug.LogError("TestClassOne strings order doesn't match");
                break;
            }
        }

        return errors;
    }
}

[ScriptBinding]
public class GarretDebug : MonoBehaviour
{
    /// <summary>
    /// Used by the movement test; TestSerialization logs through Unity's Debug instead.
    /// </summary>
    private static ILog logger = ZENVORIA.Logging.Logger.GetLogger("GarretDebug");

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Each step runs in its own try, so one failure does not stop the rest. If a round trip
    /// throws, the received copy stays null and the later Test call throws ArgumentException. One
    /// failed round trip therefore counts as two errors: 1 from the catch here and 1 from the
    /// comparison.
    /// </summary>
    [ScriptBinding]
    public static void TestSerialization()
    {
        int errors = 0;
        TestClassOne testClassOne = new TestClassOne(12345, 54321f);
        TestClassOne testClassOneReceived = null;
        try
        {
            testClassOneReceived =
                Serializer.Deserialize<TestClassOne>(
                    Serializer.Serialize<TestClassOne>(testClassOne, SerializationTarget.Networking,
                        TargetMaskOperation.HAS_ANY),
                    SerializationTarget.Networking, TargetMaskOperation.HAS_ANY, null);
        }
        catch (Exception e)
        {
            errors++;
            Debug.LogError("Failed to serialize then desearialize TestClassOne: " + e);
        }

        // Reuses the same testClassOne instance as the nested member, so both comparisons check
        // the same source data.
        TestClassTwo testClassTwo = new TestClassTwo(22222, 333333f, testClassOne);
        TestClassTwo testClassTwoReceived = null;
        try
        {
            testClassTwoReceived =
                Serializer.Deserialize<TestClassTwo>(
                    Serializer.Serialize<TestClassTwo>(testClassTwo, SerializationTarget.Networking,
                        TargetMaskOperation.HAS_ANY),
                    SerializationTarget.Networking, TargetMaskOperation.HAS_ANY, null);
        }
        catch (Exception e)
        {
            errors++;
            Debug.LogError("Failed to serialize then desearialize TestClassTwo: " + e);
        }

        try
        {
            errors += testClassOne.Test(testClassOneReceived);
        }
        catch (Exception e)
        {
            errors++;
            Debug.LogError("Failed to compare TestClassOne: " + e);
        }

        try
        {
            errors += testClassTwo.Test(testClassTwoReceived);
        }
        catch (Exception e)
        {
            errors++;
            Debug.LogError("Failed to compare TestClassTwo: " + e);
        }


        if (errors > 0)
        {
            Debug.LogError("TestSerialization failed with " + errors);
        }
        else
        {
            Debug.Log("TestSerialization finished with NO ERRORS!");
        }
    }

    [ScriptBinding]
    public static void SerializeAttackInvocation()
    {
    }

    [ScriptBinding]
    public static void SerializeMechMovement()
    {
        // Two waypoints are built because the log below reads Waypoints[0] and [1]. Their
        // differing positions and Backwards flags make a swap visible.
        List<WayPoint> waypoints = new List<WayPoint>();
        waypoints.Add(new WayPoint(new Vector3(1, 2, 3), true));
        waypoints.Add(new WayPoint(new Vector3(4, 5, 6), false));

        MechMovementInvocation mechMovementInvocation =
            new MechMovementInvocation("THIS IS A MECH", true, waypoints, MoveType.Sprinting,
                new Vector3(7, 8, 9), "");
        NetMessageCenterMessage incomingNetMessage =
            new NetMessageCenterMessage("ABC", mechMovementInvocation);
        NetworkMessage resultingMessage = null;

        try
        {
            // Serialized as the base NetworkMessage type but read back as NetMessageCenterMessage;
            // the nested invocation is checked by the casts below.
            resultingMessage = Serializer.Deserialize<NetMessageCenterMessage>(
            Serializer.Serialize<NetworkMessage>
                (incomingNetMessage, SerializationTarget.Networking, TargetMaskOperation.HAS_ANY),
                SerializationTarget.Networking, TargetMaskOperation.HAS_ANY, null);
        }
        catch (Exception e)
        {
            logger.LogError("Failed to serialize with exception: " + e);
        }

        // A null result means the round trip threw and the failure was already logged.
        if (resultingMessage == null)
        {
            return;
        }

        // Each unwrapping step logs and returns on failure, so the field dump below only runs on a
        // fully rebuilt MechMovementInvocation.
        incomingNetMessage = resultingMessage as NetMessageCenterMessage;
        if (incomingNetMessage == null)
        {
            logger.LogError("Failed to convert incomingMessage to NetMessageCenterMessage");
            return;
        }

        MessageCenterMessage messageCenterMessage = incomingNetMessage.Message;
        if (messageCenterMessage == null)
        {
            logger.LogError("Failed to serialize MessageCenterMessage within a NetMessageCenterMessage");
            return;
        }

        mechMovementInvocation = messageCenterMessage as MechMovementInvocation;
        if (mechMovementInvocation == null)
        {
            logger.LogError("Failed to convert MessageCenterMessage to AttackInovcation");
            return;
        }

        bool success = false;
        // Formatting reads every field, so an exception from a missing waypoint or null member is
        // caught and reported instead of escaping. success is set only after the whole string is
        // built.
        try
        {
            logger.Log(string.Format(
                "Mech GUID {0}, Consumes Firing? {1}, Waypoints [{2},{3}], Move Type {4}, orientation {5}, meleeTarget {6}",
                mechMovementInvocation.ActorGUID,
                mechMovementInvocation.AbilityConsumesFiring,
                mechMovementInvocation.Waypoints[0].Position.ToString() + " : " +
                mechMovementInvocation.Waypoints[0].Backwards.ToString(),
                mechMovementInvocation.Waypoints[1].Position.ToString() + " : " +
                mechMovementInvocation.Waypoints[1].Backwards.ToString(),
                mechMovementInvocation.MoveType, mechMovementInvocation.FinalOrientation,
                mechMovementInvocation.MeleeTargetGUID));
            success = true;
        }
        catch (Exception)
        {
            logger.LogError("Failed to print all of the data from MechMovementInvocation after serialization");
        }

        if (success)
        {
            logger.Log("Success!");
        }

        // Logged whenever unwrapping succeeded, whether or not the field dump did.
        logger.Log("Attempting to send over network");
    }

    [ScriptBinding]
    public static void ConnectToLocalServer()
    {
    }
}
