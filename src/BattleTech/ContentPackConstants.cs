/*
 * Collects the pack-name strings of the downloadable content packs as compile-time constants
 * shared across the code.
 */
using UnityEngine;

namespace BattleTech
{
    public class ContentPackConstants
    {
        public const string DLC_1_PACKNAME = "flashpoint";
        public const string DLC_2_PACKNAME = "urbanwarfare";
        public const string DLC_3_PACKNAME = "heavymetal";
        public const string DLC_SHD_PACKNAME = "shadowhawkdlc";
    }
}
