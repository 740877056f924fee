/*
 * A UI row that shows one rebindable action's name and its keyboard and mouse bindings on a set of
 * buttons, and lets the player capture new ones. Pressing a key-bind button starts InControl
 * listening, either to add a binding or to replace the one shown on that button. The capture
 * callback rejects reserved inputs and asks for confirmation before taking an input already bound
 * to another action in BTInput. Update re-reads the bindings and relabels the buttons every frame.
 */
using UnityEngine;
using UnityEngine.Events;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using Localize;
using InControl;
using System.Collections.Generic;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfLstItm_KB_Element")]
    public class KeyBindElement : UIModule
    {
        public LocalizableText actionLabel;
        public ZENVORIAButton[] actionKeyBindButtons;

        private PlayerAction Action;
        private List<BindingSource> actionBindings;

        /// <summary>
        /// Shared by every row and never cleared: each binding's display text is built once from
        /// its Name and then reused.
        /// </summary>
        static Dictionary<BindingSource, Text> cachedBindingNames = new Dictionary<BindingSource, Text>();

        public System.Action onCancel;

        public void Init(PlayerAction playerAction)
        {
            this.Action = playerAction;
            RefreshActionBindings();
            RefreshButtonLabels();
        }

        /// <summary>
        /// Refreshing every frame also catches the end of a capture: once the action stops
        /// listening, any button still shown as selected goes back to enabled.
        /// </summary>
        protected override void Update()
        {
            base.Update();
            RefreshActionBindings();
            RefreshButtonLabels();
            ClearSelectedState();
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);

            // The first button replaces the first key or mouse binding if there is one; otherwise
            // it starts listening to add a binding.
            if (button == "Keybind 1")
            {
                if (actionBindings.Count == 0)
                {
                    Action.ListenForBinding(this.CheckIfPlayerWantsToReplaceKeybinding);
                }
                else if (actionBindings.Count >= 1)
                {
                    var otherBinding = Action.FindBinding(actionBindings[0]);
                    Action.ListenForBindingReplacing(otherBinding, this.CheckIfPlayerWantsToReplaceKeybinding);
                }
            }
            else if (button == "Keybind 2")
            {
                // The second button replaces the second binding only when two exist; with zero or
                // one binding it adds a new one.
                if (actionBindings.Count < 2)
                {
                    Action.ListenForBinding(this.CheckIfPlayerWantsToReplaceKeybinding);
                }
                else if (actionBindings.Count >= 2)
                {
                    var otherBinding = Action.FindBinding(actionBindings[1]);
                    Action.ListenForBindingReplacing(otherBinding, this.CheckIfPlayerWantsToReplaceKeybinding);
                }
            }
        }

        public void StopListeningForBinding()
        {
            Action.StopListeningForBinding();
            for (int i = 0; i < actionKeyBindButtons.Length; i++)
            {
                actionKeyBindButtons[i].SetState(ButtonState.Enabled, false);
            }
            this.ClearSelectedState();
        }

        /// <summary>
        /// bs is the input just pressed and replaceBinding is the binding being replaced, or null
        /// when adding. Returning true lets InControl apply the input, and returning false discards
        /// it.
        /// </summary>
        private bool CheckIfPlayerWantsToReplaceKeybinding(BindingSource bs, BindingSource replaceBinding)
        {
            if (bs.IsReserved)
            {
                this.StopListeningForBinding();
                return false;
            }

            // Searches every action in the BTInput instance for one already holding this input.
            PlayerAction currentlyBoundTo = InputManagerExtended.FindActionBoundto(BTInput.Instance, bs);
            if (currentlyBoundTo == null)
            {
                this.StopListeningForBinding();
                // A free input: listening stops and InControl adds or replaces it.
                return true;
            }
            else if (currentlyBoundTo == Action)
            {
                this.StopListeningForBinding();
                return false;
            }

            // Show popup asking player to confirm
            string warningMessage = Localize.Strings.T("{0} is currently bound to {1}.", GetLocalizedBindingName(bs), currentlyBoundTo.Name);
            // Listening stops here and the callback returns false below, so any change happens
            // only if the player presses Replace.
            Action.StopListeningForBinding();
            
            // Cancel runs onCancel. Replace first takes the input off the other action, then swaps
            // it in for the binding being replaced, or adds it when there was none, and finally
            // ends listening on this row.
            GenericPopupBuilder.Create(GenericPopupType.Warning, warningMessage)
            .AddButton("Cancel", onCancel, true)
            .AddButton("Replace", () =>
            {
                // Remove original binding
                currentlyBoundTo.RemoveBinding(bs);
                // Set new binding
                if (replaceBinding != null)
                {
                    Action.ReplaceBinding(replaceBinding, bs);
                }
                else
                {
                    Action.AddBinding(bs);
                }
                this.StopListeningForBinding();
            })
            .IsNestedPopupWithBuiltInFader()
            .CancelOnEscape()
            .Render();

            return false;
        }

        /// <summary>
        /// Rebuilds the list from scratch in the action's own order, keeping only key and mouse
        /// bindings, so controller bindings never show and button i maps to the i-th such binding.
        /// </summary>
        public void RefreshActionBindings()
        {
            this.actionBindings = new List<BindingSource>();
            for (int i = 0; i < Action.Bindings.Count; i++)
            {
                switch (Action.Bindings[i].BindingSourceType)
                {
                case BindingSourceType.KeyBindingSource:
                    actionBindings.Add(Action.Bindings[i]);
                    break;
                case BindingSourceType.MouseBindingSource:
                    actionBindings.Add(Action.Bindings[i]);
                    break;
                default:
                    break;
                }
            }
        }

        /// <summary>
        /// Resets buttons only when no capture is in progress, so the pressed button stays selected
        /// while the action is listening.
        /// </summary>
        public void ClearSelectedState()
        {
            for (int i = 0; i < actionKeyBindButtons.Length; i++)
            {
                if (!Action.IsListeningForBinding && actionKeyBindButtons[i].State == ButtonState.Selected)
                {
                    actionKeyBindButtons[i].SetState(ButtonState.Enabled, false);
                }
            }
        }

        /// <summary>
        /// Joins the names of every key in the combo with single spaces, looking each one up in
        /// KeyInfo.KeyList by the key's integer value; an empty combo gives empty text.
        /// </summary>
        public static Localize.Text GetLocalizedKeyBindingName(KeyCombo keyCombo)
        {
            Localize.Text boundKeyText = new Localize.Text();
            for (int i = 0; i < keyCombo.IncludeCount; i++)
            {
                if (i != 0) boundKeyText.Append(" ");
                var result = keyCombo.GetInclude(i);
                var key = (int)result;

                KeyInfo info = KeyInfo.KeyList[key];
                boundKeyText.Append(info.Name);
            }
            return boundKeyText;
        }

        public static Localize.Text GetLocalizedBindingName(BindingSource bs)
        {
            if(!cachedBindingNames.ContainsKey(bs))
            {
                Localize.Text outputText = new Localize.Text(bs.Name);
                cachedBindingNames.Add(bs, outputText);
            }

            return cachedBindingNames[bs];
        }

        public void RefreshButtonLabels()
        {
            // Set action name
            actionLabel.SetText(Action.Name);

            // Pull Key Bindings
            if (actionBindings.Count == 0)
            {
                for (int i = 0; i < actionKeyBindButtons.Length; i++)
                {
                    LocalizableText text = actionKeyBindButtons[i].GetComponentInChildren<LocalizableText>();
                    text.SetText(string.Empty);
                }
            }
            else
            {
                // Buttons are filled in binding order and any left over are blanked; with two
                // bindings and three buttons, buttons 0 and 1 get names and button 2 is cleared.
                int i = 0;
                for (; i < actionBindings.Count; i++)
                {
                    LocalizableText text = actionKeyBindButtons[i].GetComponentInChildren<LocalizableText>();
                    Localize.Text filterString = GetLocalizedBindingName(actionBindings[i]);

                    // Auto-localization is turned off so the label shows the binding name text as
                    // built.
                    text.SetAutoLocalize(false);
                    text.SetText(filterString.ToString(true));
                }

                for (; i < actionKeyBindButtons.Length; i++)
                {
                    LocalizableText text = actionKeyBindButtons[i].GetComponentInChildren<LocalizableText>();
                    text.SetText(string.Empty);
                }
            }
        }
    }
}
