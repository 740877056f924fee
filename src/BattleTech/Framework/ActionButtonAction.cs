/*
 * Serializable enum of actions on action buttons, with explicit values 0 to 3; None is the
 * default.
 */
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [SerializableEnum("ActionButtonAction")]
    public enum ActionButtonAction
    {
        None = 0,
        Supress = 1,
        Highlight = 2,
        Reset = 3
    }
}
