/*
 * Fills a pilot preview with a portrait, the pilot's callsign and four skill values. When the
 * pilot has portrait settings, the large portrait is rendered asynchronously through the data
 * manager's portrait manager while a spinner shows. Otherwise the pilot's icon sprite from the
 * sprite cache is used. SetData must be called before anything appears, and OnDestroy drops the
 * texture reference.
 */
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Portraits;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class PortraitPreviewPanel : MonoBehaviour
    {
        public RawImage portraitPreviewImage;

        public LocalizableText nameText;

        public LocalizableText pilotingSkillValue;

        public LocalizableText gunnerySkillValue;

        public LocalizableText tacticsSkillValue;

        public LocalizableText gutsSkillValue;

        public GameObject spinner;

        private PortraitManager _portraitManager;

        private PortraitManager portraitManager => _portraitManager;

        public void SetData(PilotDef pilot, DataManager dataManager)
        {
            // The manager is read again from the passed data manager on every call rather than
            // being kept from an earlier one.
            _portraitManager = dataManager.PortraitManager;
            if (pilot.PortraitSettings != null)
            {
                spinner.SetActive(true);
                // Only the LARGE size is requested, so the result callback reads only that key.
                portraitManager.GeneratePortraitTexture(pilot.PortraitSettings, delegate(RenderedPortraitResult result)
                {
                    spinner.SetActive(false);
                    portraitPreviewImage.texture = result[PortraitManager.PortraitSizes.LARGE];
                }, delegate(string error)
                {
                    // On failure only a log entry is written.
                    Debug.LogError("Render failed: " + error);
                }, PortraitManager.PortraitSizes.LARGE);
            }
            else
            {
                Sprite sprite = dataManager.SpriteCache.GetSprite(pilot.Description.Icon);
                // The bool cast uses Unity's object check, so a missing sprite takes the warning
                // branch and leaves the image unchanged.
                if ((bool)sprite)
                {
                    portraitPreviewImage.texture = sprite.texture;
                }
                else
                {
                    Debug.LogWarning("No pilot portrait settings or cached portrait found!");
                }
            }
            // A skill label is written only when the pilot's stats contain a key with exactly that
            // name, and its text comes from the pilot's skill property rather than from the
            // Statistic value.
            foreach (KeyValuePair<string, Statistic> stat in pilot.GetStats())
            {
                switch (stat.Key)
                {
                    case "Piloting":
                        pilotingSkillValue.SetText(pilot.SkillPiloting.ToString());
                        break;
                    case "Gunnery":
                        gunnerySkillValue.SetText(pilot.SkillGunnery.ToString());
                        break;
                    case "Tactics":
                        tacticsSkillValue.SetText(pilot.SkillTactics.ToString());
                        break;
                    case "Guts":
                        gutsSkillValue.SetText(pilot.SkillGuts.ToString());
                        break;
                }
            }
            nameText.SetText(pilot.Description.Callsign);
        }

        private void RequestRender()
        {
        }

        private void OnDestroy()
        {
            // Releases the texture reference when the panel is destroyed.
            portraitPreviewImage.texture = null;
        }
    }
}
