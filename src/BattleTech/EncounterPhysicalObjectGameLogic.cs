/*
 * Adds a vertical extent, taken from the required Collider, to an encounter object. Bottom and Top
 * read the collider's world-space bounds, and save data writes both floats after the base fields.
 * On load those floats are read and thrown away, so the extent always comes from the live
 * collider.
 */
using ZENVORIA.Collections;
using ZENVORIA.FSM;
using ZENVORIA.Util;
using UnityEngine;
using BattleTech.Serialization;

namespace BattleTech
{
    /// <summary>
    /// This class extends "EncounterObject" by attaching it to a real object in the game.
    /// </summary>
    [ExecuteInEditMode]
    [RequireComponent(typeof(Collider))]
    [SerializableContract("EncounterPhysicalObjectGameLogic")]
    public abstract class EncounterPhysicalObjectGameLogic : EncounterObjectGameLogic
    {
        /// <summary>
        /// Filled in lazily by the Bottom and Top getters the first time either one is read.
        /// </summary>
        protected Collider myCollider;

        public abstract EncounterPhysicalObjectType GetEncounterPhysicalObjectType();

        [SerializableMember(SerializationTarget.All)]
        public float Bottom
        {
            get
            {
                if (myCollider == null)
                {
                    myCollider = GetComponent<Collider>();
                }

                return myCollider.bounds.min.y;
            }
            // The setter is empty, so an assignment during deserialization has no effect and the
            // getter keeps recomputing the value from the bounds.
            set { }
        }

        [SerializableMember(SerializationTarget.All)]
        public float Top
        {
            get
            {
                if (myCollider == null)
                {
                    myCollider = GetComponent<Collider>();
                }

                return myCollider.bounds.max.y;
            }
            set { }
        }

        public float Height => Top - Bottom;

        /// <summary>
        /// The two float slots match the two PutFloat calls in Save, so the buffer is sized for
        /// them.
        /// </summary>
        public override int Size()
        {
            return base.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);

            stream.PutFloat(Bottom);
            stream.PutFloat(Top);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);

            // These reads still have to happen so the stream moves past the two floats that Save
            // wrote; without them, any later read would start at the wrong place.
            stream.GetFloat();
            stream.GetFloat();
        }
    }
}
