/*
 * Holds a chat line's speaker and message and rewrites the text whenever either is set, quoting
 * the message after the speaker's name when a speaker exists and showing the bare message
 * otherwise.
 */
using UnityEngine;

using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    public class LobbyChatEntry : MonoBehaviour
    {
        [SerializeField]
        private LocalizableText _chatText = null;

        private string _message;
        private string _speaker;

        public void SetMessage( string message )
        {
            _message = message;
            UpdateText();
        }

        public void SetSpeaker( string name )
        {
            _speaker = name;
            UpdateText();
        }

        /// <summary>
        /// Either setter may run first; until a speaker is set, the bare message, which may still
        /// be null, is shown.
        /// </summary>
        private void UpdateText()
        {
            if( string.IsNullOrEmpty( _speaker ) )
            {
                _chatText.SetText( _message );
            }

            if( !string.IsNullOrEmpty( _speaker ) )
            {
                _chatText.SetText( "{0} says, \"{1}\"", _speaker, _message );
            }
            else
            {
                _chatText.SetText( _message );
            }
        }
    }
}
