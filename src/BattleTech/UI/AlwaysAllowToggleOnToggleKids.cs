/*
 * At Start, turns on always-allow-toggle for every ZENVORIAToggle on this object and its active
 * children.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace BattleTech.UI {
  public class AlwaysAllowToggleOnToggleKids : MonoBehaviour {
    private void Start() {
      foreach(ZENVORIAToggle toggle in base.GetComponentsInChildren<ZENVORIAToggle>()) {
        toggle.SetAlwaysAllowToggle(true);
      }
    }
  }
}
