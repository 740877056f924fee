using System.Collections.Generic;

namespace BattleTech.Common.Models
{
    /// <summary>
    /// Game versions that may play multiplayer together.
    /// </summary>
    public class CompatibleVersionSet
    {
        public List<string> Versions { get; set; } = new List<string>();
    }
}
