/*
 * A flyout menu entry that remembers its parent SGNavigationButton and a DropshipMenuType. When
 * clicked, it hands that menu id to the parent's FlyoutClicked. SetData sets the label, marks the
 * entry usable and replaces any earlier click listeners, so calling it again does not stack
 * handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;   
using System;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    public class SGNavFlyoutButton : HBSDOTweenButton
    {
        private DropshipMenuType MenuID;
        private SGNavigationButton parentButton;

        // Usable state
        private bool canUse = false;
        public bool CanUse => canUse;

        // UI References
        [SerializeField] private LocalizableText textField;  

        public void SetData(SGNavigationButton parent, String text, DropshipMenuType menu)
        {
            MenuID = menu;
            parentButton = parent;
            textField.SetText(text);
            canUse = true;

            this.OnClicked.RemoveAllListeners();
            this.OnClicked.AddListener(OnClick);
        }

        public void OnClick()
        {
            // parentButton is assigned only in SetData, so SetData must run before a click.
            parentButton.FlyoutClicked(MenuID);
        }

        public void SetCanUse(bool useable)
        {
            canUse = useable;
        }

    }
}
