/*
 * Typed reference to an AudioEventGameLogic encounter object, saved under the AudioEventRef
 * contract. It can be built empty or from an instance.
 */
namespace BattleTech.Framework
{
    using System;
    using BattleTech.Serialization;

    [Serializable]
    [SerializableContract("AudioEventRef")]
    public class AudioEventRef : BattleTech.EncounterObjectRef<AudioEventGameLogic>
    {
        public AudioEventRef()
        {
        }

        public AudioEventRef(AudioEventGameLogic aegl) : base(aegl)
        {
        }
    }
}
