/*
 * Creates one shared jump-jet effect object from the mech chassis prefab name plus "_LIGHTENFX",
 * switches it on, and reads TakeOffVFXController's private mesh keyword array through Harmony.
 * Later calls do nothing once the object exists; a failed instantiation leaves both fields null,
 * so the next call tries again.
 */
using BattleTech.Rendering.MechAnimation;
using BattleTech;
using BattleTech.Data;
using UnityEngine;
using Harmony;

namespace CustomUnits {
  public static class JumpJetHelper {
    public static GameObject JumpJetVFX = null;
    public static string[] JumpJetFxMeshNames = null;
    public static void PrepVFX(this MechDef mechDef, DataManager dataManager) {
      if (JumpJetVFX == null) {
        JumpJetVFX = dataManager.PooledInstantiate(mechDef.Chassis.PrefabIdentifier + "_LIGHTENFX", BattleTechResourceType.Prefab);
        if (JumpJetVFX == null) return;
        JumpJetVFX.SetActive(true);
        JumpJetFxMeshNames = (string[])Traverse.Create(typeof(TakeOffVFXController)).Field("m_fxMeshKeywords").GetValue();
      }
    }
  }
}
