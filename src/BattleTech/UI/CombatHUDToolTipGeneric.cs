/*
 * Drives one shared combat HUD tooltip panel through a timed state machine. A hover element calls
 * SetNewToolTipHovering to fill the description, modifier, buff, debuff, extra-info and weapon
 * texts and mark the tooltip hovered. Update then advances the state each frame on unscaled time,
 * so a changed time scale does not change the delays. The panel appears after TimeToShow, and its
 * buff and debuff rows are revealed gradually once TimeToExpand has passed. StopHovering and
 * ResetToolTip act only for the element that last set the tooltip, and the panel stays up while
 * either that element or the panel itself is under the pointer.
 */
using System.Collections.Generic;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BattleTech.UI{
    public class CombatHUDToolTipGeneric : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler{

        public GameObject Representation;
        public LocalizableText BasicDescription;
        public LocalizableText BasicModifier;
        /// <summary>
        /// Buffs and Debuffs are fixed pools of text slots, and each slot's parent object is what
        /// is shown or hidden; caller entries beyond the pool size are never displayed.
        /// </summary>
        public List<LocalizableText> Buffs = new List<LocalizableText>();
        public List<LocalizableText> Debuffs = new List<LocalizableText>();
        /// <summary>
        /// Shown together as soon as at least one buff or debuff row is revealed, and hidden when
        /// none is.
        /// </summary>
        public List<GameObject> DetailElements = new List<GameObject>();
        public GameObject ExtraInfo;
        public List<LocalizableText> ExtraInfoBits = new List<LocalizableText>();

        /// <summary>
        /// Toggled as a group, and shown only when exactly three weapon strings are supplied.
        /// </summary>
        public GameObject[] weaponExtraHolders;
        public LocalizableText modelNameText;
        public LocalizableText makeText;
        public LocalizableText rangeText;

        /// <summary>
        /// Delays in seconds: hover to panel, panel to expansion start, and the length of the row
        /// reveal; values below 0.0001 are treated as zero and skip that stage.
        /// </summary>
        public float TimeToShow = 1f;
        public float TimeToExpand = 3f;
        public float TimeExpanding = 0.5f;
        public float TimeToHide;

        private int numBuffsToShow { get; set; }
        private int numDebuffsToShow { get; set; }
        /// <summary>
        /// Decides whether Shown animates through Expanding or jumps straight to Expanded; an
        /// active ExtraInfo block counts even with no buffs or debuffs.
        /// </summary>
        private bool HasAnythingToShow { get{return numBuffsToShow > 0 || numDebuffsToShow > 0 || ExtraInfo.gameObject.activeSelf;} }

        private MonoBehaviour sourceObject { get; set; }
        private ToolTipState state { get; set; }
        private float timeInCurrentState { get; set; }
        private bool isHovered { get; set; }
        /// <summary>
        /// Set by pointer events on the panel itself, so moving the pointer from the element onto
        /// the tooltip keeps it open.
        /// </summary>
        private bool selfHovered { get; set; }
        /// <summary>
        /// Set by ShowImmediately and cleared on entering Shown, Expanding or Expanded, or by
        /// StopHovering.
        /// </summary>
        private bool forceShown { get; set; }

        public void Init(){
            // force makes the Off side effects run even when the state is already Off, so Init
            // always hides the panel and its rows.
            setState(ToolTipState.Off, true);
        }

        private void Update(){
            // Accumulates time in the current state; setState resets it to zero on every real
            // transition.
            timeInCurrentState += Time.unscaledDeltaTime;
            switch (state){
                case ToolTipState.Off:
                    if (forceShown){
                        setState(ToolTipState.Shown);
                    } else if (isHovered){
                        setState(ToolTipState.Showing);
                    }

                    break;
                case ToolTipState.Showing:
                    if (forceShown){
                        setState(ToolTipState.Shown);
                    } else if ((!isHovered && !selfHovered) || sourceObject == null || !sourceObject.gameObject.activeInHierarchy){
                        setState(ToolTipState.Off);
                    } else if (timeInCurrentState > TimeToShow){
                        // With a zero TimeToExpand the Shown stage is skipped: the tooltip goes
                        // straight to Expanded, or to Expanding if a reveal time is set.
                        if (TimeToExpand < 0.0001f){
                            if (TimeExpanding < 0.0001f){
                                setState(ToolTipState.Expanded);
                            } else{
                                setState(ToolTipState.Expanding);
                            }
                        } else{
                            setState(ToolTipState.Shown);
                        }
                    }

                    break;
                case ToolTipState.Shown:
                    if ((!isHovered && !selfHovered) || !sourceObject.gameObject.activeInHierarchy){
                        setState(ToolTipState.Off);
                    } else if (TimeToExpand < 0.0001f){
                        setState(ToolTipState.Expanded);
                    } else if (timeInCurrentState > TimeToExpand || TimeExpanding < 0.0001f){
                        if (HasAnythingToShow){
                            setState(ToolTipState.Expanding);
                        } else{
                            setState(ToolTipState.Expanded);
                        }
                    }

                    break;
                case ToolTipState.Expanding:
                    if ((!isHovered && !selfHovered) || !sourceObject.gameObject.activeInHierarchy){
                        setState(ToolTipState.Off);
                    } else if (timeInCurrentState > TimeExpanding){
                        setState(ToolTipState.Expanded);
                    }

                    break;
                case ToolTipState.Expanded:
                    if ((!isHovered && !selfHovered) || !sourceObject.gameObject.activeInHierarchy){
                        setState(ToolTipState.Off);
                    }

                    break;
                case ToolTipState.Hiding:
                    // Hovering again during Hiding restarts the invisible Showing delay instead of
                    // waiting for TimeToHide.
                    if (isHovered){
                        setState(ToolTipState.Showing);
                    } else if (timeInCurrentState > TimeToHide){
                        setState(ToolTipState.Off);
                    }

                    break;
            }

            switch (state){
                case ToolTipState.Expanding:
                    // Rows are revealed in proportion to elapsed time, with the cast truncating:
                    // with 4 buffs and 2 debuffs at 0.3 of 0.5 s, timePoint is 0.6 and 4 * 0.6 =
                    // 2.4 gives 2 rows of each list.
                    var timePoint = timeInCurrentState / TimeExpanding;
                    var numElementsNeeded = (int) (Mathf.Max(numBuffsToShow, numDebuffsToShow) * timePoint);
                    ShowExtraElements(numElementsNeeded);
                    break;
            }
        }

        public void ResetToolTip(MonoBehaviour sourceObject){
            // Reference comparison, so only the element that currently owns the tooltip can reset
            // it.
            if (sourceObject == this.sourceObject){
                setState(ToolTipState.Off);
            }
        }

        public void SetNewToolTipHovering(Localize.Text BasicDescription, bool useModifier, int BasicModifier, List<Localize.Text> Buffs, List<Localize.Text> Debuffs, List<Localize.Text> extraBits, List<Localize.Text> weaponBits, MonoBehaviour sourceObject){
            this.sourceObject = sourceObject;
            this.BasicDescription.SetText(BasicDescription);
            if (useModifier){
                // The format gives "+3" for 3, "-2" for -2 and "+0" for zero, because zero uses
                // the first section.
                this.BasicModifier.SetText(BasicModifier.ToString("+0;-#"));
                // A positive modifier gets the debuff colour; zero or negative gets the buff
                // colour.
                if (BasicModifier > 0){
                    this.BasicModifier.color = UIManager.Instance.UILookAndColorConstants.DeBuff.color;
                } else{
                    this.BasicModifier.color = UIManager.Instance.UILookAndColorConstants.Buff.color;
                }

                // activeSelf is checked before each SetActive, a pattern repeated throughout, so
                // objects already in the wanted state are left untouched.
                if (!this.BasicModifier.gameObject.activeSelf){
                    this.BasicModifier.gameObject.SetActive(true);
                }
            } else{
                if (this.BasicModifier.gameObject.activeSelf){
                    this.BasicModifier.gameObject.SetActive(false);
                }
            }

            // Slots beyond the caller's list get empty text, which ShowExtraElements treats as
            // hidden; every row starts hidden and is revealed later by the state machine.
            numBuffsToShow = Buffs.Count;
            for (var i = 0; i < this.Buffs.Count; i++){
                if (i >= numBuffsToShow){
                    this.Buffs[i].SetText("");
                } else{
                    this.Buffs[i].SetText(Buffs[i]);
                }

                if (this.Buffs[i].gameObject.transform.parent.gameObject.activeSelf){
                    this.Buffs[i].gameObject.transform.parent.gameObject.SetActive(false);
                }
            }

            if (this.Buffs[this.Buffs.Count - 1].gameObject.transform.parent.gameObject.activeSelf){
                this.Buffs[this.Buffs.Count - 1].gameObject.transform.parent.gameObject.SetActive(false);
            }

            numDebuffsToShow = Debuffs.Count;
            for (var i = 0; i < this.Debuffs.Count; i++){
                if (i >= numDebuffsToShow){
                    this.Debuffs[i].SetText("");
                } else{
                    this.Debuffs[i].SetText(Debuffs[i]);
                }

                if (this.Debuffs[i].gameObject.transform.parent.gameObject.activeSelf){
                    this.Debuffs[i].gameObject.transform.parent.gameObject.SetActive(false);
                }
            }

            if (this.Debuffs[this.Debuffs.Count - 1].gameObject.transform.parent.gameObject.activeSelf){
                this.Debuffs[this.Debuffs.Count - 1].gameObject.transform.parent.gameObject.SetActive(false);
            }

            // Each extra-info slot is shown only when a non-null, non-empty string exists at the
            // same index, so a short list hides the remaining slots.
            if (extraBits == null || extraBits.Count == 0){
                if (ExtraInfo != null){
                    ExtraInfo.gameObject.SetActive(false);
                }
            } else{
                for (var i = 0; i < ExtraInfoBits.Count; i++){
                    if (i >= extraBits.Count || extraBits[i] == null || string.IsNullOrEmpty(extraBits[i].ToString(true))){
                        ExtraInfoBits[i].gameObject.SetActive(false);
                    } else{
                        ExtraInfoBits[i].SetText(extraBits[i]);

                        ExtraInfoBits[i].gameObject.SetActive(true);
                    }
                }

                ExtraInfo.gameObject.SetActive(true);
            }

            // Anything other than exactly three entries hides the weapon block; the order is make,
            // model name, then range.
            if (weaponBits == null || weaponBits.Count != 3){
                ShowWeaponInfo(false);
            } else{
                makeText.SetText(weaponBits[0]);
                modelNameText.SetText(weaponBits[1]);
                rangeText.SetText(weaponBits[2]);

                ShowWeaponInfo(true);
            }

            // Resetting to Off makes each new hover restart the show delay, even if the previous
            // tooltip was expanded; with isHovered set, the next Update moves to Showing.
            setState(ToolTipState.Off);
            isHovered = true;
        }

        private void ShowWeaponInfo(bool show){
            for (var i = 0; i < weaponExtraHolders.Length; i++){
                if (weaponExtraHolders[i].activeSelf != show){
                    weaponExtraHolders[i].SetActive(show);
                }
            }
        }

        /// <summary>
        /// Reference check so an exit event from a previous element does not close the tooltip now
        /// owned by another.
        /// </summary>
        public void StopHovering(MonoBehaviour sourceObject){
            if (this.sourceObject == sourceObject){
                isHovered = false;
                forceShown = false;
            }
        }

        public void ShowImmediately(){
            // Update picks this up: from Off or Showing the tooltip jumps to Shown, then expands
            // on the normal timing.
            forceShown = true;
        }

        private void setState(ToolTipState newState, bool force = false){
            // Repeating the current state is ignored so per-frame calls do not keep resetting
            // timeInCurrentState.
            if (!force && state == newState){
                return;
            }

            state = newState;
            timeInCurrentState = 0f;
            switch (newState){
                // Showing is the invisible delay phase, so it hides the panel and rows exactly as
                // Off does.
                case ToolTipState.Off:
                case ToolTipState.Showing:
                    HideExtraElements();
                    if (Representation.activeSelf){
                        Representation.SetActive(false);
                    }

                    break;
                case ToolTipState.Shown:
                // The panel appears without rows; during Expanding, Update reveals them over time.
                case ToolTipState.Expanding:
                    if (!Representation.activeSelf){
                        Representation.SetActive(true);
                    }

                    forceShown = false;
                    break;
                case ToolTipState.Expanded:
                    if (!Representation.activeSelf){
                        Representation.SetActive(true);
                    }

                    // Reveals every row at once, as many as the longer of the two lists.
                    ShowExtraElements(Mathf.Max(numBuffsToShow, numDebuffsToShow));
                    forceShown = false;
                    break;
            }
        }

        private void HideExtraElements(){
            for (var i = 0; i < Buffs.Count; i++){
                if (Buffs[i].gameObject.transform.parent.gameObject.activeSelf){
                    Buffs[i].gameObject.transform.parent.gameObject.SetActive(false);
                }
            }

            for (var i = 0; i < Debuffs.Count; i++){
                if (Debuffs[i].gameObject.transform.parent.gameObject.activeSelf){
                    Debuffs[i].gameObject.transform.parent.gameObject.SetActive(false);
                }
            }

            ShowDetailElements(false);
        }

        private void ShowExtraElements(int count){
            for (var i = 0; i < Buffs.Count; i++){
                // A row is shown only within count and with non-empty text, so cleared slots stay
                // hidden even when count covers them.
                if (i < count && !string.IsNullOrEmpty(Buffs[i].text)){
                    if (!Buffs[i].gameObject.transform.parent.gameObject.activeSelf){
                        Buffs[i].gameObject.transform.parent.gameObject.SetActive(true);
                    }
                } else{
                    if (Buffs[i].gameObject.transform.parent.gameObject.activeSelf){
                        Buffs[i].gameObject.transform.parent.gameObject.SetActive(false);
                    }
                }
            }

            for (var i = 0; i < Debuffs.Count; i++){
                if (i < count && !string.IsNullOrEmpty(Debuffs[i].text)){
                    if (!Debuffs[i].gameObject.transform.parent.gameObject.activeSelf){
                        Debuffs[i].gameObject.transform.parent.gameObject.SetActive(true);
                    }
                } else{
                    if (Debuffs[i].gameObject.transform.parent.gameObject.activeSelf){
                        Debuffs[i].gameObject.transform.parent.gameObject.SetActive(false);
                    }
                }
            }

            if (count > 0){
                ShowDetailElements(true);
            } else{
                ShowDetailElements(false);
            }
        }

        private void ShowDetailElements(bool isShown){
            if (isShown){
                for (var i = 0; i < DetailElements.Count; i++){
                    if (!DetailElements[i].activeSelf){
                        DetailElements[i].SetActive(true);
                    }
                }
            } else{
                for (var i = 0; i < DetailElements.Count; i++){
                    if (DetailElements[i].activeSelf){
                        DetailElements[i].SetActive(false);
                    }
                }
            }
        }

        public void OnPointerEnter(PointerEventData eventData){
            // Pointer events on the panel itself feed selfHovered, which every close check
            // consults alongside isHovered.
            selfHovered = true;
        }

        public void OnPointerExit(PointerEventData eventData){
            selfHovered = false;
        }

        private enum ToolTipState{
            None,
            Off,
            Showing,
            Shown,
            Expanding,
            Expanded,
            Hiding
        }
    }
}
