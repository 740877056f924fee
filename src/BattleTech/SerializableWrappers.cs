/*
 * Wraps one Vector3 or one Rect in a contract-marked class, so each value serializes as its own
 * object for every target.
 */
using UnityEngine;
using BattleTech.Serialization;
namespace BattleTech {
  [SerializableContract("Vector3Holder")]
  public class Vector3Holder {
    [SerializableMember(SerializationTarget.All)] public Vector3 vector;
  }

  [SerializableContract("RectHolder")]
  public class RectHolder {
    [SerializableMember(SerializationTarget.All)] public Rect rect;
  }
}
