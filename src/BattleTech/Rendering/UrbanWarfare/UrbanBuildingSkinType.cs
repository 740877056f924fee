/*
 * Names two urban building skin types with explicit values 0 and 1.
 */
namespace BattleTech.Rendering.UrbanWarfare {
    public enum UrbanBuildingSkinType {
        TECH = 0,
        DESO = 1
    }
}
