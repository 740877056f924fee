/*
 * Holds one validation finding as a severity type plus text, rendered as the uppercased type name,
 * a hyphen, then the text.
 */
using System;

namespace BattleTech
{
    public class EventEditorValidationMessage
    {
        public EventEditorValidationMessageType messageType;

        public string message;

        public EventEditorValidationMessage(EventEditorValidationMessageType messageType, string message)
        {
            this.messageType = messageType;
            this.message = message;
        }

        public override string ToString()
        {
            // For example, type Error with message "Name missing" gives "ERROR-Name missing".
            return string.Format("{0}-{1}", messageType.ToString().ToUpper(), message);
        }
    }
}
