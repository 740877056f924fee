/*
 * Reveals a text label one character at a time by raising its visible-character limit on a timer,
 * then calls a completion callback. PlayLoop restarts from zero; ClearText and ShowAllText stop
 * any running reveal without calling the callback.
 */
using System.Collections;
using ZENVORIA.Util;
using BattleTech.UI.TMProWrapper;
using ZENVORIA.Logging;
using UnityEngine;

namespace BattleTech.UI
{
    public class ZENVORIATeleType : MonoBehaviour
    {
        [SerializeField]
        private LocalizableText text;

        /// <summary>
        /// Seconds between revealed characters; 0.05 gives about 20 characters per second.
        /// </summary>
        [SerializeField]
        private float textSpeed = 0.05f;

        private Coroutine teleTypeLoop;
        private System.Action onTeleTypeComplete;

        private void StopLoop()
        {
            if (teleTypeLoop != null)
            {
                StopCoroutine(teleTypeLoop);
                teleTypeLoop = null;
            }
        }

        public void ClearText()
        {
            StopLoop();
            text.maxVisibleCharacters = 0;
        }

        public void ShowAllText()
        {
            StopLoop();
            text.maxVisibleCharacters = text.textInfo.characterCount;
        }

        public void SetTextSpeed(float speed)
        {
            textSpeed = speed;
        }

        public void PlayLoop(System.Action onCompleteCB)
        {
            ClearText();
            onTeleTypeComplete = onCompleteCB;
            // Empty text finishes at once, so the callback still fires.
            if (string.IsNullOrEmpty(text.text))
            {
                if (onTeleTypeComplete != null)
                {
                    onTeleTypeComplete();
                }
            }
            else
            {
                teleTypeLoop = StartCoroutine(Loop());
            }
        }

        private IEnumerator Loop()
        {
            int totalVisibleCharacters = text.textInfo.characterCount;
            int counter = 0;
            while (true)
            {
                // The counter never passes the total because the loop ends there, so the modulo
                // leaves it unchanged; with 3 characters the limit steps 0, 1, 2, 3, waiting
                // textSpeed after each of the first three, then completes.
                int visibleCount = counter % (totalVisibleCharacters + 1);
                text.maxVisibleCharacters = visibleCount;
                if (visibleCount >= totalVisibleCharacters)
                {
                    if (onTeleTypeComplete != null)
                    {
                        onTeleTypeComplete();
                    }
                    teleTypeLoop = null;
                    yield break;
                }
                counter++;
                yield return new WaitForSeconds(textSpeed);
            }
        }
    }
}
