/*
 * Displays one mech-and-pilot slot of a skirmish lance, with the mech's name, chassis, weight
 * class and cost, the pilot's portrait and name, and rank pips. Clicks are reported to a parent
 * IDetailSelectable. Init fills the slot for one of three states and subscribes to the parent's
 * ReadyStatusChange, which locks or unlocks the buttons. OnDestroy removes the button and parent
 * listeners. The mech button asks the parent to select this entry, and the clear button re-inits
 * the slot without a mech and then tells the parent through OnEntryUpdate.
 */
using BattleTech.UI.TMProWrapper;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_SK_MechSlot")]
    public class SkirmishMechEntry : MonoBehaviour
    {
        public enum EntryStatus
        {
            Filled,
            Unfilled,
            Unavailable
        }
        [SerializeField] private LocalizableText mechName;
        [SerializeField] private LocalizableText chassisText;
        [SerializeField] private LocalizableText mechWeightText;
        [SerializeField] private LocalizableText mechValueText;
        [SerializeField] private Image pilotImage;
        [SerializeField] private LocalizableText pilotName;
        [SerializeField] private List<GameObject> pilotRankList;
        [SerializeField] private HBSDOTweenButton mechButton;
        [SerializeField] private HBSDOTweenButton pilotButton;
        [SerializeField] private HBSDOTweenButton clearButton;
        [SerializeField] private GameObject overlayButton;
        
        IDetailSelectable listParent;
        public MechDef curMechDef;
        public PilotDef curPilotDef;
        public bool isPlayer;
        /// <summary>
        /// Number of rank pips currently shown.
        /// </summary>
        private int pilotRank = 0;

        public int PilotRank
        {
            set
            {
                // Values from 0 to the pip count are accepted and anything else is ignored: with
                // five pips, 3 lights pips 0 to 2, while 6 or -1 leaves the rank unchanged.
                if (value < 0 || value > pilotRankList.Count)
                {
                    return;
                }
                pilotRank = value;
                for (int i = 0; i < pilotRankList.Count; i++)
                {
                    pilotRankList[i].SetActive(i < value);
                }
            }
            get => pilotRank;
        }
        
        /// <summary>
        /// Button listeners are added once per object and removed again in OnDestroy.
        /// </summary>
        private void Awake()
        {
            mechButton.OnClicked.AddListener(OnMechButtonClick);
            pilotButton.OnClicked.AddListener(OnPilotButtonClick);
            clearButton.OnClicked.AddListener(OnClearButtonClick);
        }

        void OnDestroy()
        {
            pilotImage.sprite = null;
            mechButton.OnClicked.RemoveListener(OnMechButtonClick);
            pilotButton.OnClicked.RemoveListener(OnPilotButtonClick);
            clearButton.OnClicked.RemoveListener(OnClearButtonClick);

            // listParent is set only by Init, so an entry that was never initialized has no parent
            // listener to remove.
            if (listParent != null)
            {
                listParent.ReadyStatusChange.RemoveListener(OnReadyStatusChange);
            }
        }
        
        /// <summary>
        /// curMechDef takes def in every state, including Unavailable, where the mech is shown as
        /// "???". Filled also needs a non-null def, otherwise the slot shows the select-mech
        /// placeholder.
        /// </summary>
        public void Init(MechDef def, PilotDef pilotDef, IDetailSelectable parent, EntryStatus status = EntryStatus.Filled)
        {
            parent.ReadyStatusChange.AddListener(OnReadyStatusChange);
            curMechDef = def;
            switch (status)
            {
                case EntryStatus.Unavailable:
                    mechName.SetText("???");
                    chassisText.SetText("???");
                    mechWeightText.SetText("???");
                    mechValueText.SetText("???");
                    // The overlay is shown only for unavailable slots, and the clear button's
                    // container is hidden.
                    overlayButton.gameObject.SetActive(true);
                    clearButton.SetState(ButtonState.Unavailable, false);
                    clearButton.transform.parent.gameObject.SetActive(false);
                    break;
                default:
                {
                    if (status == EntryStatus.Filled && def != null)
                    {
                        mechName.SetText(def.Description.Name);
                        chassisText.SetText(def.Chassis.Description.Name);
                        mechWeightText.SetText(def.Chassis.weightClass.ToString());
                        // The two commas scale the value by a million, so a cost of 4,250,000
                        // shows as "4.25M".
                        mechValueText.SetText("{0:0,,.00}M", def.Description.Cost);
                        clearButton.transform.parent.gameObject.SetActive(true);
                        clearButton.SetState(ButtonState.Enabled, false);
                        overlayButton.gameObject.SetActive(false);
                    }
                    else
                    {
                        mechName.SetText("<SELECT MECH>");
                        chassisText.SetText("");
                        mechWeightText.SetText("");
                        mechValueText.SetText("");
                        clearButton.SetState(ButtonState.Unavailable, false);
                        overlayButton.gameObject.SetActive(false);
                        clearButton.transform.parent.gameObject.SetActive(false);
                    }

                    break;
                }
            }


            curPilotDef = pilotDef;
            // A null pilot leaves the previous portrait and name on screen.
            if (pilotDef != null)
            {
                pilotImage.sprite = UnityGameInstance.Instance.Game.DataManager.SpriteCache.GetSprite(pilotDef.Description.Icon);
                pilotName.SetText(pilotDef.Description.Name);
            }
            
            listParent = parent;
            // The pilot button always ends up unavailable after Init, until a ready-status change
            // enables it.
            pilotButton.SetState(ButtonState.Unavailable, false);
        }

        private void OnReadyStatusChange(bool isReady)
        {
            // While the parent is ready, every button is locked, and each is enabled again when
            // readiness drops.
            if (isReady)
            {
                clearButton.SetState(ButtonState.Unavailable, false);
                mechButton.SetState(ButtonState.Unavailable, false);
                pilotButton.SetState(ButtonState.Unavailable, false);
            }
            else
            {
                clearButton.SetState(ButtonState.Enabled, false);
                mechButton.SetState(ButtonState.Enabled, false);
                pilotButton.SetState(ButtonState.Enabled, false);
            }
        }
        
        public bool IsValid()
        {
            // A slot counts only when both a mech and a pilot are assigned.
            return curMechDef != null && curPilotDef != null;
        }
        
        void OnClearButtonClick()
        {
            // Keeps the pilot and drops the mech. With the default Filled status and a null def,
            // Init takes the placeholder branch.
            Init(null, curPilotDef, listParent);
            listParent.OnEntryUpdate();
        }

        void OnMechButtonClick()
        {
            listParent.OnEntrySelected(this);
        }

        void OnPilotButtonClick()
        {
        }
    }
}
