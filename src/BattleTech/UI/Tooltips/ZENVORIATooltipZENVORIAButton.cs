/*
 * Tooltip that picks its mode, content object and prefab override from the current state of a
 * ZENVORIAButtonBase. Awake copies the serialized StateEntry list into a dictionary keyed by
 * ButtonState, which SetStateDataForButtonState can add to or overwrite at runtime. Each getter
 * reads the button's current State. With no button set, or in GetMode with no entry for that
 * state, the base tooltip is used.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BattleTech.UI.Tooltips
{
    //Lets us define different details objects for the differnt states of the button
    public class ZENVORIATooltipZENVORIAButton : ZENVORIATooltip
    {
        [System.Serializable]
        public class StateEntry
        {
            public ButtonState buttonState;
            public ZENVORIATooltipStateData tooltipStateData;
        }


        Dictionary<ButtonState, ZENVORIATooltipStateData> runtimeTooltipData = new Dictionary<ButtonState, ZENVORIATooltipStateData>();

        [SerializeField]
        ZENVORIAButtonBase zenvoriaButton;
        [SerializeField]
        List<StateEntry> stateTooltipData;



        protected override void Awake()
        {
            base.Awake();

            // The indexer assigns rather than calling Add, so a duplicate buttonState does not
            // throw: the later entry in the list wins.
            foreach(StateEntry stateEntry in stateTooltipData)
            {
                this.runtimeTooltipData[stateEntry.buttonState] = stateEntry.tooltipStateData;
            }
        }


        protected override ZENVORIATooltipStateData.Mode GetMode()
        {
            if(this.zenvoriaButton == null)
            {
                Debug.LogError("NO ZENVORIA BUTTON SET");
                return base.GetMode();
            }

            ZENVORIATooltipStateData stateData = null;
            // If State has an entry, its CurrentMode wins; an unmapped state falls through to
            // base.GetMode, unlike the other two getters.
            if(this.runtimeTooltipData.TryGetValue(this.zenvoriaButton.State, out stateData))
            {
                return stateData.CurrentMode;
            }

            return base.GetMode();
        }

        protected override object GetTooltipObject()
        {
            object retObj = null;

            if(this.zenvoriaButton == null)
            {
                Debug.LogError("NO ZENVORIA BUTTON SET");
                return base.GetTooltipObject();
            }


            // An empty dictionary falls back to the base tooltip, but once any state is mapped, a
            // state with no entry returns null instead of the base object.
            if(this.runtimeTooltipData.Count == 0)
            {
                return base.GetTooltipObject();
            }
           

            ZENVORIATooltipStateData stateData = null;
            if (this.runtimeTooltipData.TryGetValue(this.zenvoriaButton.State, out stateData))
            {
                retObj = stateData.GetTooltipObject();
            }

            return retObj;
        }

        protected override string GetPrefabOverride()
        {
            string retStr = null;

            if (this.zenvoriaButton == null)
            {
                Debug.LogError("NO ZENVORIA BUTTON SET");
                return base.GetPrefabOverride();
            }


            // Same fallback rule as GetTooltipObject: the base override applies only when no
            // states are mapped, and an unmapped state returns null.
            if(this.runtimeTooltipData.Count == 0)
            {
                return base.GetPrefabOverride();
            }

            ZENVORIATooltipStateData stateData = null;
            if (this.runtimeTooltipData.TryGetValue(this.zenvoriaButton.State, out stateData))
            {
                retStr = stateData.GetPrefabOverride();
            }

            return retStr;
        }


        /// <summary>
        /// Adds or replaces the entry for one state; an entry set before Awake runs is overwritten
        /// if the serialized list holds the same state.
        /// </summary>
        public void SetStateDataForButtonState(ButtonState buttonState, ZENVORIATooltipStateData stateData)
        {
            this.runtimeTooltipData[buttonState] = stateData;
        }

        public override void ClearObjects()
        {
            base.ClearObjects();
            // Clears every mapped state's data, including entries added through
            // SetStateDataForButtonState.
            foreach(KeyValuePair<ButtonState, ZENVORIATooltipStateData> kvp in this.runtimeTooltipData)
            {
                kvp.Value.ClearObjects();
            }
        }
    }
}
