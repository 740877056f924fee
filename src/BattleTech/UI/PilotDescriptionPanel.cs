/*
 * Fills a pilot summary card from a PilotDef: the callsign and names, an optional pronoun, and the
 * four skill values as plain numbers.
 */
using UnityEngine;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    public class PilotDescriptionPanel : MonoBehaviour
    {
        public LocalizableText callsign;
        public LocalizableText firstName;
        public LocalizableText lastName;

        public LocalizableText pronoun;

        public LocalizableText pilotingSkillValue;
        public LocalizableText gunnerySkillValue;
        public LocalizableText tacticsSkillValue;
        public LocalizableText gutsSkillValue;

        private const int baseSkill = 2;

        public void SetData(PilotDef pilot)
        {
            callsign.SetText(pilot.Description.Callsign);
            firstName.SetText(pilot.Description.FirstName);
            lastName.SetText(pilot.Description.LastName);

            // Names are shown as written, with auto-localization turned off after the text is set.
            callsign.SetAutoLocalize(false);
            firstName.SetAutoLocalize(false);
            lastName.SetAutoLocalize(false);

            // Skipped when no pronoun text component is assigned.
            if (pronoun)
            {
                // The text comes from Pilot.GetSubjectiveGender applied to the pilot's gender.
                pronoun.SetText(Pilot.GetSubjectiveGender(pilot.Description.Gender));
            }

            SetSkill(pilotingSkillValue, pilot.SkillPiloting);
            SetSkill(gunnerySkillValue, pilot.SkillGunnery);
            SetSkill(tacticsSkillValue, pilot.SkillTactics);
            SetSkill(gutsSkillValue, pilot.SkillGuts);
        }

        private void SetSkill(LocalizableText skillText, int skillValue)
        {
            // Shown unchanged; for example, 5 becomes "5".
            skillText.SetText(skillValue.ToString());
        }
    }
}
