/*
 * Shows four directional arc meshes around a combat actor, lighting the arc an attack comes from
 * and toggling guarded and evasive markers through the HUD's in-world manager. Init parents the
 * indicator to the actor's game object, scales it to the actor's size, and caches one renderer and
 * one material per arc holder, and every later call relies on these caches. ShowAttackDirection
 * picks a color for each arc and hands them to SetColors, which shows only the front, left and
 * right variant whose index equals the actor's guard level. Every frame, Update activates or
 * deactivates the arc objects according to movement, visibility and the current selection state.
 */
using DG.Tweening;
using UnityEngine;

namespace BattleTech.UI {
  public class AttackDirectionIndicator : MonoBehaviour {
    public AbstractActor Owner { get; private set; }
    public CombatHUD HUD { get; private set; }

    public Color ColorActive;
    public Color ColorInactive;

    public GameObject[] FrontArcHolders;
    public GameObject[] LeftArcHolders;
    public GameObject[] RightArcHolders;
    public GameObject[] RearArcHolders;
    /// <summary>
    /// Divides the actor's size to get the local scale, so the arc meshes must be authored for a
    /// unit of four in each axis.
    /// </summary>
    public Vector3 scaleDivisor = new Vector3(4, 4, 4);

    /// <summary>
    /// Parallel to the holder arrays, one entry per holder, and filled by ExtractObjects during
    /// Init.
    /// </summary>
    private MeshRenderer[] frontArcRenderers;
    private MeshRenderer[] leftArcRenderers;
    private MeshRenderer[] rightArcRenderers;
    private MeshRenderer[] rearArcRenderers;

    /// <summary>
    /// Unity's Renderer.material gives each renderer its own material instance, so the colors set
    /// here change only this indicator's arcs.
    /// </summary>
    private Material[] frontMaterials;
    private Material[] leftMaterials;
    private Material[] rightMaterials;
    private Material[] rearMaterials;

    /// <summary>
    /// Must run before any other call, because SetColors, SetArcsActive and Update all use Owner,
    /// HUD and the cached renderer and material arrays.
    /// </summary>
    public void Init(AbstractActor Owner, CombatHUD HUD) {
      this.HUD = HUD;
      this.Owner = Owner;

      // Without a game rep nothing is parented, cached or scaled, and only an error is logged.
      if (Owner.GameRep != null) {
        // The world position is kept during reparenting, and the local position and rotation are
        // then zeroed so the indicator sits on the actor's origin and turns with it.
        this.transform.SetParent(Owner.GameRep.transform, true);
        this.transform.localPosition = Vector3.zero;
        this.transform.localRotation = Quaternion.identity;

        // Each arc group is cached separately, so the left and right holder arrays must be at
        // least as long as the front array that SetColors and SetArcsActive loop over.
        ExtractObjects(this.FrontArcHolders, ref this.frontArcRenderers, ref this.frontMaterials);
        ExtractObjects(this.LeftArcHolders, ref this.leftArcRenderers, ref this.leftMaterials);
        ExtractObjects(this.RightArcHolders, ref this.rightArcRenderers, ref this.rightMaterials);
        ExtractObjects(this.RearArcHolders, ref this.rearArcRenderers, ref this.rearMaterials);
        
        // With the default divisor of 4, a radius of 8 and a highest line-of-sight height of 12
        // give a local scale of (2, 3, 2).
        this.transform.localScale = new Vector3(
          Owner.Radius / scaleDivisor.x, 
          Owner.HighestLOSPosition.y / scaleDivisor.y, 
          Owner.Radius / scaleDivisor.z);

        // Starts with every arc cleared, since None falls into the default case of
        // ShowAttackDirection.
        ShowAttackDirection(AttackDirection.None, 0.0f, false, false);
      } else {
        Debug.LogError("===== ERROR adding AttackDirectionIndicator to actor " + Owner.DisplayName + ", no game rep found");
      }
    }

    /// <summary>
    /// Drops the references to the per-renderer materials that ExtractObjects created.
    /// </summary>
    private void OnDestroy() {
      for (int i = 0; i < this.frontMaterials.Length; i++) this.frontMaterials[i] = null;
      this.frontMaterials = null;

      for (int i = 0; i < this.leftMaterials.Length; i++) this.leftMaterials[i] = null;
      this.leftMaterials = null;

      for (int i = 0; i < this.rightMaterials.Length; i++) this.rightMaterials[i] = null;
      this.rightMaterials = null;

      for (int i = 0; i < this.rearMaterials.Length; i++) this.rearMaterials[i] = null;
      this.rearMaterials = null;
    }

    /// <summary>
    /// Every holder must have a MeshRenderer on itself or on a child (inactive children are
    /// searched too), or reading its material fails.
    /// </summary>
    private void ExtractObjects(GameObject[] holders, ref MeshRenderer[] renderers, ref Material[] materials) {
      renderers = new MeshRenderer[holders.Length];
      materials = new Material[holders.Length];

      for (int guardIndex = 0; guardIndex < holders.Length; guardIndex++) {
        renderers[guardIndex] = holders[guardIndex].GetComponentInChildren<MeshRenderer>(true);
        materials[guardIndex] = renderers[guardIndex].material;
      }
    }

