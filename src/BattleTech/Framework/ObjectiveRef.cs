/*
 * Typed reference to an ObjectiveGameLogic encounter object, saved under the ObjectiveRef
 * contract. It can be built empty, from an objective, or copied from another reference.
 */
namespace BattleTech.Framework
{
    using System;
    using BattleTech.Serialization;

    [Serializable]
    [SerializableContract("ObjectiveRef")]
    public class ObjectiveRef : BattleTech.EncounterObjectRef<ObjectiveGameLogic>
    {
        public ObjectiveRef()
        {
        }

        public ObjectiveRef(ObjectiveGameLogic ogl) : base(ogl)
        {
        }

        public ObjectiveRef(ObjectiveRef or ) : base(or)
        {
        }
    }
}
