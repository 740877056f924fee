using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Marks a serialized field as shown but not editable in the editor's inspector.
    /// </summary>
    public class ReadOnlyAttribute : PropertyAttribute
    {
    }
}
