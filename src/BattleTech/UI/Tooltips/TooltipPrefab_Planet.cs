/*
 * Fills a star-system tooltip from a StarSystem: owner and system names, a visited marker,
 * population and climate read from tags, description text, an optional reputation icon and a
 * planet image chosen by tag. GetPlanetPop and GetClimateId return the first tag that contains the
 * matching identifier, and SetData cuts the identifier's length off the front for display. The
 * planet sprite comes from the data manager's sprite cache, under a key built from the planet type
 * found in the system def's tags.
 */
using System;
using System.Collections.Generic;
using BattleTech.UI.TMProWrapper;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;

// .NET's System and BT's BattleTech.Localize.LocalizableName conflict, so we have to use DESC here
using DESC = BattleTech.UI.TMProWrapper.LocalizableText;

namespace BattleTech.UI.Tooltips
{
    public class TooltipPrefab_Planet : TooltipPrefab
    {
        public const string CLIMATE_TAG_IDENTIFIER = "planet_climate_";
        public const string POPULATION_TAG_IDENTIFIER = "planet_pop_";

        [SerializeField] private DESC Owner;
        [SerializeField] private DESC Name;
        [SerializeField] private DESC Population;
        [SerializeField] private DESC Climate;
        [SerializeField] private DESC Description;
        [SerializeField] private DESC VisitedText;
        [SerializeField] private Image PlanetImage;
        [SerializeField] private SVGImage SVGImage;
        [SerializeField] private SGReputationRatingIcon RepIcon;

        private SimGameState sim => UnityGameInstance.BattleTechGame.Simulation;

        public override bool SetData(object data)
        {
            // A null argument casts to null and returns false. Any other object that is not a
            // StarSystem throws InvalidCastException.
            StarSystem starSystem = (StarSystem)data;
            if (starSystem == null) return false;

            Owner.SetText(starSystem.OwnerDef.Name);
            Name.SetText(starSystem.Name);

            if (sim.SystemBeenVisited(starSystem))
                VisitedText.SetText("VISITED");
            else
                VisitedText.SetText("");

            var displayString = GetPlanetPop(starSystem);
            // Remove(0, Length) drops the first characters of the tag, so "planet_pop_large"
            // displays as "large". When no tag matches, the field gets an empty string.
            displayString = displayString == null ? "" : displayString.Remove(0, POPULATION_TAG_IDENTIFIER.Length);
            Population.SetText(displayString);

            displayString = GetClimateId(starSystem);
            displayString = displayString == null ? "" : displayString.Remove(0, CLIMATE_TAG_IDENTIFIER.Length);
            Climate.SetText(displayString);

            Description.SetText(starSystem.Def.Description.Details);
            
            // The reputation icon is shown only when a simulation exists and the owner gains
            // reputation; otherwise it is hidden.
            if (sim != null && starSystem.OwnerValue.DoesGainReputation)
            {
                RepIcon.gameObject.SetActive(true);
                RepIcon.InitData(starSystem.OwnerValue, UnityGameInstance.BattleTechGame.Simulation, true);
            }
            else
            {
                RepIcon.gameObject.SetActive(false);
            }

            // SVGImage is disabled only when a PlanetImage is assigned.
            if (PlanetImage != null)
            {
                SetPlanetImage(starSystem.Def);
                SVGImage.enabled = false;
            }

            return true;
        }

        private void SetPlanetImage(StarSystemDef systemDef)
        {
            SimGameSpaceController.PlanetType planetType = SimGameSpaceController.PlanetType.INVALID_UNSET;
            // Stops at the first tag that GetPlanetTypeByTag recognizes. planetType then holds
            // whatever that call wrote through its out argument.
            foreach (string tag in systemDef.Tags)
            {
                if (SimGameSpaceController.GetPlanetTypeByTag(tag, out planetType))
                {
                    break;
                }
            }

            PlanetImage.sprite = GetSprite(planetType);
        }

        private Sprite GetSprite(string planet)
        {
            return UnityGameInstance.BattleTechGame.DataManager.SpriteCache.GetSprite(planet);
        }

        private Sprite GetSprite(SimGameSpaceController.PlanetType planet)
        {
            // Builds the key from the climate prefix plus the enum's name, so each PlanetType
            // value maps to "planet_climate_" followed by that name.
            return GetSprite($"planet_climate_{planet}");
        }

        /// <summary>
        /// Uses Contains rather than a prefix test, so the identifier may appear anywhere in the
        /// tag. The first match in tag order wins, and null means there is no climate tag.
        /// </summary>
        public string GetClimateId(StarSystem starSystem)
        {
            var tags = starSystem.Tags.ToArray();
            foreach (var tag in tags)
            {
                if (tag.Contains(CLIMATE_TAG_IDENTIFIER))
                {
                    return tag;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as GetClimateId, using the population identifier.
        /// </summary>
        public string GetPlanetPop(StarSystem starSystem)
        {
            var tags = starSystem.Tags.ToArray();
            foreach (var tag in tags)
            {
                if (tag.Contains(POPULATION_TAG_IDENTIFIER))
                {
                    return tag;
                }
            }
            return null;
        }
    }
}
