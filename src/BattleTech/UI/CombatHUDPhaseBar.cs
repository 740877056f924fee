/*
 * Colors one segment of the phase bar as past, current or future using the UIManager color
 * constants. For current and future phases, enemy hostility takes a dedicated enemy fill whatever
 * isPlayer says. Other non-player phases use the standard fill tinted by the allied or neutral
 * color. The flag fill, outline and text colors depend only on whether the phase is past, current
 * or future, never on hostility.
 */
using ZENVORIA;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI {
  public class CombatHUDPhaseBar : MonoBehaviour {

    public SVGImage FlagFillImage;
    public Image FillImage;
    public SVGImage OutlineImage;
    public TMProWrapper.LocalizableText Text;

    /// <summary>
    /// Past phases ignore player and hostility, so every past segment looks the same.
    /// </summary>
    public void IndicatePastPhase() {
      this.FlagFillImage.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhasePastFill.color;
      this.FillImage.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhasePastFill.color;
      this.OutlineImage.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhasePastOutline.color;
      this.Text.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhasePastText.color;
    }

    public void IndicateCurrentPhase(bool isPlayer, Hostility hostility) {
      this.FlagFillImage.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseCurrentFill.color;
      // Enemy is tested before isPlayer, so an enemy-hostility phase gets the enemy fill even when
      // isPlayer is true.
      if (hostility == Hostility.ENEMY) {
        FillImage.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseCurrentFillEnemy.color;
      } else {
        Color fillColor = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseCurrentFill.color;
        // Player phases keep the untinted current fill.
        if (!isPlayer) {
          fillColor = GetHostilityMultipliedColor(fillColor, hostility);
        }
        FillImage.color = fillColor;
      }
      this.OutlineImage.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseCurrentOutline.color;
      this.Text.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseCurrentText.color;
    }
    public void IndicateFuturePhase(bool isPlayer, Hostility hostility) {
      this.FlagFillImage.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseFutureFill.color;
      // Same rule as the current phase: enemy fill first, then a tint for non-player phases.
      if (hostility == Hostility.ENEMY) {
        FillImage.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseFutureFillEnemy.color;
      } else {
        Color fillColor = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseFutureFill.color;
        if (!isPlayer) {
          fillColor = GetHostilityMultipliedColor(fillColor, hostility);
        }
        FillImage.color = fillColor;
      }
      this.OutlineImage.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseFutureOutline.color;
      this.Text.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseFutureText.color;
    }

    /// <summary>
    /// Unity Color multiplication works per channel, alpha included; for example, (1,1,1,1) times
    /// (0.5,0.8,1,1) gives (0.5,0.8,1,1). Any hostility other than FRIENDLY or NEUTRAL returns the
    /// color unchanged.
    /// </summary>
    private Color GetHostilityMultipliedColor(Color original, Hostility hostility) {
      var color = original;
      if (hostility == Hostility.FRIENDLY) {
        color = color * LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.AlliedUI.color;
      } else if (hostility == Hostility.NEUTRAL) {
        color = color * LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.NeutralUI.color;
      }
      return color;
    }
  }
}
