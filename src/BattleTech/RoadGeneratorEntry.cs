/*
 * Serializable pair of path strings, one for a generator and one for a cross section.
 */
namespace BattleTech
{
    [System.Serializable]
    public class RoadGeneratorEntry
    {
        public string curvyGeneratorPath;
        public string crossSectionPath;
    }
}
