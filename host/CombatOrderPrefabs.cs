// What the combat's orders instantiate or read beyond the host's combat layout (CombatScenes.cs), in its plainest form:
// the jump jets' motion curves that a jump, a death from above and a fall follow; the targeting computer's multi-target tabs,
// which show the targets of a multi-target attack, and its status panel, which shows the target's statuses; and on the
// HUD, the stealth pips of its status panel (refreshed as a unit ends a move), the status panels' indicators, the weapon
// slots' tooltips (shown above them) and the weapon tick marks' images. The HUD's and the computer's armor readouts have
// no summary bars of their own (the tray's are initialised, theirs are not).
using System.Linq;
using BattleTech.UI;
using UnityEngine;

namespace Host
{
    public static partial class MainScene
    {
        static void AddCombatOrderPrefabs(Transform assets)
        {
            var curves = new GameObject(BattleTech.MechJumpSequence.JUMPJETCURVE_PREFAB);
            curves.transform.SetParent(assets, false);
            var jumpjetCurves = curves.AddComponent<MechJumpjetCurves>();
            jumpjetCurves.JumpCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
            jumpjetCurves.DFACurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
            jumpjetCurves.FallingCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
            Resources.Add(curves.name, curves);

            var computer = Resources.Load<GameObject>(UIModule.GetPrefabName(typeof(CombatHUDTargetingComputer)));
            var tabs = computer.GetComponent<CombatHUDTargetingComputer>();
            foreach (var field in new[] { "TabUnselectedBackground", "TabSelectedBackground", "TabHexBackground", "TabHexOutline", "TabNumber" })
            {
                var parts = (System.Array)typeof(CombatHUDTargetingComputer).GetField(field).GetValue(tabs);
                for (int i = 0; i < parts.Length; i++) parts.SetValue(Part(computer, field + i, parts.GetType().GetElementType(), 1), i);
            }

            var hud = Resources.Load<GameObject>(UIModule.GetPrefabName(typeof(CombatHUD)));
            Part(hud.GetComponentInChildren<CombatHUDStatusPanel>(true).gameObject, "StealthPips", typeof(CombatHUDStealthBarPips), 2);
            foreach (var slot in hud.GetComponentsInChildren<CombatHUDWeaponSlot>(true))
                slot.ToolTipHoverElement.Orientation = CombatHUDTooltipHoverElement.ToolTipOrientation.Up;
            var ticks = Resources.Load<GameObject>(UIModule.GetPrefabName(typeof(CombatHUDWeaponTickMarks))).GetComponent<CombatHUDWeaponTickMarks>();
            foreach (var bracket in ticks.LeftBrackets.Concat(ticks.RightBrackets)) bracket.AddComponent<SVGImporter.SVGImage>();
            // The targeting computer's status panel, which shows the target's statuses, and each status panel's indicators
            // (a status such as a sensor lock shows on one), six for its buffs and six for its debuffs, each with its icon,
            // frame and background.
            Part(Part(computer, "StatusPanel", typeof(CombatHUDStatusPanel), 3).gameObject, "StealthPips", typeof(CombatHUDStealthBarPips), 2);
            foreach (var panel in hud.GetComponentsInChildren<CombatHUDStatusPanel>(true).Concat(computer.GetComponentsInChildren<CombatHUDStatusPanel>(true)))
                foreach (var parent in new[] { panel.BuffParentObject, panel.DebuffParentObject })
                    for (int i = 0; i < 6; i++)
                    {
                        var indicator = (CombatHUDStatusIndicator)Part(parent, "StatusIndicator" + i, typeof(CombatHUDStatusIndicator), 1);
                        indicator.Background = (UnityEngine.UI.Graphic)Part(indicator.gameObject, "Background", typeof(UnityEngine.UI.Image), 0);
                    }
            foreach (var readout in hud.GetComponentsInChildren<HUDArmorReadout>(true).Concat(computer.GetComponentsInChildren<HUDArmorReadout>(true)))
            {
                readout.ArmorBar = null;
                readout.StructureBar = null;
            }
        }
    }
}
