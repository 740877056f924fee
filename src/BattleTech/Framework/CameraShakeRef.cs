/*
 * Typed reference to a CameraShakeGameLogic encounter object, saved under the CameraShakeRef
 * contract. It can be built empty or from an instance.
 */
namespace BattleTech.Framework
{
    using System;
    using BattleTech.Serialization;

    [Serializable]
    [SerializableContract("CameraShakeRef")]
    public class CameraShakeRef : BattleTech.EncounterObjectRef<CameraShakeGameLogic>
    {
        public CameraShakeRef()
        {
        }

        public CameraShakeRef(CameraShakeGameLogic csgl) : base(csgl)
        {
        }
    }
}
