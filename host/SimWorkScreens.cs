// The host's plainest prefabs of the sim game's mech bay, its placement popup, the rows of work orders and the
// engineering screen's upgrade elements, and what the mech lab's prefab needs in the sim game.
using System.Linq;
using UnityEngine;

namespace Host
{
    public static partial class MainScene
    {
        /// <summary>
        /// The sim game's mech bay, built as UIManager builds a module without its prefab, deep enough that its rows hold
        /// their mech cards and drop slots with the parts they show; so is the popup that places a new mech. Its mech's armor readout is the outline alone: the
        /// summary bars of armor and structure are the combat HUD's. The bay opens its mech lab when asked: none is open
        /// in the prefab. The paint selectors of the bay and of the lab find their options under their content root.
        /// </summary>
        static void AddSimWorkPrefabs(Transform assets)
        {
            var bay = BattleTech.UI.UIManager.BuildWithoutPrefab("uixPrfPanl_SIM_mechBay-Screen", typeof(BattleTech.UI.MechBayPanel), assets, 4);
            // The popup that places a new mech when no bay is free shows the same rows.
            var placement = BattleTech.UI.UIManager.BuildWithoutPrefab("uixPrfPanl_SIM_mechPlacementPopup", typeof(BattleTech.UI.MechPlacementPopup), assets, 4);
            foreach (var readout in bay.GetComponentsInChildren<BattleTech.UI.HUDArmorReadout>(true).Concat(placement.GetComponentsInChildren<BattleTech.UI.HUDArmorReadout>(true)))
            {
                Object.DestroyImmediate(readout.ArmorBar.gameObject);
                Object.DestroyImmediate(readout.StructureBar.gameObject);
                readout.ArmorBar = null;
                readout.StructureBar = null;
            }
            Resources.Add(placement.name, placement);
            var panel = bay.GetComponent<BattleTech.UI.MechBayPanel>();
            // (Its lookup found the lab's registered prefab.)
            panel.mechLab = null;
            Resources.Add(bay.name, bay);
            // The rows of work orders: on the timeline and in the task list, and in the lab's receipt and the task details.
            foreach (var row in new[] { ("uixPrfPanl_SIM_task-Element", typeof(BattleTech.UI.TaskManagementElement)), ("uixPrfPanl_SIM_WIP-Element", typeof(BattleTech.UI.TaskDetailsElement)), ("uixPrfPanl_SIM_workReceipt-Element", typeof(BattleTech.UI.TaskDetailsElement)) })
                Resources.Add(row.Item1, BattleTech.UI.UIManager.BuildWithoutPrefab(row.Item1, row.Item2, assets));
            // The engineering screen's upgrade pips (purchased, available, unavailable) and the rows of an upgrade's benefits.
            foreach (var pip in new[] { "uixPrfIndc_SIM_argoUpgradePip-element", "uixPrfIndc_SIM_argoUpgradePipAvailable-element", "uixPrfIndc_SIM_argoUpgradePipUnavailable-element" })
                Resources.Add(pip, BattleTech.UI.UIManager.BuildWithoutPrefab(pip, typeof(BattleTech.UI.SGEngineeringShipUpgradePip), assets));
            Resources.Add("uixPrfPanl_SIM_upgradeBenefit-element", BattleTech.UI.UIManager.BuildWithoutPrefab("uixPrfPanl_SIM_upgradeBenefit-element", typeof(BattleTech.UI.SGKeyValueView), assets));
            foreach (var prefab in new[] { bay, Resources.Load<GameObject>("uixPrfPanl_ML_main-Widget") })
                foreach (var selector in prefab.GetComponentsInChildren<BattleTech.UI.HorizontalScrollSelector>(true).Where(s => s.contentRoot != null))
                {
                    var parent = selector.contentRoot;
                    foreach (var step in new[] { "Scroll View", "Viewport", "Content" })
                    {
                        var child = new GameObject(step, typeof(RectTransform)).GetComponent<RectTransform>();
                        child.SetParent(parent, false);
                        parent = child;
                    }
                }
        }
    }
}
