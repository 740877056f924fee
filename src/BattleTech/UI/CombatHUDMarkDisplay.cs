/*
 * Shows whether one actor is marked. RefreshInfo tints every mark icon with the PilotInspired
 * color when the actor's team is an enemy of the local player, and with the DeBuff color
 * otherwise. RefreshMark then sets the tween to Enabled for a marked actor and Unavailable
 * otherwise.
 */
using BattleTech;
using ZENVORIA;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class CombatHUDMarkDisplay : MonoBehaviour
    {
        public CombatGameState Combat { get; private set; }

        public CombatHUD HUD { get; private set; }

        public AbstractActor DisplayedActor { get; set; }

        public List<Graphic> MarkIcons;
        public HBSDOTweenButton MarkTweens;

        private HostilityMatrix HostilityMatrix => Combat.HostilityMatrix;

        public void Init(CombatGameState Combat, CombatHUD HUD)
        {
            this.Combat = Combat;
            this.HUD = HUD;
        }

        public void RefreshInfo()
        {
            // Init must run first because the hostility check reads Combat. With no actor, the
            // icons keep their previous colors and the mark shows as unavailable.
            if (this.DisplayedActor != null)
            {
                bool isEnemy = this.HostilityMatrix.IsLocalPlayerEnemy(this.DisplayedActor.team);
                for (int index = 0; index < this.MarkIcons.Count; ++index)
                    this.MarkIcons[index].color = isEnemy ? ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PilotInspired.color: ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.DeBuff.color;
            }
            this.RefreshMark();
        }

        protected void RefreshMark()
        {
            if (this.DisplayedActor != null && this.DisplayedActor.IsMarked)
                this.MarkTweens.SetState(ButtonState.Enabled, false);
            else
                this.MarkTweens.SetState(ButtonState.Unavailable, false);
        }
    }
}
