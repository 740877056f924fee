/*
 * Holds mech statistics constants loaded as JSON through the data manager and shares them through
 * one static instance. The first GetInstance call creates the instance, stores the game instance
 * and queues a load of the MechStatisticsConstants resource. The load callback fills the public
 * fields with FromJSON and then sets Ready. Later calls only replace the stored game instance and
 * return the same object without loading again.
 */
using System;
using ZENVORIA.Util;

namespace BattleTech {
    public class MechStatisticsConstantsDef : IJsonTemplated {
        /// <summary>
        /// Created by the first GetInstance call and never cleared in this class.
        /// </summary>
        private static MechStatisticsConstantsDef instance = null;

        /// <summary>
        /// Within this class the public fields are set only through FromJSON. Until the load
        /// callback runs, they hold their default of 0.
        /// </summary>
        public float ARMOR_PER_TENTH_TON;
        public float CBILLS_PER_ARMOR_POINT;
        public float TONNAGE_PER_ARMOR_POINT;
        public float ARMOR_PER_STEP;
        public float MaxSprintFactor;
        public float MinSprintFactor;
        public float MinStockJumpFactor;
        public float MaxArmorFactor;
        public float MaxStructureFactor;
        public float MaxStockMeleeDamage;
        public float MinStockMeleeDamage;
        public float MaxHeatEfficiency;
        public float MinHeatEfficiency;
        public float MaxStockAvgRange;
        public float MinStockAvgRange;
        public float MaxStockFirepower;
        public float MinStockFirepower;
        public float MaxStockStabilityDamage;
        public float MinStockStabilityDamage;
        public float ArmorAllocationRatioHead;
        public float ArmorAllocationRatioCenterTorso;
        public float ArmorAllocationRatioCenterTorsoRear;
        public float ArmorAllocationRatioLeftTorso;
        public float ArmorAllocationRatioLeftTorsoRear;
        public float ArmorAllocationRatioRightTorso;
        public float ArmorAllocationRatioRightTorsoRear;
        public float ArmorAllocationRatioLeftArm;
        public float ArmorAllocationRatioRightArm;
        public float ArmorAllocationRatioLeftLeg;
        public float ArmorAllocationRatioRightLeg;

        [fastJSON.JsonIgnore]
        private GameInstance gameInstance;

        [fastJSON.JsonIgnore]
        public bool Ready { get; private set; }

        public static MechStatisticsConstantsDef GetInstance(GameInstance gameInstance) {
            if (instance == null) {
                instance = new MechStatisticsConstantsDef(gameInstance);
                instance.LoadFromManifest();
            } else {
                instance.gameInstance = gameInstance;
            }

            return instance;
        }

        /// <summary>
        /// Used by GenerateJSONTemplate. It has no game instance, so it cannot load from the
        /// manifest itself.
        /// </summary>
        public MechStatisticsConstantsDef() {
            this.gameInstance = null;
        }

        public MechStatisticsConstantsDef(GameInstance gameInstance) {
            this.gameInstance = gameInstance;
        }

        private void LoadFromManifest() {
            this.Ready = false;
            BattleTech.Data.LoadRequest loadRequest = gameInstance.DataManager.CreateLoadRequest(null, false);
            loadRequest.AddLoadRequest<string>(BattleTechResourceType.MechStatisticsConstants, "MechStatisticsConstants", new Action<string, string>(this.OnDataLoaded), false);

            loadRequest.ProcessRequests(10);
        }

        /// <summary>
        /// The id argument is not used. The JSON text is applied over this object's fields before
        /// Ready is set.
        /// </summary>
        private void OnDataLoaded(string id, string json) {
            FromJSON(json);
            Ready = true;
        }

        public string ToJSON() {
            return JSONSerializationUtility.ToJSON<MechStatisticsConstantsDef>(this);
        }

        public void FromJSON(string json) {
            JSONSerializationUtility.FromJSON<MechStatisticsConstantsDef>(this, json);
        }

        public string GenerateJSONTemplate() {
            return JSONSerializationUtility.ToJSON<MechStatisticsConstantsDef>(new MechStatisticsConstantsDef());
        }
    }
}
