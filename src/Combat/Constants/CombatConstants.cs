using BattleTech;

namespace Combat.Constants
{
    /// <summary>
    /// Static shortcuts to the resolution constants of the running combat, for effects that have no combat at hand.
    /// </summary>
    public static class ResolutionConstants
    {
        private static CombatResolutionConstantsDef Current => UnityGameInstance.BattleTechGame.Combat.Constants.ResolutionConstants;

        public static float FlimsyDestructionForceMultiplier => Current.FlimsyDestructionForceMultiplier;
    }

    /// <summary>
    /// Static shortcuts to the combat UI constants of the running combat.
    /// </summary>
    public static class CombatUIConstants
    {
        private static CombatUIConstantsDef Current => UnityGameInstance.BattleTechGame.Combat.Constants.CombatUIConstants;

        public static float COIL_Projectile_Charge_Med => Current.COIL_Projectile_Charge_Med;
        public static float COIL_Projectile_Charge_Max => Current.COIL_Projectile_Charge_Max;
    }
}
