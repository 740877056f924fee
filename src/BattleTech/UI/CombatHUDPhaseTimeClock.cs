/*
 * Counts down a turn timer shown as MM:SS and invokes TimerExpired once the elapsed time reaches
 * the length. Time advances only while IsRunning is true and no stack order is active, so the
 * clock pauses during orders. StartTimer(int) sets a new length without clearing elapsed time,
 * ResetTimer clears it, and StartTimer() resumes and clears it only if it had already expired.
 * SetTeamDisplay colors the text by the team's relationship to the local player and passes the
 * team to an optional logo display found among the children.
 */
using System;
using ZENVORIA;

namespace BattleTech.UI {
  using UnityEngine;
  using UnityEngine.Events;

  public class CombatHUDPhaseTimeClock : MonoBehaviour {
    private CombatGameState Combat { get; set; }
    public CombatHUDTeamLogoDisplay logoDisplay { get; private set; }

    [SerializeField]
    private TMProWrapper.LocalizableText timeClockText;

    [SerializeField]
    public UnityEvent TimerExpired = new UnityEvent();

    /// <summary>
    /// Length in seconds; StartTimer(int) overwrites it.
    /// </summary>
    public int turnSecondsLength = 300;
    public bool IsRunning { get; set; }

    private float turnSecondsElapsed;

    public float TurnSecondsRemaining {
      get { return this.turnSecondsLength - this.turnSecondsElapsed; }
    }

    private void Start() {
      this.IsRunning = false;
    }

    public void Init(CombatHUD HUD) {
      this.Combat = HUD.Combat;

      // Inactive children are searched too; logoDisplay stays null if none is found, which
      // SetTeamDisplay checks for.
      this.logoDisplay = this.GetComponentInChildren<CombatHUDTeamLogoDisplay>(true);
      if (this.logoDisplay != null) {
        this.logoDisplay.Init(HUD);
      }
    }

    private void Update() {
      // Combat is set only in Init, so Init must run before the timer is started.
      if (!this.IsRunning || (this.Combat.StackManager.IsAnyOrderActiveIncludeNonInterleaved))
        return;

      this.turnSecondsElapsed += Time.deltaTime;

      // Example: 125.4 s remaining gives 2 minutes and 5 seconds, shown as "02:05";
      // TimeSpan.Minutes drops whole hours.
      TimeSpan time = TimeSpan.FromSeconds(this.TurnSecondsRemaining);
      this.timeClockText.SetText(string.Format("{0:D2}:{1:D2}", time.Minutes, time.Seconds));

      // The timer is stopped before the event is invoked, so a listener that calls StartTimer
      // leaves the timer running.
      if (this.turnSecondsElapsed >= this.turnSecondsLength) {
        StopTimer();
        this.TimerExpired.Invoke();
      }
    }

    public void ShowInfiniteTime() {
      this.timeClockText.SetText("--:--");
    }

    // starts the timer to a length
    public void StartTimer(int forSeconds) {
      // Elapsed time is not cleared here; call ResetTimer for a fresh countdown.
      this.gameObject.SetActive(true);
      this.turnSecondsLength = forSeconds;
      this.IsRunning = true;
    }

    // resume the timer... do nothing if currently running
    public void StartTimer() {
      // With a length of zero or less, resuming does nothing.
      if (this.turnSecondsLength > 0) {
        IsRunning = true;
        if (this.turnSecondsElapsed >= this.turnSecondsLength) {
          this.turnSecondsElapsed = 0.0f;
        }
      }
    }

    // reset the elapsed time, if the timer has a length
    public void ResetTimer() {
      if (this.turnSecondsLength > 0) {
        this.gameObject.SetActive(true);
        this.turnSecondsElapsed = 0.0f;
      }
    }

    public void StopTimer() {
      this.IsRunning = false;
    }

    public void SetTeamDisplay(CombatHUD HUD, Team team) {
      if (this.logoDisplay != null) {
        this.logoDisplay.DisplayedTeam = team;
      }

      // A null team uses the neutral color, and the local player's own team uses the friendly
      // color.
      if (team == null) {
        this.timeClockText.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.NeutralUI.color;
      } else if (team == HUD.Combat.LocalPlayerTeam) {
        this.timeClockText.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FriendlyUI.color;
      } else {
        switch (this.Combat.HostilityMatrix.GetHostilityOfLocalPlayer(team)) {
          case Hostility.FRIENDLY:
            this.timeClockText.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.AlliedUI.color;
            break;

          case Hostility.NEUTRAL:
            this.timeClockText.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.NeutralUI.color;
            break;

          case Hostility.ENEMY:
            this.timeClockText.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.EnemyUI.color;
            break;

          // Any hostility value not listed above falls back to the enemy color.
          default:
            this.timeClockText.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.EnemyUI.color;
            break;
        }
      }
    }
  }
}
