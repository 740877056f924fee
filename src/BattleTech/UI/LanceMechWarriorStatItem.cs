/*
 * Shows one named pilot skill with its value coloured by threshold, plus two bonus lines that are
 * always cleared.
 */
using UnityEngine;
using BattleTech.UI.TMProWrapper;
using BattleTech.Data;

namespace BattleTech.UI
{
    public class LanceMechWarriorStatItem : MonoBehaviour
    {
        [SerializeField] LocalizableText statName;
        [SerializeField] LocalizableText statValue;
        [SerializeField] UIColorRefTracker statValueColor;
        [SerializeField] LocalizableText statBonus1;
        [SerializeField] LocalizableText statBonus2;

        public void Init(PilotDef pilot, string stat)
        {
            // stat must match "Gunnery", "Piloting", "Guts" or "Tactics" exactly. Any other string
            // leaves skill at 0, which shows in red, and leaves the bonus texts untouched.
            int skill = 0;
            if (stat == "Gunnery")
            {
                skill = pilot.SkillGunnery;
                this.GetStatBonusGunnery(skill);
            }
            else if (stat == "Piloting")
            {
                skill = pilot.SkillPiloting;
                this.GetStatBonusPiloting(skill);
            }
            else if (stat == "Guts")
            {
                skill = pilot.SkillGuts;
                this.GetStatBonusGuts(skill);
            }
            else if (stat == "Tactics")
            {
                skill = pilot.SkillTactics;
                this.GetStatBonusTactics(skill);
            }

            statName.SetText(stat);
            statValue.SetText(skill.ToString());
            // Same thresholds as the slot bars: under 5 is red, over 7 is gold, and 5 to 7 is
            // white.
            if (skill < 5)
            {
                this.statValueColor.SetUIColor(UIColor.Red);
            }
            else if (skill > 7)
            {
                this.statValueColor.SetUIColor(UIColor.Gold);
            }
            else
            {
                this.statValueColor.SetUIColor(UIColor.White);
            }
        }

        /// <summary>
        /// Each bonus method clears both lines, whatever the skill value.
        /// </summary>
        private void GetStatBonusGunnery(int skill)
        {
            statBonus1.SetText("");
            statBonus2.SetText("");
        }

        private void GetStatBonusPiloting(int skill)
        {
            statBonus1.SetText("");
            statBonus2.SetText("");
        }

        private void GetStatBonusGuts(int skill)
        {
            statBonus1.SetText("");
            statBonus2.SetText("");
        }

        private void GetStatBonusTactics(int skill)
        {
            statBonus1.SetText("");
            statBonus2.SetText("");
        }
    }
}
