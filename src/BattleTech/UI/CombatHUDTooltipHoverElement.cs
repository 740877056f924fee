/*
 * Attaches to a HUD element and feeds its texts into a shared tooltip when hovered. Init picks the
 * tooltip module by Orientation: Up, Down, or an in-world module for elements on the UI_InWorld
 * layer. Until Init sets ToolTip, hovering does nothing. On pointer enter the tooltip is placed at
 * DisplayPosition, or at the element, plus DisplayOffset, and is given the strings; without a
 * DisplayPosition, Update makes it follow the mouse. Pointer exit stops hovering, and a right
 * click skips the show delay.
 */
using BattleTech.UI.TMProWrapper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BattleTech.UI {
    public class CombatHUDTooltipHoverElement : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler,IPointerClickHandler
    {

        public enum ToolTipOrientation
        {
            None,
            Up,
            Down
        };
        
        public ToolTipOrientation Orientation;

        public Localize.Text BasicString;

        public bool UseModifier;
        public int BasicModifierInt;

        public List<Localize.Text> BuffStrings;
        public List<Localize.Text> DebuffStrings;
        public List<Localize.Text> ExtraStrings { get; set; }
        public List<Localize.Text> WeaponStrings { get; set; }

        public GameObject DisplayPosition;
        public Vector3 DisplayOffset;

        public CombatHUDToolTipGeneric ToolTip { get; private set; }

        private bool isHovered;
        /// <summary>
        /// World-space offset added to the mouse position while the tooltip follows the cursor.
        /// </summary>
        private Vector3 dynamicOffset = new Vector3(150.0f,50.0f, 0.0f);
        
        public void Init(CombatHUD HUD)
        {
            
            switch (Orientation)
            {
                case ToolTipOrientation.Up:
                    CombatHUDToolTipUp toolTipUp = UIManager.Instance.GetOrCreateUIModule<CombatHUDToolTipUp>("CombatHUDToolTips", true);
                    toolTipUp.transform.SetAsLastSibling();
                    // Moving the module to the last sibling draws it above earlier siblings; the
                    // resulting index is stored in SiblingIndex.
                    toolTipUp.SiblingIndex = toolTipUp.transform.GetSiblingIndex();
                    ToolTip = toolTipUp.GenericToolTip;
                    break;
                case ToolTipOrientation.Down:
                    CombatHUDToolTipDown toolTipDown = UIManager.Instance.GetOrCreateUIModule<CombatHUDToolTipDown>("CombatHUDToolTips", true);
                    toolTipDown.transform.SetAsLastSibling();
                    toolTipDown.SiblingIndex = toolTipDown.transform.GetSiblingIndex();
                    ToolTip = toolTipDown.GenericToolTip;
                    break;
                default:
                    // Tooltips on elements in the "UI_InWorld" layer need the module
                    // loaded as an in-world UI module.
                    if (gameObject.layer == LayerMask.NameToLayer("UI_InWorld"))
                    {
                        CombatHUDToolTipDownInWorld toolTipUnknown = UIManager.Instance.GetOrCreateInWorldModule<CombatHUDToolTipDownInWorld>("", false);
                        toolTipUnknown.transform.SetAsLastSibling();
                        toolTipUnknown.SiblingIndex = toolTipUnknown.transform.GetSiblingIndex();
                        ToolTip = toolTipUnknown.GenericToolTip;
                    }
                    else
                    {
                        Debug.LogWarning("Tooltip on " + gameObject.name + " has no orientation!");
                        // Returning here leaves ToolTip null and the lists unset, so pointer enter
                        // returns early for this element.
                        return;
                    }
                    break;
            }
            
            
            // SetNewToolTipHovering reads Count on both lists, so missing lists are replaced with
            // empty ones.
            if (BuffStrings == null) {
                BuffStrings = new List<Localize.Text>();
            }


            if (DebuffStrings == null) {
                DebuffStrings = new List<Localize.Text>();
            }

            isHovered = false;
                
            ToolTip.Init();
        }

        private void Update()
        {
            if (isHovered && DisplayPosition == null)
            {
                // Follows the mouse only while hovered and with no fixed anchor; z is zeroed so
                // the tooltip stays in the UI plane.
                Vector3 mousePos = UIManager.Instance.MainUICamera.ScreenToWorldPoint(Input.mousePosition) + dynamicOffset;
                mousePos.z = 0f;
                ToolTip.transform.position = mousePos;
            }
        }

        public void OnPointerEnter(PointerEventData eventData) {
            // Nothing to show when the basic text is empty and there are no extra strings.
            if (string.IsNullOrEmpty(BasicString.ToString(true)) && (ExtraStrings == null || ExtraStrings.Count == 0)) {
                return;
            }


            if (ToolTip == null || !UIManager.Instance.ToggleUINode || !gameObject.activeInHierarchy) {
                return;
            }


            isHovered = true;
            
            if (DisplayPosition != null) {
                ToolTip.transform.position = DisplayPosition.transform.position;
            } else {
                ToolTip.transform.position = transform.position;
            }

            // DisplayOffset is applied on top of whichever base position was chosen.
            ToolTip.transform.position += DisplayOffset;

            ToolTip.SetNewToolTipHovering(BasicString, UseModifier, BasicModifierInt, BuffStrings, DebuffStrings, ExtraStrings, WeaponStrings, this);
            // Moved to the last sibling so the tooltip draws above its siblings.
            ToolTip.transform.SetAsLastSibling();
        }

        public void ResetToolTip() {
            ToolTip.ResetToolTip(this);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            isHovered = false;

            if (ToolTip != null) {
                ToolTip.StopHovering(this);
            }
        }

        public void OnPointerClick(PointerEventData eventData) {
            if (string.IsNullOrEmpty(BasicString.ToString(true))) {
                return;
            }

            // Only a right click forces the tooltip, and only once Init has found one.
            if (eventData.button == PointerEventData.InputButton.Right && ToolTip != null) {
                ToolTip.ShowImmediately();
            }
        }
    }
}
