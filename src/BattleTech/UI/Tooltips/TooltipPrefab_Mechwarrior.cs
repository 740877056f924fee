/*
 * Fills a MechWarrior tooltip from a Pilot: name, specialization, the four skill values, service
 * statistics, visible pilot tags, portrait, and as many primary abilities as there are ability
 * slots. SetData reads live state through UnityGameInstance.BattleTechGame: days passed from the
 * simulation and the tag fetcher from the global context. When the portrait sprite is not yet
 * cached, SetData starts the WaitForPortrait coroutine, which asks the pilot's portrait settings
 * to render and swaps the sprite in once the render callback fires. SetData returns false for null
 * data or a missing tag fetcher.
 */
using System.Collections;
using System.Collections.Generic;
using BattleTech.Portraits;
using BattleTech.UI.TMProWrapper;
using SVGImporter;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace BattleTech.UI.Tooltips
{
    public class TooltipPrefab_Mechwarrior : TooltipPrefab
    {
        [SerializeField] private LocalizableText callsignText;
        [SerializeField] private LocalizableText specializationText;
        [SerializeField] private LocalizableText pilotingText;
        [SerializeField] private LocalizableText gunneryText;
        [SerializeField] private LocalizableText gutsText;
        [SerializeField] private LocalizableText tacticsText;

        [SerializeField] private LocalizableText missionsText;
        [SerializeField] private LocalizableText killsText;
        [SerializeField] private LocalizableText otherKills;
        [SerializeField] private LocalizableText injuriesText;
        [SerializeField] private LocalizableText daysEnlistedText;
        [SerializeField] private LocalizableText ejectionsText;

        [SerializeField] private LocalizableText bodyText;
        /// <summary>
        /// abilities, emptyAbilityObjs and activeAbilityObjs are indexed together by slot, so both
        /// object lists must be at least as long as abilities.
        /// </summary>
        [SerializeField] private List<SVGImage> abilities;
        [SerializeField] private List<GameObject> emptyAbilityObjs;
        [SerializeField] private List<GameObject> activeAbilityObjs;

        [SerializeField] private Image PNGImage;
        [SerializeField] private SVGImage SVGImage;

        private const string PILOT_TAG_IDENTIFIER = "pilot_";

        /// <summary>
        /// Returns true once every field is filled. Any argument that is not a Pilot makes the cast
        /// throw instead of returning false.
        /// </summary>
        public override bool SetData(object data)
        {
            Pilot pilot = null;
            if (data != null)
            {
                pilot = (Pilot) data;
            }
            else
            {
                return false;
            }

            // Auto-localization is turned off only for the callsign field, which receives the
            // pilot's name.
            callsignText.SetAutoLocalize(false);
            callsignText.SetText(pilot.Description.Name);
            specializationText.SetText(UnityGameInstance.BattleTechGame.Simulation.GetPilotTypeString(pilot));
            pilotingText.SetText(pilot.Piloting.ToString());
            gunneryText.SetText(pilot.Gunnery.ToString());
            gutsText.SetText(pilot.Guts.ToString());
            tacticsText.SetText(pilot.Tactics.ToString());
            missionsText.SetText(pilot.pilotDef.MissionsPiloted.ToString());
            killsText.SetText(pilot.pilotDef.MechKills.ToString());
            otherKills.SetText(pilot.pilotDef.OtherKills.ToString());
            injuriesText.SetText(pilot.Injuries.ToString());
            // A hire date below zero shows "0d". Otherwise days enlisted is DaysPassed minus
            // DateOfHire, for example 120 - 45 gives "75d".
            if (pilot.pilotDef.DateOfHire >= 0)
            {
                daysEnlistedText.SetText(new Localize.Text("{0}d", UnityGameInstance.BattleTechGame.Simulation.DaysPassed - pilot.pilotDef.DateOfHire).ToString(true));
            }
            else
            {
                daysEnlistedText.SetText(new Localize.Text("{0}d", "0"));
            }
            ejectionsText.SetText(pilot.pilotDef.MissionsEjected.ToString());

            var pilotTags = pilot.pilotDef.PilotTags.ToArray();
            var displayText = new Localize.Text();
            // The fetcher comes from the global context. If it is absent, SetData returns false
            // after the text fields above have already been written.
            TagDataStructFetcher tagFetcher = UnityGameInstance.BattleTechGame.GlobalGameContext.GetObject(GameContextObjectTagEnum.TagDataStructFetcher) as TagDataStructFetcher;
            if (tagFetcher == null)
            {
                Debug.Log($"Couldn't retrieve the Tag Fetcher for MechWarrior Tooltip");
                return false;
            }

            // numShown counts only tags that were actually appended, so unknown or hidden tags
            // leave no stray separators. For example, visible A, hidden B and visible C give "A,
            // C".
            var numShown = 0;
            for (int i = 0; i< pilotTags.Length; i++)
            {
                var tagData = tagFetcher.GetItem(pilotTags[i], false);
                if (tagData == null) continue;
                if(!tagData.IsVisible) continue;

                if (numShown > 0)
                {
                    displayText.Append(", {0}", tagData.FriendlyName);
                }
                else
                {
                    displayText.Append(tagData.FriendlyName);
                }
                numShown++;
            }

            bodyText.color = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UIColorRefs.gold;
            bodyText.SetText(displayText);

            // When the cached sprite is null, the image stays disabled here and the coroutine
            // enables it after rendering.
            if (PNGImage != null)
            {
                PNGImage.sprite = pilot.pilotDef.GetPortraitSprite(UnityGameInstance.BattleTechGame.DataManager);
                if (PNGImage.sprite == null)
                {
                    StartCoroutine(WaitForPortrait(pilot.pilotDef));
                }

                PNGImage.enabled = PNGImage.sprite != null;
            }
            if (SVGImage != null)
            {
                SVGImage.enabled = false;
            }

            List<AbilityDef> pilotAbilities = SimGameState.GetPrimaryPilotAbilities(pilot.pilotDef);

            // Slot i is active when the pilot has an ability at index i. With two primary
            // abilities and three slots, slots 0 and 1 get icons and slot 2 shows its empty
            // object. Inactive slots keep their previous icon, hidden.
            for (int i = 0; i < abilities.Count; i++)
            {
                bool isActive = i < pilotAbilities.Count;
                if (isActive)
                {
                    abilities[i].vectorGraphics = pilotAbilities[i].AbilityIcon;
                }

                emptyAbilityObjs[i].SetActive(!isActive);
                activeAbilityObjs[i].SetActive(isActive);
            }

            return true;
        }

        /// <summary>
        /// Requests a render at two sizes, then yields one frame at a time until the callback sets
        /// portraitRendered. After that it enables the image and fetches the sprite again.
        /// </summary>
        private IEnumerator WaitForPortrait(PilotDef pdata)
        {
            bool portraitRendered = false;

            if (pdata.PortraitSettings != null)
            {
                pdata.PortraitSettings.RenderPortrait(
                    UnityGameInstance.BattleTechGame.Simulation.DataManager,
                    () => { portraitRendered = true; },
                    PortraitManager.PortraitSizes.VERYSMALL,
                    PortraitManager.PortraitSizes.MEDIUM
                );
            }

            while (portraitRendered == false)
            {
                yield return null;
            }

            PNGImage.enabled = true;
            PNGImage.sprite = pdata.GetPortraitSprite(UnityGameInstance.BattleTechGame.DataManager);
        }
    }
}
