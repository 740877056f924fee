/*
 * Defines messages that announce spawned units and buildings and ask for pathing to be recomputed
 * over some rectangles. The two spawn messages keep their two GUIDs in the base acting and
 * affected object slots and expose them under clearer names. Their save, load and size overrides
 * only forward to the base class. Each message serializes to JSON under its own concrete type, and
 * GenerateJSONTemplate builds a placeholder instance to produce sample JSON.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ZENVORIA;
using ZENVORIA.Util;

namespace BattleTech
{
    using fastJSON;
    using BattleTech.Serialization;

    public class UnitSpawnedMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType => MessageCenterMessageType.OnUnitSpawned;


        /// <summary>
        /// This reads the base acting object slot, so the spawner is the actor of the event.
        /// </summary>
        public string SpawnerGuid
        {
            get
            {
                return actingObjectGuid;
            }
        }

        /// <summary>
        /// This reads the base affected object slot, which holds the newly spawned unit.
        /// </summary>
        public string UnitSpawnedGuid
        {
            get
            {
                return affectedObjectGuid;
            }
        }

        /// <summary>
        /// The argument order matters: the spawner goes first into the acting slot, then the
        /// spawned unit into the affected slot.
        /// </summary>
        public UnitSpawnedMessage(string spawnerGuid, string spawnedUnitGuid) : base(spawnerGuid, spawnedUnitGuid)
        {
        }

        /// <summary>
        /// Size, ShouldSave, Save, Load and LoadComplete add no state of their own, so the saved
        /// form is exactly the base message's.
        /// </summary>
        public override int Size()
        {
            return base.Size();
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            // The concrete type argument makes the JSON use this subclass rather than the base
            // type.
            return JSONSerializationUtility.ToJSON<UnitSpawnedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template uses empty strings for both GUIDs, because it only needs the message's
            // shape.
            UnitSpawnedMessage emptyMessage = new UnitSpawnedMessage(String.Empty, String.Empty);
            return JSONSerializationUtility.ToJSON<UnitSpawnedMessage>(emptyMessage);
        }
    }


    public class BuildingSpawnedMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType => MessageCenterMessageType.OnBuildingSpawned;


        public string ObstructionGuid
        {
            get
            {
                // For building spawns, the obstruction fills the acting slot.
                return actingObjectGuid;
            }
        }

        public string BuildingGuid
        {
            get
            {
                return affectedObjectGuid;
            }
        }

        /// <summary>
        /// The obstruction GUID goes first, into the acting slot, and the building GUID second,
        /// into the affected slot.
        /// </summary>
        public BuildingSpawnedMessage(string obstructionGuid, string buildingGuid) : base(obstructionGuid, buildingGuid)
        {
        }

        /// <summary>
        /// These overrides only forward to the base and add nothing to what is saved or loaded.
        /// </summary>
        public override int Size()
        {
            return base.Size();
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<BuildingSpawnedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            BuildingSpawnedMessage emptyMessage = new BuildingSpawnedMessage(String.Empty, String.Empty);
            return JSONSerializationUtility.ToJSON<BuildingSpawnedMessage>(emptyMessage);
        }
    }

    /// <summary>
    /// This derives directly from MessageCenterMessage rather than an encounter message, so it
    /// carries only its own source GUID and rectangle list.
    /// </summary>
    public class RecomputePathingMessage : MessageCenterMessage 
    {
        public override MessageCenterMessageType MessageType => MessageCenterMessageType.RecomputePathing;

        public String sourceGUID { get; set; }

        public List<Rect> Rectangles { get; set; }

        public RecomputePathingMessage(string sourceGUID, List<Rect> Rectangles)
        {
            this.sourceGUID = sourceGUID;
            // The list reference is stored as given, not copied, so later changes by the caller
            // show through.
            this.Rectangles = Rectangles;
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<RecomputePathingMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template uses "-1" as the source and a null rectangle list.
            RecomputePathingMessage emptyMessage = new RecomputePathingMessage("-1", null);
            return JSONSerializationUtility.ToJSON<RecomputePathingMessage>(emptyMessage);
        }
    }

}
