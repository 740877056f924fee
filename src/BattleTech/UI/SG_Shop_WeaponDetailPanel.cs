/*
 * Shows one weapon's stats in a shop detail panel. FillInWeapon keeps the given WeaponDef and
 * writes its fields into the serialized text fields: damage, heat and structure damage, stability,
 * heat, range band, range distances and bonus lines. It then starts a coroutine that scrolls the
 * panel back to the top once the frame's layout has run. Nothing happens until FillInWeapon is
 * called, and each call overwrites every text field.
 */
using BattleTech.UI.TMProWrapper;
using ZENVORIA.Collections;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class SG_Shop_WeaponDetailPanel : MonoBehaviour
    {
        public void Initialize(SimGameState state)
        {
        }

        public void FillInWeapon(WeaponDef theWeapon)
        {
            weapon = theWeapon;
            WeaponTypeText.SetText(weapon.Description.Model, new object[0]);
            DescriptionText.SetText(weapon.Description.Details, new object[0]);
            // The shot multiplier is shown only when the weapon fires more than once and deals
            // damage, so 20 damage with 4 shots reads "20 (x4)", while 20 damage with 1 shot reads
            // just "20".
            if (weapon.ShotsWhenFired > 1 && weapon.Damage > 0f)
            {
                DamageText.SetText(string.Format("{0} (x{1})", weapon.Damage.ToString(),
                    weapon.ShotsWhenFired.ToString()), new object[0]);
            }
            else
            {
                DamageText.SetText(weapon.Damage.ToString(), new object[0]);
            }
            // The outer check means one of the three inner branches always matches, and the field
            // is cleared when the weapon has neither heat nor structure damage.
            if (weapon.HeatDamage > 0f || weapon.StructureDamage > 0f)
            {
                if (weapon.HeatDamage > 0f && weapon.StructureDamage > 0f)
                {
                    // Heat 5 and structure 3 give "( 5 H, 3 ST )".
                    HeatDamageText.SetText("( {0} H, {1} ST )", weapon.HeatDamage.ToString(),
                        weapon.StructureDamage.ToString());
                }
                else if (weapon.HeatDamage > 0f)
                {
                    HeatDamageText.SetText("( {0} H )", weapon.HeatDamage.ToString());
                }
                else if (weapon.StructureDamage > 0f)
                {
                    HeatDamageText.SetText("( {0} ST )", weapon.StructureDamage.ToString());
                }
            }
            else
            {
                HeatDamageText.SetText("", new object[0]);
            }
            // This follows the same rule as damage: the multiplier appears only for more than one
            // shot and instability above zero.
            if (weapon.ShotsWhenFired > 1 && weapon.Instability > 0f)
            {
                StabilityText.SetText("{0} (x{1})", weapon.Instability.ToString(),
                    weapon.ShotsWhenFired.ToString());
            }
            else
            {
                StabilityText.SetText(weapon.Instability.ToString(), new object[0]);
            }
            HeatText.SetText(weapon.HeatGenerated.ToString(), new object[0]);
            // The tags are tested from longest to shortest range, so the first match wins. A
            // weapon tagged both range_long and range_close shows "Long", and a weapon with no
            // range tag shows "Unknown".
            TagSet tagSet = new TagSet(weapon.ComponentTags);
            if (tagSet.Contains("range_extreme"))
            {
                RangeType.SetText("Extreme", new object[0]);
            }
            else if (tagSet.Contains("range_very-long"))
            {
                RangeType.SetText("Very Long", new object[0]);
            }
            else if (tagSet.Contains("range_long"))
            {
                RangeType.SetText("Long", new object[0]);
            }
            else if (tagSet.Contains("range_standard"))
            {
                RangeType.SetText("Standard", new object[0]);
            }
            else if (tagSet.Contains("range_close"))
            {
                RangeType.SetText("Close", new object[0]);
            }
            else
            {
                RangeType.SetText("Unknown", new object[0]);
            }
            // MediumRange is the value labelled "Optimal".
            RangeText.SetText(
                "Min {0}m / Optimal {1}m / Max {2}m",
                weapon.MinRange.ToString(), weapon.MediumRange.ToString(), weapon.MaxRange.ToString());
            // The bonus text is built with appends that do not refresh, then refreshed once at the
            // end. Clearing first keeps lines from a previously shown weapon out of it.
            BonusText.ClearText();
            if (!string.IsNullOrEmpty(weapon.BonusValueA))
            {
                BonusText.AppendTextWithoutRefresh(weapon.BonusValueA, new object[0]);
                // The line break is added only after A, so B alone gets no blank line above it.
                BonusText.AppendLine();
            }
            if (!string.IsNullOrEmpty(weapon.BonusValueB))
            {
                BonusText.AppendTextWithoutRefresh(weapon.BonusValueB, new object[0]);
            }
            // "-" is a placeholder so the field is never blank when the weapon has no bonuses.
            if (string.IsNullOrEmpty(weapon.BonusValueA) && string.IsNullOrEmpty(weapon.BonusValueB))
            {
                BonusText.AppendTextWithoutRefresh("-", new object[0]);
            }
            BonusText.RefreshText(false);
            // This runs after the text is set, so the scroll reset sees the new content.
            base.StartCoroutine(EndOfFrameScrollBarMovement());
        }

        /// <summary>
        /// Waits until the end of the frame, after the new text has been laid out, then sets the
        /// vertical position to 1, the top of the scroll range.
        /// </summary>
        private IEnumerator EndOfFrameScrollBarMovement()
        {
            yield return new WaitForEndOfFrame();
            scrollbarArea.verticalNormalizedPosition = 1f;
            yield break;
        }

        [SerializeField] private LocalizableText DescriptionText;

        [SerializeField] private ScrollRect scrollbarArea;

        [SerializeField] private LocalizableText WeaponTypeText;

        [SerializeField] private LocalizableText DamageText;

        [SerializeField] private LocalizableText HeatDamageText;

        [SerializeField] private LocalizableText StabilityText;

        [SerializeField] private LocalizableText HeatText;

        [SerializeField] private LocalizableText RangeType;

        [SerializeField] private LocalizableText RangeText;

        [SerializeField] private LocalizableText BonusText;

        private WeaponDef weapon;
    }
}
