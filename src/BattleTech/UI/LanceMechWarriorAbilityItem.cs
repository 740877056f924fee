/*
 * Fills one ability card from an AbilityDef (name, details and vector icon) and shows exactly one
 * of three info panels: passive, action or active.
 */
using UnityEngine;
using BattleTech.UI.TMProWrapper;
using BattleTech.Data;
using SVGImporter;

namespace BattleTech.UI
{
    public class LanceMechWarriorAbilityItem : MonoBehaviour
    {
        [SerializeField] LocalizableText abilityName;
        [SerializeField] LocalizableText abilityDescription;

        [SerializeField] GameObject passiveInfo;
        [SerializeField] GameObject actionInfo;
        [SerializeField] GameObject activeInfo;

        [SerializeField] LocalizableText abilityCooldown;
        [SerializeField] LocalizableText abilityDuration;

        [SerializeField] SVGImage abilityIcon;

        public void Init(AbilityDef ability, DataManager dataManager)
        {
            this.abilityName.SetText(ability.Description.Name);
            this.abilityDescription.SetText(ability.Description.Details);
            this.abilityIcon.vectorGraphics = dataManager.SVGCache.GetAsset(ability.Description.Icon);

            // setup active or passive
            if (ability.ActivationTime == AbilityDef.ActivationTiming.Passive)
            {
                this.passiveInfo.SetActive(true);
                this.actionInfo.SetActive(false);
                this.activeInfo.SetActive(false);
            }
            else if(ability.ActivationCooldown < 1 && ability.DurationActivations < 1)
            {
                // A non-passive ability whose cooldown and duration are both below 1 counts as an
                // action. Its cooldown and duration texts are not written, so they keep any
                // earlier values.
                this.passiveInfo.SetActive(false);
                this.actionInfo.SetActive(true);
                this.activeInfo.SetActive(false);
            }
            else
            {
                // Every other ability is active and shows both numbers; for example, cooldown 0
                // with duration 2 lands here and shows 0 and 2.
                this.passiveInfo.SetActive(false);
                this.actionInfo.SetActive(false);
                this.activeInfo.SetActive(true);
                this.abilityCooldown.SetText(ability.ActivationCooldown.ToString());
                this.abilityDuration.SetText(ability.DurationActivations.ToString());
            }
        }
    }
}
