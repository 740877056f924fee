/*
 * Shows one MechWarrior entry: callsign, portrait, four skill bars and up to four ability icons.
 * Init resets everything to the empty placeholder, then fills it when a PilotDef is given. Each
 * skill is coloured through SetStat, and the icon slots are filled with abilities marked for tray
 * display. SetRandomOverlay masks the entry, and restores it by running Init again with the stored
 * arguments. Hovering inside a selection list asks the LanceConfigurator for details, and a click
 * hands the slot to the callback set in Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BattleTech.UI.TMProWrapper;
using UnityEngine.UI;
using SVGImporter;

namespace BattleTech.UI
{
    public class LanceMechWarriorSlot : MonoBehaviour, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler, UnityEngine.EventSystems.IPointerClickHandler
    {
        public const string RANDOM_MW_SPRITE = "random_pilot";

        [SerializeField] LocalizableText pilotCallsign;
        [SerializeField] Image pilotImage;
        /// <summary>
        /// Either empty or holding at least four bars, because indices 0 to 3 are written whenever
        /// the list has entries.
        /// </summary>
        [SerializeField] List<LanceStat> pilotStats;
        /// <summary>
        /// Needs at least four entries, because Clear disables indices 0 to 3 every time it runs.
        /// </summary>
        [SerializeField] List<SVGImage> abilityList;
        [SerializeField] GameObject selectedFrame;
        [SerializeField] GameObject favoriteIcon;

        private OnMechWarriorSlotSelected onPilotSelectedCB;
        private LanceConfigurator LC;

        private PilotDef curPilot;
        public bool isFavorite;
        private bool inSelectionList;

        public PilotDef Pilot
        {
            get
            {
                return this.curPilot;
            }
        }

        public void Init(PilotDef pilot, LanceConfigurator LC, bool inSelectionList, bool isFavorite, OnMechWarriorSlotSelected pilotCB = null)
        {
            this.LC = LC;
            this.curPilot = pilot;
            this.inSelectionList = inSelectionList;
            this.isFavorite = isFavorite;

            // The favourite icon and the callback are set before the null check, so an empty slot
            // still reports clicks.
            this.favoriteIcon.SetActive(this.isFavorite);

            this.onPilotSelectedCB = pilotCB;


            this.Clear();

            if (this.curPilot == null)
            {
                return;
            }

            this.pilotCallsign.SetText(pilot.Description.DisplayName);
            this.pilotImage.sprite = LC.dataManager.SpriteCache.GetSprite(pilot.Description.Icon);

            // An empty pilotStats list skips the stat bars entirely.
            if(this.pilotStats.Count > 0)
            {
                this.SetStat(this.pilotStats[0], "GUN", this.curPilot.SkillGunnery);
                this.SetStat(this.pilotStats[1], "PIL", this.curPilot.SkillPiloting);
                this.SetStat(this.pilotStats[2], "GUT", this.curPilot.SkillGuts);
                this.SetStat(this.pilotStats[3], "TAC", this.curPilot.SkillTactics);
            }

            // Clear has already disabled all four icons, so a pilot with no abilities shows none.
            if (pilot.AbilityDefs == null)
            {
                return;
            }

            int count = 0;
            int abilityID = 0;
            // Fills the four icon slots in order from abilities shown in the tray, skipping null
            // entries and abilities with other display settings. Slots left over once the list
            // runs out are disabled. Example: abilities X (shown), Y (hidden), Z (shown) put X and
            // Z in slots 0 and 1 and disable slots 2 and 3.
            while (count < 4)
            {
                while(abilityID < pilot.AbilityDefs.Count && (pilot.AbilityDefs[abilityID] == null || pilot.AbilityDefs[abilityID].DisplayParams != AbilityDef.DisplayParameters.ShowInMWTRay))
                {
                    abilityID++;
                }
                if(abilityID >= pilot.AbilityDefs.Count)
                {
                    this.abilityList[count].enabled = false;
                }
                else
                {
                    this.abilityList[count].enabled = true;
                    this.abilityList[count].vectorGraphics = LC.dataManager.SVGCache.GetAsset(pilot.AbilityDefs[abilityID].Description.Icon);
                }
                // Steps past the ability just used. Once the index passes the end it stays past,
                // so every later slot is disabled.
                abilityID++;
                count++;
            }
        }

        private void Clear()
        {
            // Every stat is reset to 0, so all four bars show red.
            this.pilotCallsign.SetText("NO MECHWARRIOR");
            this.pilotImage.sprite = null;

            if (this.pilotStats.Count > 0)
            {
                this.SetStat(this.pilotStats[0], "GUN", 0);
                this.SetStat(this.pilotStats[1], "PIL", 0);
                this.SetStat(this.pilotStats[2], "GUT", 0);
                this.SetStat(this.pilotStats[3], "TAC", 0);
            }

            for (int i = 0; i < 4; i++)
            {
                this.abilityList[i].enabled = false;
            }
        }

        /// <summary>
        /// Restoring runs Init again with the stored pilot, flags and callback, which redraws the
        /// real stats and icons.
        /// </summary>
        public void SetRandomOverlay(bool isRandom)
        {
            if(isRandom)
            {
                this.pilotCallsign.SetText("??? MECHWARRIOR");
                this.pilotImage.sprite = LC.dataManager.SpriteCache.GetSprite(RANDOM_MW_SPRITE);

                if (this.pilotStats.Count > 0)
                {
                    this.SetStat(this.pilotStats[0], "GUN", 0);
                    this.SetStat(this.pilotStats[1], "PIL", 0);
                    this.SetStat(this.pilotStats[2], "GUT", 0);
                    this.SetStat(this.pilotStats[3], "TAC", 0);
                }

                for (int i = 0; i < 4; i++)
                {
                    this.abilityList[i].enabled = false;
                }
            }
            else
            {
                this.Init(curPilot, this.LC, this.inSelectionList, this.isFavorite, this.onPilotSelectedCB);
            }
        }

        /// <summary>
        /// Colours by threshold: below 5 is red, above 7 is gold, and 5 to 7 is white. So 4, 5, 7
        /// and 8 give red, white, white and gold. The value goes to SetValue with the fixed bounds
        /// 0 and 10.
        /// </summary>
        private void SetStat(LanceStat statItem, string statLabel, int statValue)
        {
            statItem.SetText(statLabel, string.Format("{0}", statValue));
            UIColor statColor = UIColor.White;
            if (statValue < 5)
            {
                statColor = UIColor.Red;
            }
            else if (statValue > 7)
            {
                statColor = UIColor.Gold;
            }
            else
            {
                statColor = UIColor.White;
            }
            statItem.SetValue(0, 10, statValue, statColor);
            statItem.SetTextColor(UIColor.White, statColor);
        }

        public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if(this.inSelectionList)
            {
                // show pilot details
                LC.ShowPilotDetails(this.curPilot);
            }
        }

        public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // nop
        }

        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData data)
        {
            this.OnPilotButtonClick();
        }

        /// <summary>
        /// Only toggles the frame; no selected state is stored.
        /// </summary>
        public void SetPilotSelected(bool isSelected)
        {
            this.selectedFrame.SetActive(isSelected);
        }

        /// <summary>
        /// Does nothing when Init was given no callback.
        /// </summary>
        private void OnPilotButtonClick()
        {
            // update the selection
            if (this.onPilotSelectedCB != null)
            {
                this.onPilotSelectedCB(this);
            }
        }

        /// <summary>
        /// Drops the portrait reference when the slot is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            this.pilotImage.sprite = null;
        }
    }
}
