/*
 * Holds the serialized setting that decides what a tooltip shows, with a mode choosing how
 * stringValue or objectValue is read. GetTooltipObject turns it into the payload: a context item
 * looked up from the string, the string interpolated with the game context, or the stored object.
 * Disabled and script-driven modes give null.
 */
using System;
using BattleTech;
using BattleTech.StringInterpolation;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace BattleTech.UI.Tooltips
{
    [Serializable]
    public class ZENVORIATooltipStateData
    {
        [SerializeField]
        string stringValue;
        [SerializeField]
        [Tooltip("allows you to specify a prefab name to use as an override instead of letting the TooltipManager pick a prefab automatically")]
        bool overrideDefaultPrefab;
        [SerializeField]
        [Tooltip("name of the prefab to use")]
        string prefabOverride;

        public Mode CurrentMode => mode;

        public enum Mode
        {
            Object,
            ContextItem,
            StringValue,
            TooltipDisabled,
            ScriptDriven
        }

        [SerializeField]
        Mode mode = Mode.TooltipDisabled;

        /// <summary>
        /// Not marked for serialization, so an object is held only at runtime after SetObject.
        /// </summary>
        object objectValue;

        public void SetContextString(string contextString)
        {
            // stringValue is shared by the context-item and string modes, and the last setter
            // decides how it is read.
            mode = Mode.ContextItem;
            stringValue = contextString;
        }

        public void SetString(string str)
        {
            mode = Mode.StringValue;
            stringValue = str;
        }

        public string GetString()
        {
            if (mode == Mode.StringValue)
            {
                return stringValue;
            }

            // Other modes return an empty string even when stringValue holds a context string.
            return "";
        }

        public void SetObject(object obj)
        {
            mode = Mode.Object;
            objectValue = obj;
        }

        public void SetDisabled()
        {
            mode = Mode.TooltipDisabled;
        }

        public void ClearObjects()
        {
            if (mode == Mode.Object)
            {
                // SetObject switches the mode to Object, so ScriptDriven is set after it; other
                // modes are left alone.
                SetObject(null);
                mode = Mode.ScriptDriven;
            }
        }

        public void SetPrefabOverride(string prefabOverride)
        {
            this.prefabOverride = prefabOverride;
            // A null or empty name turns the override off, and GetPrefabOverride then returns
            // null.
            this.overrideDefaultPrefab = !string.IsNullOrEmpty(prefabOverride);
        }

        public object GetTooltipObject()
        {
            object toReturn = null;
            if (mode == Mode.ContextItem)
            {
                toReturn = TooltipUtilities.GetContextItem(stringValue);
            }
            else if (mode == Mode.StringValue)
            {
                var context = TooltipUtilities.GetGameContext();
                toReturn = Interpolator.Interpolate(stringValue, context);
            }
            else if (mode == Mode.Object)
            {
                toReturn = objectValue;
            }

            return toReturn;
        }

        public string GetPrefabOverride()
        {
            if (overrideDefaultPrefab)
            {
                return prefabOverride;
            }

            return null;
        }
    }
}
