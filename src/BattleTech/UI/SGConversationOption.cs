/*
 * Drives one conversation response button. It shows a header and a text, keeps an index, and on
 * click passes that index to a callback the caller supplies. Initialize sets the texts, the index
 * and the button state, but replaces the callback only when one is given, so an earlier callback
 * survives a null argument.
 */
using ZENVORIA;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using ZENVORIA.Collections;
using ZENVORIA.Extensions;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    public class SGConversationOption : MonoBehaviour
    {
        [SerializeField]
        private LocalizableText header;
        [SerializeField]
        private LocalizableText description;
        [SerializeField]
        private HBSDOTweenButton button;

        private int index = 0;
        private UnityAction<int> action;
        public int Index { get { return index; } }
        public void SetIndex(int i)
        {
            index = i;
        }

        public void SetState(ButtonState state)
        {
            button.SetState(state);
        }

        public void SetCallback(UnityAction<int> action)
        {
            this.action = action;
            // Clearing the listeners first stops repeated SetCallback calls from stacking OnClick
            // handlers, which would run the action once per stacked handler on each click.
            button.OnClicked.RemoveAllListeners();
            button.OnClicked.AddListener(new UnityAction(OnClick));
        }
        private void OnClick()
        {
            // The index is read at click time, so calling SetIndex after SetCallback changes the
            // value the callback receives.
            action?.Invoke(index);
        }

        public void Initialize(string header,string text,int index, ButtonState initialState = ButtonState.Enabled,UnityAction<int> action = null)
        {
            this.header.SetText(header);
            description.SetText(text);
            this.index = index;
            SetState(initialState);
            if (action != null)
            {
                SetCallback(action);
            }
        }

        public void SetActive(bool bActive)
        {
            gameObject.SetActive(bActive);
        }
    }
}
