/*
 * Stores the textures rendered for one portrait, one per requested size, together with the
 * settings that produced them; PortraitSettings.IsRendered queries it through ContainsSizes.
 */
using System.Collections.Generic;
using UnityEngine;
namespace BattleTech.Portraits
{
    public class RenderedPortraitResult
    {
        public Dictionary<PortraitManager.PortraitSizes, Texture2D> results = new Dictionary<PortraitManager.PortraitSizes, Texture2D>();
        public PortraitSettings settings;

        /// <summary>
        /// Reading a size that has not been rendered returns null instead of throwing, and
        /// assigning a size adds it or replaces it.
        /// </summary>
        public Texture2D this[PortraitManager.PortraitSizes size]
        {
            get
            {
                Texture2D result = null;
                results.TryGetValue(size, out result);
                return result;
            }
            set
            {
                results[size] = value;
            }
        }

        /// <summary>
        /// Does nothing when the size is absent.
        /// </summary>
        public void ClearSize(PortraitManager.PortraitSizes size)
        {
            if (results.ContainsKey(size))
            {
                results.Remove(size);
            }
        }

        public bool ContainsSize(PortraitManager.PortraitSizes size)
        {
            return results.ContainsKey(size);
        }

        /// <summary>
        /// True only if every listed size is present, so an empty array returns true.
        /// </summary>
        public bool ContainsSizes(PortraitManager.PortraitSizes[] sizes)
        {
            foreach (PortraitManager.PortraitSizes size in sizes)
            {
                if (!ContainsSize(size))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
