/*
 * Data contract named SerializerTest with four int fields, each tagged with its targets: save
 * games, networking or both.
 */
using BattleTech.Serialization;
using UnityEngine;

[SerializableContract("SerializerTest")]
public class SerializeData {
    [SerializableMember(SerializationTarget.SaveGame | SerializationTarget.Networking)]
    public int testBoth;

    [SerializableMember(SerializationTarget.Networking)]
    public int testNet;

    [SerializableMember(SerializationTarget.SaveGame)]
    public int testSave;

    [SerializableMember(SerializationTarget.SaveGame | SerializationTarget.Networking)]
    public int testNullable;

    public SerializeData() { }

    /// <summary>
    /// The arguments map to the fields in declaration order, so new SerializeData(1, 2, 3, 4) gives
    /// testSave = 3.
    /// </summary>
    public SerializeData(int one, int two, int three, int four) {
        this.testBoth = one;
        this.testNet = two;
        this.testSave = three;
        this.testNullable = four;
    }
}
