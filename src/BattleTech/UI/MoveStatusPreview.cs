using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// An in-world status panel at a point on the map: what a unit would get by moving there, or a
    /// warning for a lingering terrain effect along a path.
    /// </summary>
    public class MoveStatusPreview : UIModule
    {
        public CombatHUDStatusPanel PreviewStatusPanel;

        public void Init(CombatHUD HUD)
        {
            if (PreviewStatusPanel == null)
            {
                PreviewStatusPanel = GetComponentInChildren<CombatHUDStatusPanel>(true);
            }
            if (PreviewStatusPanel != null)
            {
                PreviewStatusPanel.Init(HUD, CombatHUDTooltipHoverElement.ToolTipOrientation.Up);
            }
        }

        public void ForceSetPos(Vector3 worldPos)
        {
            transform.position = worldPos;
        }

        /// <summary>The statuses the actor would have standing at worldPos after this kind of move.</summary>
        public void ShowPreview(AbstractActor actor, Vector3 worldPos, MoveType moveType)
        {
            ForceSetPos(worldPos);
            if (PreviewStatusPanel != null)
            {
                PreviewStatusPanel.ShowPreviewStatuses(actor, actor.Combat.MapMetaData.GetCellAt(worldPos), moveType, worldPos);
            }
            Visible = true;
        }

        /// <summary>Only the given terrain's effect, as a warning.</summary>
        public void DisplayStandaloneMask(DesignMaskDef mask)
        {
            if (PreviewStatusPanel != null)
            {
                PreviewStatusPanel.ClearAllStatuses();
                PreviewStatusPanel.ShowTerrainIndicator(mask, true);
            }
        }
    }
}
