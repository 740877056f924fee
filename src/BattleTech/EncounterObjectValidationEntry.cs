/*
 * Builds validation records that each pair an offending component with a message. Every static
 * factory formats its message from a name, a field name and sometimes values, then returns a new
 * entry. PrependMessagesWithContainerName can add a prefix to a whole list of entries afterwards.
 * In the base game logic class, Validate uses GenericGameLogicError for disabled child objects and
 * fills in entries directly for blank or duplicate guids.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    public class EncounterObjectValidationEntry
    {
        // Was 'UNSET' - needs to be different so that it doesn't conflict with unit design masks.
        public static readonly string INVALID_UNSET = "INVALID_UNSET";

        /// <summary>
        /// The prefix is only the GameObject name, with no guid; for an object named "Squad1" and
        /// the message "bad" it gives "Squad1 - bad". A null argument throws when name is read.
        /// </summary>
        public static EncounterObjectValidationEntry GenericMonoBehaviourError(MonoBehaviour gameObject, string message)
        {
            return new EncounterObjectValidationEntry()
            {
                encounterObject = gameObject,
                validationError = $"{gameObject.name} - {message}"
            };

        }

        /// <summary>
        /// The name comes from a separate argument, but the guid is always read from the object.
        /// Validate passes the parent's DisplayName together with a child object, so the two parts
        /// of "Lance[child-guid] - msg" can come from different objects.
        /// </summary>
        public static EncounterObjectValidationEntry GenericGameLogicError(
            EncounterObjectGameLogic encounterObject,
            string encounterObjectName,
            string message)
        {
            return new EncounterObjectValidationEntry()
            {
                encounterObject = encounterObject,
                validationError = $"{encounterObjectName}[{encounterObject.encounterObjectGuid}] - {message}"
            };

        }



        public static EncounterObjectValidationEntry CanNotBeInvalidUnset(
            EncounterObjectGameLogic encounterObject,
            string name,
            string fieldName)
        {
            return CanNotBeSpecificValue(encounterObject, name, fieldName, INVALID_UNSET);
        }


        public static EncounterObjectValidationEntry CanNotBeSpecificValue(
            EncounterObjectGameLogic encounterObject,
            string name,
            string fieldName,
            string value)
        {
            return new EncounterObjectValidationEntry()
            {
                encounterObject = encounterObject,
                validationError = $"{name} - field {fieldName} must be valid. It can not be {value}",
            };

        }

        public static EncounterObjectValidationEntry MissingRequiredField(
            EncounterObjectGameLogic encounterObject,
            string name,
            string fieldName)
        {
            return new EncounterObjectValidationEntry()
            {
                encounterObject = encounterObject,
                validationError = $"{name} - is missing the required field {fieldName}",
            };
        }

        public static EncounterObjectValidationEntry TagSetCantBeEmpty(
            EncounterObjectGameLogic encounterObject,
            string name,
            string fieldName)
        {
            return new EncounterObjectValidationEntry()
            {
                encounterObject = encounterObject,
                validationError = $"{name} - must have at least one tag in the TagSet named {fieldName}",
            };
        }

        public static EncounterObjectValidationEntry TagSetCanOnlyHaveOneEntry(
            EncounterObjectGameLogic encounterObject,
            string name,
            string fieldName)
        {
            return new EncounterObjectValidationEntry()
            {
                encounterObject = encounterObject,
                validationError = $"{name} - must have exactly one tag in the TagSet named {fieldName}",
            };
        }

        /// <summary>
        /// Both values are typed as object, so any type is formatted through ToString; for example
        /// "Spawner - the field count needs to be at least [1] - curValue[0]".
        /// </summary>
        public static EncounterObjectValidationEntry RequiredMinimumValue(EncounterObjectGameLogic encounterObject,
            string name,
            string fieldName,
            object minValue,
            object curValue)
        {
            EncounterObjectValidationEntry response = new EncounterObjectValidationEntry();
            response.encounterObject = encounterObject;
            response.validationError = $"{name} - the field {fieldName} needs to be at least [{minValue}] - curValue[{curValue}]";

            return response;
        }


        /// <summary>
        /// Changes the entries in place and adds no separator, so containerName has to include one
        /// itself. Calling this twice adds the prefix twice, and an empty list is left unchanged.
        /// </summary>
        public static void PrependMessagesWithContainerName(List<EncounterObjectValidationEntry> responseValidationErrors, string containerName)
        {
            for (var index = 0; index < responseValidationErrors.Count; index++)
            {
                responseValidationErrors[index].validationError = containerName + responseValidationErrors[index].validationError;
            }
        }

        public EncounterObjectValidationEntry()
        {
        }

        /// <summary>
        /// Typed as MonoBehaviour rather than the game logic type, so GenericMonoBehaviourError can
        /// hold any component.
        /// </summary>
        public MonoBehaviour encounterObject;
        public string validationError;
    }
}
