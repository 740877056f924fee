/*
 * Shows one line of conversation: the text goes into a localizable label, and the speaker portrait
 * is chosen by emote. If no emote matches, the cast member's default portrait is used, and the
 * image is hidden when no sprite can be found.
 */
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
public class ConvDialogEntry : MonoBehaviour
{
	[SerializeField]
	LocalizableText dialogText;

	[SerializeField]
	Image speakerPortrait;

	public void SetData(string text, CastDef portrait, CastMemberEmote emote)
	{
        dialogText.SetText(text);
        SpeakerDisplay(portrait, emote);
    }

    public void SpeakerDisplay(CastDef portrait, CastMemberEmote emote)
    {
        // Stops at the first list entry whose emote matches. If nothing matches, or the matching
        // entry loads to null, the default portrait is tried next.
        Sprite sprite = null;
        if (portrait != null)
        {
            for (int i = 0; i < portrait.emotePotraitList.Count; i++)
            {
                if (portrait.emotePotraitList[i].emote == emote)
                {
                    sprite = portrait.emotePotraitList[i].LoadPortrait(false);
                    break;
                }
            }

            if (sprite == null && portrait.defaultEmotePortrait != null)
            {
                sprite = portrait.defaultEmotePortrait.LoadPortrait(false);
            }
        }

        // A null cast entry or an unloadable sprite hides the image object instead of showing an
        // empty frame.
        speakerPortrait.gameObject.SetActive(sprite != null);
        speakerPortrait.sprite = sprite;
    }

    public void SetActive(bool bActive)
    {
        gameObject.SetActive(bActive);
    }

    void OnDestroy()
    {
        // Drops the reference to the loaded sprite when the entry is destroyed.
        speakerPortrait.sprite = null;
    }
}
}
