// The skirmish mech bay's prefabs, in their plainest form, and the parts of the mech lab's prefab that its code reads
// but never sets (each location's name).
using System.Reflection;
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
                Resources.Add(element.Item1, UIManager.BuildWithoutPrefab(element.Item1, element.Item2, assets));

            // The bay. Its lance list scrolls inside the list's radio set, where the panel looks for the scroll rect.
            var bay = UIManager.BuildWithoutPrefab("uixPrfPanl_SK_SkirmishMechBay", typeof(SkirmishMechBayPanel), assets);
            var panel = bay.GetComponent<SkirmishMechBayPanel>();
            Field<Component>(panel, "lanceScrollbarArea").transform.SetParent(Field<Component>(panel, "lanceListRadioSet").transform, false);
            // Its two pages: the animations that show and hide them, and the lance page's raycast switch.
            Field<GameObject>(panel, "mechPageObj").AddComponent<DG.Tweening.DOTweenAnimation>();
            Field<GameObject>(panel, "lancePageObj").AddComponent<DG.Tweening.DOTweenAnimation>().gameObject.AddComponent<CanvasGroup>();
            Resources.Add("uixPrfPanl_SK_SkirmishMechBay", bay);

            // The lab's location widgets carry their location's name, which the lab's messages quote.
            var lab = Resources.Load<GameObject>("uixPrfPanl_ML_main-Widget").GetComponent<MechLabPanel>();
            foreach (var (widget, location) in new[] {
                (lab.headWidget, ChassisLocations.Head), (lab.centerTorsoWidget, ChassisLocations.CenterTorso),
                (lab.leftTorsoWidget, ChassisLocations.LeftTorso), (lab.rightTorsoWidget, ChassisLocations.RightTorso),
                (lab.leftArmWidget, ChassisLocations.LeftArm), (lab.rightArmWidget, ChassisLocations.RightArm),
                (lab.leftLegWidget, ChassisLocations.LeftLeg), (lab.rightLegWidget, ChassisLocations.RightLeg) })
                Field<BattleTech.UI.TMProWrapper.LocalizableText>(widget, "locationName").SetText(Mech.GetLongChassisLocation(location));
        }

        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
    }
}
