/*
 * Shows a conversation screen in one of two modes: a plain dialogue line with a continue button,
 * or the same kind of text above a set of response buttons. Show first clears the previous
 * responses, then picks the mode by whether the response list is empty, wires the callbacks and
 * reveals the widget. Hide clears and conceals it. DisplaySpeaker and SetHeader are separate calls
 * that fill the portrait images and both headers, which the two modes share.
 */
using ZENVORIA;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;
using UnityEngine.Events;
using ZENVORIA.Extensions;
using UnityEngine.EventSystems;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_ConversationScreen")]
    public class SGConversationWidget : UIModule
    {
        [SerializeField]
        Image CharacterImage;
        [SerializeField]
        List<Image> CharacterPortraits;

        [SerializeField]
        GameObject DialogueObject;
        [SerializeField]
        GameObject ResponseObject;
        [SerializeField]
        GameObject ResponseDialogueObject;
        [SerializeField]
        LocalizableText DialogueHeader;
        [SerializeField]
        LocalizableText DialogueText;
        [SerializeField]
        Button DialogueContinueButton;
        [SerializeField]
        LocalizableText ResponseHeader;
        [SerializeField]
        LocalizableText ResponseText;
        [SerializeField]
        List<SGConversationOption> ResponseOptions;

        private bool speakerPresent = false;

        public List<SGConversationOption> Responses { get; private set; }
        public bool IsSpeakerPresent { get; private set; }

        public void Init(SimGameState simGame)
        {
            // The sim state is not stored; Init only makes the screen start hidden.
            gameObject.SetActive(false);
        }

        public void Hide()
        {
            Clear();
            this.gameObject.SetActive(false);
        }
        private void Clear()
        {
            foreach(var o in ResponseOptions)
            {
                // The option's parent object is toggled, not the option itself, so its surrounding
                // layout object is hidden along with it.
                o.transform.parent.gameObject.SetActive(false);
            }
            // A fresh list replaces the old one rather than clearing it. Responses stays null
            // until the first Hide or Show.
            Responses = new List<SGConversationOption>();
        }

        public void DisplaySpeaker(CastDef portrait, CastMemberEmote emote)
        {
            if (CharacterPortraits != null)
            {
                Sprite characterPortrait = null;
                if (portrait != null)
                {
                    // The first entry whose emote matches wins. If none matches, the default emote
                    // portrait is used. If that is missing too, or the cast def is null, the
                    // sprite stays null.
                    for (int i = 0; i < portrait.emotePotraitList.Count; i++)
                    {
                        if (portrait.emotePotraitList[i].emote == emote)
                        {
                            characterPortrait = portrait.emotePotraitList[i].LoadPortrait(false);
                            break;
                        }
                    }
                    if (characterPortrait == null && portrait.defaultEmotePortrait != null)
                    {
                        characterPortrait = portrait.defaultEmotePortrait.LoadPortrait(false);
                    }
                }

                for (int i = 0; i < CharacterPortraits.Count; i++)
                {
                    // Every portrait image gets the same sprite. A null sprite hides the images
                    // instead of showing them empty.
                    CharacterPortraits[i].gameObject.SetActive(characterPortrait != null);
                    CharacterPortraits[i].sprite = characterPortrait;
                }
            }
        }

        public void SetHeader(string header)
        {
            DialogueHeader.SetText(header);
            ResponseHeader.SetText(header);
        }

        public void Show(string text, UnityAction onContinueCB, UnityAction<int> onResponseCB, List<SimGameConversationManager.ResponseData> responses)
        {
            Clear();
            LocalizableText leText = null;
            // A null or empty response list selects the dialogue mode with the continue button.
            if (responses == null || responses.Count < 1)
            {
                DialogueObject.SetActive(true);
                ResponseObject.SetActive(false);
                leText = DialogueText;
                // Old listeners are removed so that repeated Show calls don't stack continue
                // callbacks.
                DialogueContinueButton.onClick.RemoveAllListeners();
                DialogueContinueButton.onClick.AddListener(onContinueCB);
            }
            else
            {
                DialogueObject.SetActive(false);
                ResponseObject.SetActive(true);
                leText = ResponseText;
                int i = 0;
                foreach (var r in responses)
                {
                    // Option slot i shows the i-th response with an empty header. The callback
                    // receives r.index, not the slot position: responses with indexes 3 and 7 fill
                    // slots 0 and 1, and clicking slot 1 calls onResponseCB(7). The number of
                    // responses must not exceed ResponseOptions.Count.
                    ResponseOptions[i].Initialize("", r.link.responseText, r.index, ButtonState.Enabled, onResponseCB);
                    ResponseOptions[i].transform.parent.gameObject.SetActive(true);
                    Responses.Add(ResponseOptions[i]);
                    ++i;
                }
            }
            // The text goes to whichever text field the chosen mode selected.
            leText.SetText(text);
            gameObject.SetActive(true);
        }

        public override void OnPooled()
        {
            base.OnPooled();
            // Clearing the sprites drops the portrait references while the widget sits in the
            // pool.
            for (int i = 0; i < CharacterPortraits.Count; i++)
            {
                CharacterPortraits[i].sprite = null;
            }
        }

    }

}
