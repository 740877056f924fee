// The skirmish mech bay's prefabs, in their plainest form, and the parts of the mech lab's prefab that its code reads
// but never sets (each location's name).
using BattleTech;
using BattleTech.UI;
using UnityEngine;

namespace Host
{
    public static partial class MainScene
    {
        static void AddMechBayPrefabs(Transform assets)
        {
            // The mech cards of the bay's and the dev lab's mech lists, and the rows of the bay's lance list.
            foreach (var element in new[] { (SkirmishMechBayPanel.MECH_ELEMENT_PREFAB, typeof(MechBayMechUnitElement)), (SkirmishMechBayPanel.LANCE_ELEMENT_PREFAB, typeof(SkirmishLanceElement)) })
                DeepPrefab(element.Item1, element.Item2, assets, 2);

            // The bay. Its lance list scrolls inside the list's radio set, where the panel looks for the scroll rect.
            var bay = UIManager.BuildWithoutPrefab("uixPrfPanl_SK_SkirmishMechBay", typeof(SkirmishMechBayPanel), assets);
            var panel = bay.GetComponent<SkirmishMechBayPanel>();
            Get<Component>(panel, "lanceScrollbarArea").transform.SetParent(Get<Component>(panel, "lanceListRadioSet").transform, false);
            // Its two pages: the animations that show and hide them, and the lance page's raycast switch.
            Get<GameObject>(panel, "mechPageObj").AddComponent<DG.Tweening.DOTweenAnimation>();
            Get<GameObject>(panel, "lancePageObj").AddComponent<DG.Tweening.DOTweenAnimation>().gameObject.AddComponent<CanvasGroup>();
            Resources.Add("uixPrfPanl_SK_SkirmishMechBay", bay);

            // The lab's location widgets carry their location's name, which the lab's messages quote.
            var lab = Resources.Load<GameObject>("uixPrfPanl_ML_main-Widget").GetComponent<MechLabPanel>();
            foreach (var (widget, location) in new[] {
                (lab.headWidget, ChassisLocations.Head), (lab.centerTorsoWidget, ChassisLocations.CenterTorso),
                (lab.leftTorsoWidget, ChassisLocations.LeftTorso), (lab.rightTorsoWidget, ChassisLocations.RightTorso),
                (lab.leftArmWidget, ChassisLocations.LeftArm), (lab.rightArmWidget, ChassisLocations.RightArm),
                (lab.leftLegWidget, ChassisLocations.LeftLeg), (lab.rightLegWidget, ChassisLocations.RightLeg) })
                Get<BattleTech.UI.TMProWrapper.LocalizableText>(widget, "locationName").SetText(Mech.GetLongChassisLocation(location));
        }
    }
}
