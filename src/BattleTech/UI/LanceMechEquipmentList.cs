/*
 * Lists a mech's equipment under its eight body locations, coloring each location header by damage
 * and filling its layout with pooled list-item prefabs. Init first returns every item built for
 * the previous mech to the data manager pool, so one list can be reused for different mechs.
 * SetLoadout then runs once per location and records each item it creates in allComponents, ready
 * for the next Init to pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    public class LanceMechEquipmentList : MonoBehaviour
    {
        /// <summary>
        /// Prefab name used both to take items from the pool and to return them, so the two must
        /// match.
        /// </summary>
        private const string loadoutItemPrefabName = "uixPrfPanl_LC_MechLoadoutItem";   


        #pragma warning disable 0649
        [SerializeField] LocalizableText headLabel;
        [SerializeField] UIColorRefTracker headColor;
        [SerializeField] Transform headLayout;
        [SerializeField] LocalizableText centerTorsoLabel;
        [SerializeField] UIColorRefTracker centerTorsoColor;
        [SerializeField] Transform centerTorsoLayout;
        [SerializeField] LocalizableText leftTorsoLabel;
        [SerializeField] UIColorRefTracker leftTorsoColor;
        [SerializeField] Transform leftTorsoLayout;
        [SerializeField] LocalizableText rightTorsoLabel;
        [SerializeField] UIColorRefTracker rightTorsoColor;
        [SerializeField] Transform rightTorsoLayout;
        [SerializeField] LocalizableText leftArmLabel;
        [SerializeField] UIColorRefTracker leftArmColor;
        [SerializeField] Transform leftArmLayout;
        [SerializeField] LocalizableText rightArmLabel;
        [SerializeField] UIColorRefTracker rightArmColor;
        [SerializeField] Transform rightArmLayout;
        [SerializeField] LocalizableText leftLegLabel;
        [SerializeField] UIColorRefTracker leftLegColor;
        [SerializeField] Transform leftLegLayout;
        [SerializeField] LocalizableText rightLegLabel;
        [SerializeField] UIColorRefTracker rightLegColor;
        [SerializeField] Transform rightLegLayout;
        [SerializeField] List<GameObject> allComponents;

        #pragma warning restore 0649

        private MechDef activeMech;

        private DataManager dataManager;

        private void Awake()
        {
            // Replaces any list assigned in the inspector with an empty one, so Init only pools
            // items this component created.
            allComponents = new List<GameObject>();
        }

        public void Init(MechDef mechDef, DataManager dataManager)
        {
            this.activeMech = mechDef;
            this.dataManager = dataManager;

            // Walking backwards lets RemoveAt run inside the loop without skipping entries.
            for (int i = allComponents.Count - 1; i >= 0; i--)
            {
                GameObject component = allComponents[i];
                allComponents.RemoveAt(i);
                dataManager.PoolGameObject(loadoutItemPrefabName, component);
            }

            // With a null mech the list is just emptied.
            if (activeMech == null)
            {
                return;
            }

            SetLoadout();
        }

        private void SetLoadout()
        {
            SetLoadout(headLabel, headColor, headLayout, ChassisLocations.Head);
            SetLoadout(centerTorsoLabel, centerTorsoColor, centerTorsoLayout, ChassisLocations.CenterTorso);
            SetLoadout(leftTorsoLabel, leftTorsoColor, leftTorsoLayout, ChassisLocations.LeftTorso);
            SetLoadout(rightTorsoLabel, rightTorsoColor, rightTorsoLayout, ChassisLocations.RightTorso);
            SetLoadout(leftArmLabel, leftArmColor, leftArmLayout, ChassisLocations.LeftArm);
            SetLoadout(rightArmLabel, rightArmColor, rightArmLayout, ChassisLocations.RightArm);
            SetLoadout(leftLegLabel, leftLegColor, leftLegLayout, ChassisLocations.LeftLeg);
            SetLoadout(rightLegLabel, rightLegColor, rightLegLayout, ChassisLocations.RightLeg);
        }
                
        /// <summary>
        /// Header color is red when internal structure is at or below 0. It is gold when front
        /// armor is gone, when assigned rear armor is gone, or when structure is below the chassis
        /// maximum, and white otherwise. A location at 10 of 16 structure with full armor shows
        /// gold.
        /// </summary>
        private void SetLoadout(LocalizableText headerLabel, UIColorRefTracker headerColor, Transform layoutParent, ChassisLocations location)
        {
            LocationLoadoutDef locationLoadout = activeMech.GetLocationLoadoutDef(location);
            float armor = locationLoadout.CurrentArmor;
            float rearArmor = locationLoadout.CurrentRearArmor;
            float assignedRearArmor = locationLoadout.AssignedRearArmor;
            float internalStructure = locationLoadout.CurrentInternalStructure;
            float maxInternalStructure = activeMech.Chassis.GetLocationDef(location).InternalStructure;

            if(internalStructure <= 0)
            {
                headerColor.SetUIColor(UIColor.Red);
            }
            else if(armor <= 0 || (assignedRearArmor > 0 && rearArmor <= 0) || internalStructure < maxInternalStructure)
            {
                headerColor.SetUIColor(UIColor.Gold);
            }
            else
            {
                headerColor.SetUIColor(UIColor.White);
            }

            // Each inventory entry mounted at this location gets one pooled item. Destroyed
            // components get the Disabled background in place of their usual color.
            for(int i = 0; i < activeMech.Inventory.Length; i++)
            {
                MechComponentRef localItem = activeMech.Inventory[i];
                if (localItem.MountedLocation == location)
                {
                    GameObject itemObj = dataManager.PooledInstantiate(loadoutItemPrefabName, BattleTechResourceType.UIModulePrefabs);
                    LanceMechEquipmentListItem listItem = itemObj.GetComponent<LanceMechEquipmentListItem>();
                    UIColor bgColor = MechComponentRef.GetUIColor(localItem);
                    if(localItem.DamageLevel == ComponentDamageLevel.Destroyed)
                    {
                        bgColor = UIColor.Disabled;
                    }
                    listItem.SetData(localItem.Def.Description.UIName, localItem.DamageLevel, UIColor.White, bgColor);
                    listItem.SetTooltipData(localItem.Def);

                    itemObj.transform.SetParent(layoutParent, false);
                    allComponents.Add(itemObj);
                }
            }
        }
    }
}