    /// <summary>
    /// A dead owner always gets clear arcs and no guarded or evasive marker updates, whatever the
    /// direction.
    /// </summary>
    public void ShowAttackDirection(AttackDirection direction, float yOffset, bool bypassEvasive, bool bypassGuarded) {
      if (Owner.IsDead) {
        SetColors(Color.clear, Color.clear, Color.clear, Color.clear);
      } else {
        switch (direction) {
          case AttackDirection.FromFront:
            SetColors(this.ColorActive, this.ColorInactive, this.ColorInactive, this.ColorInactive);
            break;
          case AttackDirection.FromLeft:
            SetColors(this.ColorInactive, this.ColorActive, this.ColorInactive, this.ColorInactive);
            break;
          case AttackDirection.FromRight:
            SetColors(this.ColorInactive, this.ColorInactive, this.ColorActive, this.ColorInactive);
            break;
          case AttackDirection.FromBack:
            SetColors(this.ColorInactive, this.ColorInactive, this.ColorInactive, this.ColorActive);
            break;
          // An attack from above or against a prone target lights all four arcs.
          case AttackDirection.FromTop:
          case AttackDirection.ToProne:
            SetColors(this.ColorActive, this.ColorActive, this.ColorActive, this.ColorActive);
            break;
          // None and any other direction clear every arc.
          default:
            SetColors(Color.clear, Color.clear, Color.clear, Color.clear);
            break;
        }

        // Handle guarded logic
        if (Owner.GuardLevel > 0) {
          // An attack from the back always bypasses the guard. Otherwise the guarded marker is
          // shown active only when this actor is the selected target.
          if (bypassGuarded || direction == AttackDirection.FromBack)
            this.HUD.InWorldMgr.SetGuardedBypass(Owner);
          else if (Owner == this.HUD.SelectionHandler.SelectedTarget)
            this.HUD.InWorldMgr.SetGuardedActive(Owner);
        }

        // Mirrors the guarded rule: a bypass comes only from the flag, and the active marker needs
        // this actor to be the selected target.
        if (Owner.IsEvasive) {
          if (bypassEvasive)
            this.HUD.InWorldMgr.SetEvasiveBypass(Owner);
          else if (Owner == this.HUD.SelectionHandler.SelectedTarget)
            this.HUD.InWorldMgr.SetEvasiveActive(Owner);
        }
      }
    }

    /// <summary>
    /// Each guard level has its own front, left and right variant. For example, with three holders
    /// and a guard level of 1, index 1 gets the colors and is enabled, while indices 0 and 2 are
    /// cleared and disabled. A guard level outside the holder range hides all three side groups.
    /// </summary>
    private void SetColors(Color front, Color left, Color right, Color rear) {
      // Guarded Bypass, Guarded, Normal
      for (int guardIndex = 0; guardIndex < FrontArcHolders.Length; guardIndex++) {
        // Only the renderer's enabled flag and the material color change here. Whether the holder
        // object itself is active is left to SetArcsActive.
        if (guardIndex == this.Owner.GuardLevel) {
          this.frontMaterials[guardIndex].color = front;
          this.leftMaterials[guardIndex].color = left;
          this.rightMaterials[guardIndex].color = right;
          this.frontArcRenderers[guardIndex].enabled = true;
          this.leftArcRenderers[guardIndex].enabled = true;
          this.rightArcRenderers[guardIndex].enabled = true;
        } else {
          this.frontMaterials[guardIndex].color = Color.clear;
          this.leftMaterials[guardIndex].color = Color.clear;
          this.rightMaterials[guardIndex].color = Color.clear;
          this.frontArcRenderers[guardIndex].enabled = false;
          this.leftArcRenderers[guardIndex].enabled = false;
          this.rightArcRenderers[guardIndex].enabled = false;
        }
      }

      // The rear arc has one variant, at index 0, and only its color changes. Its renderer is
      // never enabled or disabled here.
      this.rearMaterials[0].color = rear;
    }

    /// <summary>
    /// Uses the same index range as SetColors: every guard variant of the front, left and right
    /// arcs is toggled together, plus the single rear holder.
    /// </summary>
    private void SetArcsActive(bool active) {
      for (int i = 0; i < this.FrontArcHolders.Length; i++) {
        this.SetGOActive(this.FrontArcHolders[i], active);
        this.SetGOActive(this.LeftArcHolders[i], active);
        this.SetGOActive(this.RightArcHolders[i], active);
      }
      this.SetGOActive(this.RearArcHolders[0], active);
    }

    /// <summary>
    /// Calls SetActive only when the state actually changes, since Update calls this for every
    /// holder on every frame.
    /// </summary>
    private void SetGOActive(GameObject obj, bool active) {
      if (obj.activeSelf != active) {
        obj.SetActive(active);
      }
    }

    /// <summary>
    /// True for actors friendly to the local player's team, or for actors that team sees with full
    /// line of sight.
    /// </summary>
    private bool ShouldShowArcsForVisibility { 
      get {
        return this.Owner.Combat.LocalPlayerTeam.IsFriendly(this.Owner.team) ||
           this.Owner.Combat.LocalPlayerTeam.VisibilityToTarget(Owner) == VisibilityLevel.LOSFull;
      }
    }

    /// <summary>
    /// Arcs stay up when nothing is targeted, or while a movement selection state
    /// (SelectionStateMoveBase or a subclass) is active.
    /// </summary>
    private bool ShouldShowArcsForTarget { 
      get {
        return this.HUD.SelectionHandler.SelectedTarget == null ||
          (this.HUD.SelectionHandler.ActiveState != null
            && this.HUD.SelectionHandler.ActiveState is SelectionStateMoveBase);
      }
    }

    /// <summary>
    /// Arcs show only while the owner is stationary (MovingToPosition is null) and both visibility
    /// and targeting allow it. Otherwise they are hidden.
    /// </summary>
    private void Update() {
      if (this.Owner.MovingToPosition == null && this.ShouldShowArcsForVisibility && this.ShouldShowArcsForTarget) {
        SetArcsActive(true);
      } else {
        SetArcsActive(false);
      }
    }
  }
}
