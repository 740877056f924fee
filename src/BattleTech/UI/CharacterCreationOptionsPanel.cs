/*
 * Drives a fixed row of answer buttons for one character-creation background question.
 * SetupButtons wires each button to report "option1", "option2" and so on to a parent module.
 * SetOptions places each answer on the button given by its background's UIOrdering, and GetOption
 * maps a zero-based button index back to the stored BackgroundDef. ClearOptions runs when the
 * module joins the hierarchy and before every SetOptions, so answers from an earlier question do
 * not stay visible.
 */
using UnityEngine;
using UnityEngine.UI;
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using System;
using System.Collections.Generic;
using Localize;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace BattleTech.UI
{
    public class CharacterCreationOptionsPanel : UIModule
    {
        [Serializable]
        public class OptionButton
        {
            public ZENVORIAButton button;

            private LocalizableText _text;
            public LocalizableText text
            {
                get
                {
                    // Found also while the button is hidden, as ClearOptions hides it before clearing its text.
                    if (!_text)
                        _text = button.GetComponentInChildren<LocalizableText>(true);
                    return _text;
                }
            }

            /// <summary>
            /// The background this button stands for; null while the button is cleared.
            /// </summary>
            public BackgroundDef result;
        }

        public OptionButton[] buttons;

        public DataManager dataManager { get; set; }

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();

            ClearOptions();
        }

        public void SetupButtons(UIModule parent)
        {
            for (int i = 0; i < buttons.Length; ++i)
            {
                // Copied on each iteration so every listener keeps its own 1-based number; button
                // 0 sends "option1".
                int temp = i+1;
                buttons[i].button.OnClicked.AddListener(delegate ()
                {
                    parent.ReceiveButtonPress("option" + temp);
                });
            }
        }

        public void ClearOptions()
        {
            for (int i = 0; i < buttons.Length; ++i)
            {
                OptionButton b = buttons[i];
                b.button.gameObject.SetActive(false);
                b.text.SetText("");
                b.result = null;
            }
        }

        public void AddOption(int index, string optionText, BackgroundDef bkgDef)
        {
            // An index at or past the button count is ignored, so that option is simply not shown.
            if (index < buttons.Length)
            {
                OptionButton b = buttons[index];
                b.button.gameObject.SetActive(true);
                b.text.SetText(optionText);
                b.result = bkgDef;
            }
        }

        public void SetOptions(IEnumerable<BackgroundQuestionOption> choices)
        {
            ClearOptions();
            foreach (BackgroundQuestionOption option in choices)
            {
                // Placement follows UIOrdering, not enumeration order. Two options with the same
                // ordering land on one button, and the later one wins.
                AddOption(option.bgDef.UIOrdering, option.text, option.bgDef);
            }
        }

        public BackgroundDef GetOption(int optionNum)
        {
            // Zero-based, unlike the "optionN" messages. An out-of-range index or a cleared slot
            // gives null.
            if (optionNum < 0 || optionNum >= buttons.Length)
                return null;
            return buttons[optionNum].result;
        }

        public void SelectOption(int optionNum)
        {
            for (int i = 0; i < buttons.Length; ++i)
            {
                // Only the chosen button stays enabled, and an index outside the array disables
                // every button.
                buttons[i].button.SetState(i == optionNum ? ButtonState.Enabled : ButtonState.Disabled, false);
            }
            // The tooltip is cleared after the selection is applied.
            ZENVORIA.LazySingletonBehavior<BattleTech.UI.Tooltips.TooltipManager>.Instance.ClearTooltip();
        }
    }
}
