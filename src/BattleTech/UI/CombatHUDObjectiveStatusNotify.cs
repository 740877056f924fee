/*
 * Shows a notification that stays fully opaque for TimeToDisplay seconds after Display, then fades
 * its SVG images and texts to transparent over TimeToFade seconds. Init records each element's
 * starting color, and setAlphas lerps from that color at zero alpha to the recorded color, so only
 * opacity changes and the recorded alpha is the ceiling. Update drives a small state machine from
 * On to Fading to Off, and every state change resets the timer. Init must run before Display or
 * Update, because both color arrays are filled there.
 */
using BattleTech.UI.TMProWrapper;
using SVGImporter;
using UnityEngine;

namespace BattleTech.UI {
  [UIModule.PrefabNameAttr("uixPrfIndc_objectiveCompleted")]
  public class CombatHUDObjectiveStatusNotify : UIModule {

    /// <summary>
    /// None is the default value of the state property, so the first setState(Off) in Init passes
    /// the equality check in setState.
    /// </summary>
    private enum NotifyState {
      None,
      Off,
      On,
      Fading
    }

    private NotifyState state { get; set; }
    private float timeInCurrentState { get; set; }
    public float TimeToDisplay = 2.5f;
    public float TimeToFade = 2.5f;

    public SVGImage[] SVGsToFade;
    UnityEngine.Color[] SVGColorsOrig;

    public LocalizableText[] TextsToFade;
    UnityEngine.Color[] TextColorsOrig;

    public void Display() {
      this.setState(NotifyState.On);
    }

    public override void Init() {
      base.Init();

      // Colors are captured once here; setAlphas indexes these arrays in step with SVGsToFade and
      // TextsToFade.
      SVGColorsOrig = new UnityEngine.Color[SVGsToFade.Length];
      for (int i = 0; i < SVGColorsOrig.Length; ++i) {
        SVGColorsOrig[i] = this.SVGsToFade[i].color;
      }

      TextColorsOrig = new UnityEngine.Color[TextsToFade.Length];
      for (int i = 0; i < TextColorsOrig.Length; ++i) {
        TextColorsOrig[i] = this.TextsToFade[i].color;
      }

      this.setState(NotifyState.Off);
    }

    protected override void Update() {
      timeInCurrentState += Time.deltaTime;

      switch (state) {
        case NotifyState.On:
          // The timer is reset on entering each state, so with the defaults the element is shown
          // for 2.5 s and then fades for a further 2.5 s.
          if (timeInCurrentState > this.TimeToDisplay) {
            this.setState(NotifyState.Fading);
          }
          break;

        case NotifyState.Fading:
          if (timeInCurrentState > this.TimeToFade) {
            this.setState(NotifyState.Off);
          }
          break;
      }

      switch (state) {
        case NotifyState.Off:
          // This reads SVGsToFade[0], so Off needs at least one SVG, and alphas are only rewritten
          // while that first image is not yet transparent.
          if (!Mathf.Approximately(this.SVGsToFade[0].color.a, 0.0f)) {
            this.setAlphas(0.0f);
          }
          break;

        case NotifyState.Fading:
          // Example: 1.25 s into a 2.5 s fade gives t = 0.5 and SmoothStep yields 0.5; t past 1 is
          // clamped, so alpha ends at 0.
          float normalizedT = timeInCurrentState / this.TimeToFade;

          setAlphas(Mathf.SmoothStep(1.0f, 0.0f, normalizedT));
          break;
      }

    }

    private void setState(NotifyState newState) {
      // The early return keeps the timer running, so calling Display while already On does not
      // restart the display time.
      if (this.state == newState) {
        return;
      }

      this.state = newState;
      this.timeInCurrentState = 0f;

      // Fading sets no alpha here; Update's second switch applies it in the same frame.
      switch (newState) {
        case NotifyState.Off:
          this.setAlphas(0.0f);
          break;

        case NotifyState.On:
          this.setAlphas(1.0f);
          break;
      }
    }

    private void setAlphas(float alpha) {
      // Set SVGs
      for (int i = 0; i < this.SVGsToFade.Length; ++i) {
        var startingUIColor = SVGColorsOrig[i];
        // For example, if an original alpha is 0.8 and alpha is 0.5, the lerp gives the original
        // RGB with alpha 0.4.
        startingUIColor.a = 0.0f;

        this.SVGsToFade[i].color = Color.Lerp(startingUIColor, this.SVGColorsOrig[i], alpha);
      }

      // Set texts
      for (int i = 0; i < this.TextsToFade.Length; ++i) {
        var startingUIColor = TextColorsOrig[i];
        startingUIColor.a = 0.0f;

        this.TextsToFade[i].color = Color.Lerp(startingUIColor, this.TextColorsOrig[i], alpha);
      }
    }
  }
}
