/*
 * Tooltip whose mode, content object and prefab override come from a separate nonInteractableState
 * whenever the assigned Selectable is not interactable. Otherwise each of the three overrides
 * defers to the base tooltip. A missing Selectable is logged as an error and treated as
 * interactable. ClearObjects clears both the base data and the non-interactable state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI.Tooltips
{
	public class ZENVORIATooltipSelectable : ZENVORIATooltip
	{
        /// <summary>
        /// State data used while the Selectable reports it cannot be interacted with; it starts as
        /// a fresh instance rather than null.
        /// </summary>
        [SerializeField]
        ZENVORIATooltipStateData nonInteractableState = new ZENVORIATooltipStateData();
        [SerializeField]
        Selectable selectableObject;

        protected override ZENVORIATooltipStateData.Mode GetMode()
        {
            // The null test comes first, so IsInteractable is never called on a missing
            // Selectable, and null takes the interactable branch.
            if (this.selectableObject == null || this.selectableObject.IsInteractable())
            {
                if(this.selectableObject == null)
                {
                    Debug.LogError("NO SELECTABLE OBJECT SET");
                }

                //We are interactable use normal state
                return base.GetMode();
            }

            else
            {
                //We are not interactable, use the non interactable state
                return this.nonInteractableState.CurrentMode;
            }
        }

        protected override object GetTooltipObject()
        {
            object retObj = null;

            // Same branch rule as GetMode, so the mode and the content object always come from the
            // same state data.
            if (this.selectableObject == null || this.selectableObject.IsInteractable())
            {
                if (this.selectableObject == null)
                {
                    Debug.LogError("NO SELECTABLE OBJECT SET");
                }

                //We are interactable use normal state
                retObj = base.GetTooltipObject();
            }

            else
            {
                //We are not interactable, use the non interactable state
                retObj = this.nonInteractableState.GetTooltipObject();
            }

            return retObj;
        }

        protected override string GetPrefabOverride()
        {
            string retStr = null;

            if (this.selectableObject == null || this.selectableObject.IsInteractable())
            {
                if (this.selectableObject == null)
                {
                    Debug.LogError("NO SELECTABLE OBJECT SET");
                }

                //We are interactable use normal state
                retStr = base.GetPrefabOverride();
            }

            else
            {
                //We are not interactable, use the non interactable state
                retStr = this.nonInteractableState.GetPrefabOverride();
            }

            return retStr;
        }


        /// <summary>
        /// Both sources are cleared because either one may have supplied the last tooltip,
        /// depending on interactability at that time.
        /// </summary>
        public override void ClearObjects()
        {
            base.ClearObjects();
            this.nonInteractableState.ClearObjects();
        }

        /// <summary>
        /// Replaces the whole state object rather than editing it, so the previous instance is no
        /// longer reached by ClearObjects.
        /// </summary>
        public void SetNonInteractableState(ZENVORIATooltipStateData nonInteractableState)
        {
            this.nonInteractableState = nonInteractableState;
        }
    }
}
