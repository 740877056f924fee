/*
 * Defines the messages for an actor entering, occupying and leaving a region. RegionMessageBase
 * takes a region guid and an actor guid and hands them to EncounterObjectMessage in reverse order.
 * It reads them back as RegionGuid from affectedObjectGuid and ActorGuid from actingObjectGuid.
 * The three concrete classes add only their MessageType and JSON methods.
 */
using BattleTech;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using Newtonsoft.Json;
using UnityEngine;

namespace BattleTech
{
    public abstract class RegionMessageBase : EncounterObjectMessage
    {
        public string RegionGuid
        {
            get
            {
                return this.affectedObjectGuid;
            }
        }

        public string ActorGuid
        {
            get
            {
                return this.actingObjectGuid;
            }
        }

        /// <summary>
        /// The argument order flips here: the base receives actorGuid first and regionGuid second.
        /// A subclass must therefore pass the region before the actor, as all three below do.
        /// </summary>
        protected RegionMessageBase(string regionGuid, string actorGuid) : base(actorGuid, regionGuid)
        {
        }

        /// <summary>
        /// These five overrides only call the base, so region messages add nothing of their own to
        /// sizing or saved data.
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
    }

    /// <summary>
    /// Differs from RegionOccupied and RegionExited only in the MessageType it reports and the type
    /// it names in its JSON calls.
    /// </summary>
    public class RegionEntered : RegionMessageBase
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnRegionEntered;
            }
        }

        public RegionEntered(string regionGuid, string actorGuid) : base(regionGuid, actorGuid)
        {
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<RegionEntered>(this);
        }

        /// <summary>
        /// Populates this instance from the JSON rather than creating a new one.
        /// </summary>
        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<RegionEntered>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template has an empty region guid and a null actor guid; the other two region
            // templates use the same pair.
            return JSONSerializationUtility.ToJSON<RegionEntered>(new RegionEntered(string.Empty, null));
        }
    }

    public class RegionOccupied : RegionMessageBase
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnRegionOccupied;
            }
        }

        public RegionOccupied(string regionGuid, string actorGuid) : base(regionGuid, actorGuid)
        {
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<RegionOccupied>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<RegionOccupied>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<RegionOccupied>(new RegionOccupied(string.Empty, null));
        }
    }

    public class RegionExited : RegionMessageBase
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnRegionExited;
            }
        }

        public RegionExited(string regionGuid, string actorGuid) : base(regionGuid, actorGuid)
        {
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<RegionExited>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<RegionExited>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<RegionExited>(new RegionExited(string.Empty, null));
        }
    }
}
