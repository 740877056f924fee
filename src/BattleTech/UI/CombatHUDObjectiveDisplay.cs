/*
 * Tracks the objectives attached to one flag and shows them with one icon and one tween. Adding or
 * removing an objective refreshes both. The icon and its frame show the primary graphic when any
 * objective is required for a primary contract objective, and the secondary graphic otherwise. The
 * tween is Unavailable with no objectives, Highlighted while hovered and Enabled otherwise.
 */
using BattleTech;
using BattleTech.Framework;
using ZENVORIA;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI
{
    public class CombatHUDObjectiveDisplay : MonoBehaviour
    {
        public ZENVORIAButton ObjectiveTweens;

        [SerializeField]
        public SVGImporter.SVGImage iconFrame;

        private SVGImporter.SVGImage icon;

        private List<ObjectiveGameLogic> objectives = new List<ObjectiveGameLogic>();

        private bool isHovered;

        public bool IsHovered
        {
            get => this.isHovered;
            set
            {
                // Setting the same value does nothing. A change reapplies the tween state.
                if (this.isHovered == value)
                    return;
                this.isHovered = value;
                this.UpdateTweenState();
            }
        }

        public void AddObjective(ObjectiveGameLogic objective)
        {
            // Duplicates are ignored here, and RemoveObjective ignores absent objectives, so each
            // objective is held at most once.
            if (this.objectives.Contains(objective))
                return;
            this.objectives.Add(objective);
            this.UpdateIcon();
            this.UpdateTweenState();
        }

        public void RemoveObjective(ObjectiveGameLogic objective)
        {
            if (!this.objectives.Contains(objective))
                return;
            this.objectives.Remove(objective);
            this.UpdateIcon();
            this.UpdateTweenState();
        }

        public bool Contains(ObjectiveGameLogic objective) => this.objectives.Contains(objective);

        /// <summary>
        /// Linear search by objective GUID. False when none matches.
        /// </summary>
        public bool Contains(string guid) => (this.objectives.Find((ObjectiveGameLogic x) => x.GUID == guid) != null);

        public bool ContainsAnyObjectives => this.objectives.Count > 0;

        /// <summary>
        /// The icon is the SVGImage on this same object, which UpdateIcon overwrites. Clearing the
        /// list resets the display for reuse.
        /// </summary>
        public void Init()
        {
            this.icon = this.GetComponent<SVGImporter.SVGImage>();
            if (this.iconFrame != null)
                this.iconFrame.gameObject.SetActive(false);
            this.objectives.Clear();
        }

        private void UpdateIcon()
        {
            // With no objectives the icon keeps its last graphic, and only the tween becomes
            // Unavailable.
            if (!this.ContainsAnyObjectives)
                return;
            bool hasPrimary = this.objectives.Find((ObjectiveGameLogic x) => x.IsRequiredForPrimaryContractObjective) != null;
            var constants = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants;
            this.icon.vectorGraphics = hasPrimary ? constants.ObjectiveIconPrimary : constants.ObjectiveIconSecondary;
            if (this.iconFrame != null)
                this.iconFrame.gameObject.SetActive(hasPrimary);
        }

        private void UpdateTweenState()
        {
            if (!this.ContainsAnyObjectives)
                this.ObjectiveTweens.SetState(ButtonState.Unavailable);
            else if (!this.isHovered)
            {
                this.ObjectiveTweens.SetState(ButtonState.Enabled);
            }
            else
            {
                this.ObjectiveTweens.SetState(ButtonState.Highlighted);
            }
        }
    }
}
