using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>
    /// A place on the map where a dropship lands, takes off or flies over. The dropship's guid is
    /// this spot's guid plus ".Dropship", as for lance spawners; it is spawned here when the
    /// registry does not hold it yet.
    /// </summary>
    [SerializableContract("DropshipLandingSpotGameLogic")]
    public class DropshipLandingSpotGameLogic : EncounterObjectGameLogic
    {
        [SerializableMember(SerializationTarget.All)]
        public StartingDropshipAnimationState dropshipState;

        [SerializableMember(SerializationTarget.All)]
        public string teamDefinitionGuid;

        [SerializableMember(SerializationTarget.All)]
        public DropshipAnimationStyle dropshipAnimationStyle;

        /// <summary>
        /// Cleared by TurnOffDropshipLanding; a spot with landing off never lands its dropship.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool landingEnabled = true;

        public override TaggedObjectType Type => TaggedObjectType.DropshipLandingSpot;

        public string DropshipGuid => LanceSpawnerGameLogic.GetDropshipGuid(encounterObjectGuid);

        public DropshipGameLogic GetDropship()
        {
            DropshipGameLogic dropship = Combat.ItemRegistry.GetItemByGUID<DropshipGameLogic>(DropshipGuid);
            if (dropship == null)
            {
                dropship = DropshipGameLogic.SpawnDropshipForFlyby(Combat, transform, encounterObjectGuid, DropshipGuid, false, teamDefinitionGuid, dropshipAnimationStyle);
            }
            return dropship;
        }

        /// <summary>
        /// A dropship without a building cannot be destroyed, so it counts as alive.
        /// </summary>
        public bool IsDropshipAlive()
        {
            DropshipGameLogic dropship = GetDropship();
            return dropship != null && (dropship.GetBuilding() == null || dropship.IsBuildingAlive());
        }

        public void TurnOffDropshipLanding()
        {
            landingEnabled = false;
        }

        public void LandDropship()
        {
            if (landingEnabled)
            {
                GetDropship().LandDropship();
            }
        }

        public void TakeoffDropship()
        {
            GetDropship().TakeoffDropship();
        }

        /// <summary>
        /// The pass over the spot is the dropship's touch-and-go run.
        /// </summary>
        public void FlybyDropship()
        {
            GetDropship().StartDropoff();
        }

        public override int Size()
        {
            return base.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            stream.PutBool(landingEnabled);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            landingEnabled = stream.GetBool();
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON(new DropshipLandingSpotGameLogic());
        }
    }
}
