/*
 * Tallies destroyed units for the allied, enemy and neutral sides in a results panel, and declares
 * a bool-carrying UnityEvent type. Init zeroes all twelve counters. Each Set*UnitsDestroyed call
 * walks a list of actors, counts the dead ones by type into that side's counters and writes all
 * four of its texts. Counts add onto the current totals, so Init has to run before a fresh tally.
 */
using UnityEngine;
using SVGImporter;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    using System.Collections.Generic;

    public class MissionResultsSP : MonoBehaviour
    {
        [SerializeField] private SVGImage friendlyIcon;
        [SerializeField] private SVGImage enemyIcon;
        [SerializeField] private SVGImage neutralIcon;

        [SerializeField] private LocalizableText allyMechsValue;
        [SerializeField] private LocalizableText allyVehiclesValue;
        [SerializeField] private LocalizableText allyTurretsValue;
        [SerializeField] private LocalizableText allyOthersValue;
        /// <summary>
        /// Per-side counters that persist between calls; only Init resets them.
        /// </summary>
        private int allyMechsDestroyed = 0;
        private int allyVehiclesDestroyed = 0;
        private int allyTurretsDestroyed = 0;
        private int allyOtherssDestroyed = 0;

        [SerializeField] private LocalizableText enemyMechsValue;
        [SerializeField] private LocalizableText enemyVehiclesValue;
        [SerializeField] private LocalizableText enemyTurretsValue;
        [SerializeField] private LocalizableText enemyOthersValue;
        private int enemyMechsDestroyed = 0;
        private int enemyVehiclesDestroyed = 0;
        private int enemyTurretsDestroyed = 0;
        private int enemyOtherssDestroyed = 0;

        [SerializeField] private LocalizableText neutralMechsValue;
        [SerializeField] private LocalizableText neutralVehiclesValue;
        [SerializeField] private LocalizableText neutralTurretsValue;
        [SerializeField] private LocalizableText neutralOthersValue;
        private int neutralMechsDestroyed = 0;
        private int neutralVehiclesDestroyed = 0;
        private int neutralTurretsDestroyed = 0;
        private int neutralOtherssDestroyed = 0;

        /// <summary>
        /// Resets every counter, then refreshes objectives.
        /// </summary>
        public void Init(Contract contract)
        {
            this.allyMechsDestroyed = 0;
            this.allyVehiclesDestroyed = 0;
            this.allyTurretsDestroyed = 0;
            this.allyOtherssDestroyed = 0;
            this.enemyMechsDestroyed = 0;
            this.enemyVehiclesDestroyed = 0;
            this.enemyTurretsDestroyed = 0;
            this.enemyOtherssDestroyed = 0;
            this.neutralMechsDestroyed = 0;
            this.neutralVehiclesDestroyed = 0;
            this.neutralTurretsDestroyed = 0;
            this.neutralOtherssDestroyed = 0;
            
            this.RefreshObjectives();
        }

        /// <summary>
        /// Replaces the vector graphics of the friendly and enemy icons.
        /// </summary>
        public void RefreshBaseIcons(SVGAsset friendlyAsset, SVGAsset enemyAsset, SVGAsset neutralAsset)
        {
            this.friendlyIcon.vectorGraphics = friendlyAsset;
            this.enemyIcon.vectorGraphics = enemyAsset;
        }

        public void RefreshObjectives()
        {
            
        }
        
        /// <summary>
        /// Only actors with IsDead set are counted, and each is sorted by its runtime type through
        /// as-casts. An actor that is not a Mech, Vehicle or Turret adds to no counter. With two
        /// dead mechs, one living vehicle and one dead turret, the mechs read 2, vehicles 0 and
        /// turrets 1.
        /// </summary>
        public void SetAllyUnitsDestroyed(List<AbstractActor> units)
        {
            for (int i = 0; i < units.Count; i++)
            {
                if (units[i].IsDead)
                {
                    Mech mech = units[i] as Mech;
                    Vehicle vehicle = units[i] as Vehicle;
                    Turret turret = units[i] as Turret;

                    if (mech != null)
                    {
                        this.allyMechsDestroyed++;
                    }

                    if (vehicle != null)
                    {
                        this.allyVehiclesDestroyed++;
                    }

                    if (turret != null)
                    {
                        this.allyTurretsDestroyed++;
                    }
                }
            }
            
            // The texts show running totals, so passing the same list twice without Init doubles
            // them.
            this.allyMechsValue.SetText(this.allyMechsDestroyed.ToString());
            this.allyVehiclesValue.SetText(this.allyVehiclesDestroyed.ToString());
            this.allyTurretsValue.SetText(this.allyTurretsDestroyed.ToString());
            this.allyOthersValue.SetText(this.allyOtherssDestroyed.ToString());
        }

        /// <summary>
        /// Same counting as for allies, into the enemy counters and texts.
        /// </summary>
        public void SetEnemyUnitsDestroyed(List<AbstractActor> units)
        {
            for (int i = 0; i < units.Count; i++)
            {
                if (units[i].IsDead)
                {
                    Mech mech = units[i] as Mech;
                    Vehicle vehicle = units[i] as Vehicle;
                    Turret turret = units[i] as Turret;

                    if (mech != null)
                    {
                        this.enemyMechsDestroyed++;
                    }

                    if (vehicle != null)
                    {
                        this.enemyVehiclesDestroyed++;
                    }

                    if (turret != null)
                    {
                        this.enemyTurretsDestroyed++;
                    }
                }
            }
            
            this.enemyMechsValue.SetText(this.enemyMechsDestroyed.ToString());
            this.enemyVehiclesValue.SetText(this.enemyVehiclesDestroyed.ToString());
            this.enemyTurretsValue.SetText(this.enemyTurretsDestroyed.ToString());
            this.enemyOthersValue.SetText(this.enemyOtherssDestroyed.ToString());
        }

        /// <summary>
        /// Same counting as for allies, into the neutral counters and texts.
        /// </summary>
        public void SetNeutralUnitsDestroyed(List<AbstractActor> units)
        {
            for (int i = 0; i < units.Count; i++)
            {
                if (units[i].IsDead)
                {
                    Mech mech = units[i] as Mech;
                    Vehicle vehicle = units[i] as Vehicle;
                    Turret turret = units[i] as Turret;

                    if (mech != null)
                    {
                        this.neutralMechsDestroyed++;
                    }

                    if (vehicle != null)
                    {
                        this.neutralVehiclesDestroyed++;
                    }

                    if (turret != null)
                    {
                        this.neutralTurretsDestroyed++;
                    }
                }
            }
            
            this.neutralMechsValue.SetText(this.neutralMechsDestroyed.ToString());
            this.neutralVehiclesValue.SetText(this.neutralVehiclesDestroyed.ToString());
            this.neutralTurretsValue.SetText(this.neutralTurretsDestroyed.ToString());
            this.neutralOthersValue.SetText(this.neutralOtherssDestroyed.ToString());
        }
    }

    /// <summary>
    /// Concrete UnityEvent type whose listeners take one bool.
    /// </summary>
    public class UnityReadyEvent : UnityEngine.Events.UnityEvent<bool> 
    {
    }
}
