using UnityEngine;

/// Extension methods for UnityEngine.Animator.
public static class AnimatorExtensions {

    #region UnityEngine.Animator

    /// Returns whether the animator has a parameter of a given type.
    /// @param self The animator.
    /// @param name Name of the parameter.
    /// @param type Type of the parameter that is searched.
    /// @return True if the animator has the paramater.
    public static bool HasParameterOfType(this UnityEngine.Animator self, string name, UnityEngine.AnimatorControllerParameterType type) {
        // Linear scan over all parameters; both name and type must match, so a same-named
        // parameter of another type returns false.
        foreach (AnimatorControllerParameter x in self.parameters) {
            if (x.type == type && x.name == name) {
                return true;
            }
        }
        return false;
    }

    /// Returns whether the animator has a parameter of a given type.
    /// @param self The animator.
    /// @param nameHash Hash of the parameter name.
    /// @param type Type of the parameter that is searched.
    /// @return True if the animator has the paramater.
    public static bool HasParameterOfType(this UnityEngine.Animator self, int nameHash, UnityEngine.AnimatorControllerParameterType type) {
        // Same as the name overload but compares hashes, for example from Animator.StringToHash,
        // avoiding string comparisons.
        foreach (AnimatorControllerParameter x in self.parameters) {
            if (x.type == type && x.nameHash == nameHash) {
                return true;
            }
        }
        return false;
    }

    #endregion
}
