/*
 * Holds two plain data structs of combat tuning constants with no logic of their own.
 * HitTableConstantsDef keeps one dictionary per attack direction, plus prone and artillery cases.
 * Each dictionary maps a mech armor location or vehicle chassis location to an integer, and the
 * struct also holds called-shot settings. HeatConstantsDef gathers heat limits, movement and jump
 * heat, sink capacities, global multipliers and per-location critical heat for four weight
 * classes.
 */
using System.Collections.Generic;
using BattleTech.Data;
using UnityEngine;

namespace BattleTech
{
    public struct HitTableConstantsDef
    {
        /// <summary>
        /// Mech tables are keyed by ArmorLocation and include a prone table; the vehicle tables
        /// below are keyed by VehicleChassisLocations and have no prone table.
        /// </summary>
        public Dictionary<ArmorLocation, int> HitMechLocationFromFront;

        public Dictionary<ArmorLocation, int> HitMechLocationFromLeft;

        public Dictionary<ArmorLocation, int> HitMechLocationFromRight;

        public Dictionary<ArmorLocation, int> HitMechLocationFromBack;

        public Dictionary<ArmorLocation, int> HitMechLocationFromTop;

        public Dictionary<ArmorLocation, int> HitMechLocationProne;

        public Dictionary<ArmorLocation, int> HitMechLocationFromArtillery;

        public Dictionary<VehicleChassisLocations, int> HitVehicleLocationFromFront;

        public Dictionary<VehicleChassisLocations, int> HitVehicleLocationFromLeft;

        public Dictionary<VehicleChassisLocations, int> HitVehicleLocationFromRight;

        public Dictionary<VehicleChassisLocations, int> HitVehicleLocationFromBack;

        public Dictionary<VehicleChassisLocations, int> HitVehicleLocationFromTop;

        public Dictionary<VehicleChassisLocations, int> HitVehicleLocationFromArtillery;

        public int CalledShotBonusMultiplier;

        public float CalledShotBonusDegradeLerpFactor;
    }

    public struct HeatConstantsDef
    {
        public float OverheatLevel;

        public int MaxHeat;

        public int WalkHeat;

        public int SprintHeat;

        public float JumpHeatUnitSize;

        public int JumpHeatPerUnit;

        public int JumpHeatMin;

        public int EngineDamageHeat;

        public int InternalHeatSinkCount;

        public float DefaultHeatSinkDissipationCapacity;

        public float StartupSinkRatio;

        public float GlobalHeatIncreaseMultiplier;

        public float GlobalHeatSinkMultiplier;

        /// <summary>
        /// Critical heat per location is stored once per weight class, from light through assault,
        /// rather than as a single value.
        /// </summary>
        public float CriticalHeatPerLocationLight;

        public float CriticalHeatPerLocationMedium;

        public float CriticalHeatPerLocationHeavy;

        public float CriticalHeatPerLocationAssault;

        public bool ShutdownCausesInjury;

        public bool ShowPeakHeat;
    }
}
