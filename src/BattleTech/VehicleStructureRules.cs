/*
 * Static vehicle rules: which chassis locations neighbour a given one, and the to-hit penalty from
 * damage where a weapon is mounted.
 */
namespace BattleTech {
    public static class VehicleStructureRules {
        /// <summary>
        /// Front and rear neighbour the sides and the turret, the sides neighbour front, rear and
        /// turret, and the turret maps to MainBody; any other value gives None.
        /// </summary>
        public static VehicleChassisLocations GetAdjacentLocations(VehicleChassisLocations location) {
            switch (location) {
                case VehicleChassisLocations.Front:
                case VehicleChassisLocations.Rear:
                    return VehicleChassisLocations.Left | VehicleChassisLocations.Right | VehicleChassisLocations.Turret;
                case VehicleChassisLocations.Left:
                case VehicleChassisLocations.Right:
                    return VehicleChassisLocations.Front | VehicleChassisLocations.Rear | VehicleChassisLocations.Turret;
                case VehicleChassisLocations.Turret:
                    return VehicleChassisLocations.MainBody;
                default:
                    return VehicleChassisLocations.None;
            }
        }

        /// <summary>
        /// Adds 1 for a Penalized mount location and 2 for a NonFunctional one, then 1 more for a
        /// misaligned or penalized weapon, so the maximum is 3.
        /// </summary>
        public static float GetToHitModifier(Vehicle attacker, Weapon weapon)
        {
          float result = 0.0f;
          VehicleChassisLocations location = (VehicleChassisLocations) weapon.Location;
          switch (attacker.GetLocationDamageLevel(location))
          {
            case LocationDamageLevel.Penalized:
              result = 1f;
              break;
            case LocationDamageLevel.NonFunctional:
              result = 2f;
              break;
          }
          if (weapon.DamageLevel == ComponentDamageLevel.Misaligned || weapon.DamageLevel == ComponentDamageLevel.Penalized)
            ++result;
          return result;
        }
    }
}
