/*
 * Decides whether a curtain should close: callers ask CurtainShouldClose, which is true when
 * ForceClose is set or when the subclass's own condition holds. The subclasses check simulation
 * UX, combat state and a flag set from outside.
 */
using ZENVORIA;
using UnityEngine;

namespace BattleTech.Save.Core
{
  public abstract class CurtainConditional
  {
    public bool ForceClose { get; set; }

    protected GameInstance GameInstance
    {
      get { return UnityGameInstance.BattleTechGame; }
    }

    // Specifies whether curtains should be closed
    public bool CurtainShouldClose()
    {
      // ForceClose is tested first, so once it is set the subclass condition is never evaluated.
      return ForceClose || this.CurtainCloseCondition();
    }
    // The actual condition subclasses should implement
    protected abstract bool CurtainCloseCondition();
  }

  public class SimGameCurtainConditional : CurtainConditional
  {
    protected override bool CurtainCloseCondition()
    {
      return GameInstance != null && GameInstance.Simulation != null && GameInstance.Simulation.UXAttached;
    }
  }

  public class CombatCurtainConditional : CurtainConditional
  {
    protected override bool CurtainCloseCondition()
    {
      var briefing = LazySingletonBehavior<UI.UIManager>.Instance.GetFirstModule<UI.Briefing>();
      // A visible briefing closes the curtain before any combat state is checked, even if the game
      // has not begun.
      if ( briefing != null && briefing.Visible )
      {
        return true;
      }

      return GameInstance != null && GameInstance.Combat != null && GameInstance.Combat.TurnDirector != null &&
             GameInstance.Combat.TurnDirector.GameHasBegun;
    }
  }

  public class CombatRestartCurtainConditional : CurtainConditional
  {
    public bool CombatCleared { get; set; }

    protected override bool CurtainCloseCondition()
    {
      // Nothing here sets CombatCleared, so this stays false until the owning code sets it.
      return CombatCleared;
    }
  }
}
