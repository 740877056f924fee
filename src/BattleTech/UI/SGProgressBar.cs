/*
 * Draws a horizontal fill bar by anchoring the fill image and scaling its width by the stored fill
 * value. SetValue stores value divided by max without redrawing, so DrawFillBar must be called
 * afterwards for the change to show; SetDefaultValue redraws only until a value has been set.
 * LeftToRight grows from the left border, while Centered grows right from the middle for
 * non-negative values and left for negative ones.
 */
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI {
  public class SGProgressBar : MonoBehaviour {
    [SerializeField] private Image border;
    [SerializeField] private Image fill;
    [SerializeField] [HideInInspector] private float defaultValue = 1f;
    [SerializeField] private int borderLeft;
    [SerializeField] private int borderRight;
    private float fillValue;
    private float? rawValue;
    private float? maxValue;
    private Style fillStyle;

    public float Value {
      get {
        return fillValue;
      }
    }

    public Style FillStyle {
      get {
        return fillStyle;
      }
    }

    public void SetFillStyle(Style style) {
      if (fillStyle == style) {
        return;
      }

      fillStyle = style;
    }

    public void SetDefaultValue(float value) {
      this.defaultValue = value;
      // rawValue stays null until SetValue runs, so the default only shows on a bar that has never
      // had a real value.
      if (!this.rawValue.HasValue) {
        this.fillValue = value;
        DrawFillBar();
      }
    }

    public void SetValue(float value, float max) {
      rawValue = value;
      maxValue = max;
      // For example, SetValue(3, 4) stores 0.75, and a negative value keeps its sign for the
      // Centered style.
      this.fillValue = value / maxValue.Value;
    }

    public void DrawFillBar() {
      float absoluteValue = Mathf.Abs(fillValue);

      if (fillStyle == Style.Centered) {
        float anchoredX = 0;
        float pivotLocation = 0;
        float fillSize = 0;

        if (fillValue >= 0f) {
          anchoredX = 0.5f;
          pivotLocation = 1f;
          fillSize = 0f;
          // Non-negative values use the right half with the pivot at its left edge, the centre, so
          // scaling pushes the fill rightward. The negative branch mirrors this on the left half.
          fill.rectTransform.sizeDelta = new Vector2(-borderLeft, fill.rectTransform.sizeDelta.y);
        } else {
          anchoredX = 0f;
          pivotLocation = 0.5f;
          fillSize = 1f;
          fill.rectTransform.sizeDelta = new Vector2(-borderRight, fill.rectTransform.sizeDelta.y);
        }

        fill.rectTransform.anchorMin = new Vector2(anchoredX, 0f);
        fill.rectTransform.anchorMax = new Vector2(pivotLocation, 1f);
        fill.rectTransform.pivot = new Vector2(fillSize, 0.5f);
        fill.rectTransform.anchoredPosition = new Vector2(0f, 0f);
      } else if (fillStyle == Style.LeftToRight) {
        fill.rectTransform.anchorMin = new Vector2(0.0f, 0f);
        fill.rectTransform.anchorMax = new Vector2(1f, 1f);
        fill.rectTransform.pivot = new Vector2(0f, 0.5f);
        fill.rectTransform.sizeDelta = new Vector2(-(borderLeft + borderRight), fill.rectTransform.sizeDelta.y);
        fill.rectTransform.anchoredPosition = new Vector2(borderLeft, 0f);
      }

      // Only the magnitude sets the x scale, so 0.75 fills three quarters of the anchored area
      // and, in Centered, -0.5 fills half of the left half.
      fill.rectTransform.localScale = new Vector3(absoluteValue, 1f);
    }

    public enum Style {
      LeftToRight,
      Centered
    }
  }
}
