using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Base for factors that score a candidate spot from the moving unit alone, with no other
    /// combatant involved.
    /// </summary>
    public abstract class InfluenceMapPositionFactor : WeightedFactor
    {
        public abstract float EvaluateInfluenceMapFactorAtPosition(AbstractActor unit, Vector3 position, float angle,
            MoveType moveType, PathNode pathNode);

        /// <summary>
        /// The masks a unit would carry when stopping on this cell at the end of this path: the
        /// cell's own mask, then each distinct sticky mask crossed on the way there.
        /// </summary>
        protected static List<DesignMaskDef> CollectMasksForCellAndPathNode(CombatGameState combat, MapTerrainDataCell cell, PathNode pathNode)
        {
            List<DesignMaskDef> masks = new List<DesignMaskDef>();
            DesignMaskDef cellMask = cell != null ? combat.MapMetaData.GetPriorityDesignMask(cell) : null;
            if (cellMask != null)
            {
                masks.Add(cellMask);
            }
            for (PathNode node = pathNode; node != null; node = node.Parent)
            {
                DesignMaskDef mask = node.MapTerrainDataCell != null ? combat.MapMetaData.GetPriorityDesignMask(node.MapTerrainDataCell) : null;
                if (mask != null && mask.stickyEffect != null && mask.stickyEffect.effectType != EffectType.NotSet && !masks.Contains(mask))
                {
                    masks.Add(mask);
                }
            }
            return masks;
        }
    }
}
