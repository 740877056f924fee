/*
 * Renders one chat line as rich text with a colored sender name, the message body and a local-time
 * stamp, and plays an optional entrance tween delayed by the row's index. Messages from the active
 * session's own player get a gold name and count as read and local; system messages count as local
 * too. Muting swaps the body for dashes of the same length.
 */
using UnityEngine;
using BattleTech.UI.TMProWrapper;
using BattleTech.UI;
using BattleTech.Common.Models;
using ZENVORIA;
using ZENVORIA.Extensions;
using DG.Tweening;

namespace BattleTech.UI
{
    public class ChatListViewItem : ZENVORIAListViewItem
    {
        [SerializeField]
        private LocalizableText _chatMessage;

        private string _playerNameColor;

        private string _timestampColor;

        /// <summary>
        /// Caches the tween's configured delay on the first call, so reusing this row does not
        /// stack index offsets onto an already shifted delay.
        /// </summary>
        private float? defaultDelay;

        private bool messageRead = false;

        public bool MessageRead => messageRead;

        public void MarkMessageRead()
        {
            messageRead = true;
        }

        public bool Muted { get; set; }

        public bool LocalMessage { get; private set; }

        public void SetData(ChatMessage message, int? index = null)
        {
            if (message.PlayerID == UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession.ID)
            {
                _playerNameColor = "#" + ColorUtility.ToHtmlStringRGBA(LazySingletonBehavior<UIManager>.Instance.UIColorRefs.gold);
                LocalMessage = true;
                messageRead = true;
            }
            else
            {
                _playerNameColor = "#" + ColorUtility.ToHtmlStringRGBA(LazySingletonBehavior<UIManager>.Instance.UIColorRefs.whiteHalf);
                LocalMessage = false;
            }

            if (message.SystemMessage)
            {
                LocalMessage = true;
            }

            if (message.Timestamp != 0L)
            {
                _timestampColor = "#" + ColorUtility.ToHtmlStringRGBA(LazySingletonBehavior<UIManager>.Instance.UIColorRefs.whiteHalf);
            }

            System.DateTime timestamp = DateTimeExtensions.FromUnixTime(message.Timestamp);
            timestamp = timestamp.ToLocalTime();
            // "hh:mm tt" gives a 12-hour clock with the culture's AM/PM designator, e.g. 14:05
            // local shows as 02:05 PM.
            _chatMessage.text = string.Format("<size=-2><" + _playerNameColor + ">{0} : </color></size> {1} <size=-2><" + _timestampColor + ">({2})</color></size>", message.SenderName, MutedMessage(message.Message), timestamp.ToString("hh:mm tt"));

            DOTweenAnimation animation = _chatMessage.GetComponentInChildren<DOTweenAnimation>();
            if (animation != null)
            {
                if (!defaultDelay.HasValue)
                {
                    defaultDelay = animation.delay;
                }
                // With a cached delay of 0.2 and index 3 the tween starts after 3.2; with no index
                // it keeps 0.2.
                animation.delay = index.HasValue ? index.Value + defaultDelay.Value : defaultDelay.Value;
                animation.CreateTween();
                animation.DOPlay();
            }
        }

        private string MutedMessage(string input)
        {
            if (!Muted)
            {
                return input;
            }
            // "hello" becomes "-----", so the line keeps its width while its content is hidden.
            return new string('-', input.Length);
        }
    }
}
