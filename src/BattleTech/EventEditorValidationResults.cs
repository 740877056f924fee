/*
 * Collects validation messages in one public list and answers severity questions about it. Helper
 * methods build standard required-field and minimum-value texts, defaulting to Error severity.
 * Every add path appends to the same list, so messages stay in the order they were added.
 */
using System.Collections.Generic;

namespace BattleTech
{
    public class EventEditorValidationResults
    {
        public bool HasErrors()
        {
            // Stops at the first message whose type is at or above Error in the enum's numeric
            // order, so higher severities also count; an empty list gives false.
            foreach (EventEditorValidationMessage eventEditorValidationMessage in this.validationMessageList)
            {
                if (eventEditorValidationMessage.messageType >= EventEditorValidationMessageType.Error)
                {
                    return true;
                }
            }
            return false;
        }

        public bool HasCriticalErrors()
        {
            foreach (EventEditorValidationMessage eventEditorValidationMessage in this.validationMessageList)
            {
                // Only types at or above CriticalError in enum order count here.
                if (eventEditorValidationMessage.messageType >= EventEditorValidationMessageType.CriticalError)
                {
                    return true;
                }
            }
            return false;
        }

        internal void Add(EventEditorValidationMessage message)
        {
            this.validationMessageList.Add(message);
        }

        internal int Count()
        {
            return this.validationMessageList.Count;
        }

        public void AddRequiredFieldMessage(string fieldName, EventEditorValidationMessageType messageType = EventEditorValidationMessageType.Error)
        {
            string text = string.Format("{0} is a required field and can not be blank.", fieldName);
            this.AddValidationMessage(messageType, text);
        }

        public void AddMinValueMessage(string fieldName, int minValue, EventEditorValidationMessageType messageType = EventEditorValidationMessageType.Error)
        {
            // With fieldName "Weight" and minValue 0 the text reads "Weight must be greater than
            // 0."
            string text = string.Format("{0} must be greater than {1}.", fieldName, minValue);
            this.AddValidationMessage(messageType, text);
        }

        public void AddValidationMessage(EventEditorValidationMessageType type, string text)
        {
            EventEditorValidationMessage item = new EventEditorValidationMessage(type, text);
            this.validationMessageList.Add(item);
        }

        internal void AddRange(EventEditorValidationResults validationResults)
        {
            // Appends the other object's message references after this list's own, so both results
            // then share the same message objects.
            this.validationMessageList.AddRange(validationResults.validationMessageList);
        }

        public List<EventEditorValidationMessage> validationMessageList = new List<EventEditorValidationMessage>();
    }
}
