/*
 * Scans every mesh renderer under this object for materials named with the plaza identifier and
 * records each match as a DynamicMaterialSlot. It then orders the list by renderer name so that
 * slot positions come out the same on each scan. Null materials are logged as errors and skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BattleTech
{
    public class GroundPlateComponent : MonoBehaviour
    {
        public List<DynamicMaterialSlot> dynamicMaterialSlotList = new List<DynamicMaterialSlot>();

        public void FindDynamicMaterialSlots()
        {
            // Clearing first lets the scan run again without duplicating slots.
            this.dynamicMaterialSlotList.Clear();
            MeshRenderer[] componentsInChildren = GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer renderer in componentsInChildren)
            {
                // One renderer can hold several matching materials, and each one becomes its own
                // slot with its own index.
                for (int materialIndex = 0; materialIndex < renderer.sharedMaterials.Length; materialIndex++)
                {
                    Material material = renderer.sharedMaterials[materialIndex];
                    if (material == null)
                    {
                        Debug.LogError(String.Format("Null material found on GroundPlate[{0}]", name), this);
                    }
                    else if (material.name == DynamicMaterialSlot.DynamicMaterialIdentifier)
                    {
                        DynamicMaterialSlot materialSlot = new DynamicMaterialSlot
                        {
                            meshRendererName = renderer.name,
                            meshRenderer = renderer,
                            materialIndex = materialIndex
                        };
                        this.dynamicMaterialSlotList.Add(materialSlot);
                    }
                }
            }
            // OrderBy is a stable sort, so slots on the same renderer keep their material index
            // order.
            this.dynamicMaterialSlotList = this.dynamicMaterialSlotList.OrderBy((dms) => dms.meshRendererName).ToList();
        }
    }
}
