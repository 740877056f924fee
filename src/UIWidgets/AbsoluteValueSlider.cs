using UnityEngine;

namespace UIWidgets {
	/// <summary>
    /// Slider for absolute values.
    /// </summary>
    public class AbsoluteValueSlider : CenteredSliderBase<int>
    {
		/// <summary>
		/// Converts the value to the position.
		/// </summary>
		/// <returns>Position.</returns>
		/// <param name="value">Value.</param>
		protected override float ValueToPosition(int value)
		{
			value = InBounds(value);

			var min = 0f;
			if(value == 0)
			{
				return min;
			}
			if (value > 0)
			{
				return value / PointsPerUnit();
			}
			// Negative values map to the zero position.
			return 0f;
		}

		/// <summary>
		/// Converts the position to the value.
		/// </summary>
		/// <returns>Value.</returns>
		/// <param name="position">Position.</param>
		protected override int PositionToValue(float position)
		{
			var min = 0f;
			// A position of exactly zero maps straight to zero, without the bounds check.
			if(position == min)
			{
				return 0;
			}

			var value = 0f;
			if (position > min)
			{
				value = position * PointsPerUnit();
			}
			else
			{
				value = 0f;
			}

			if (WholeNumberOfSteps)
			{
				// Snaps to the nearest multiple of step before clamping. With step 5, a raw 7.4
				// gives round(1.48) = 1, so 5.
				return InBounds(Mathf.RoundToInt(value / step) * step);
			}

			return InBounds(Mathf.RoundToInt(value));
		}

		/// <summary>
		/// Points per 1 unit of RectTransform.
		/// </summary>
		/// <returns>The per unit.</returns>
		protected float PointsPerUnit()
		{
			return (limitMax - limitMin) / RangeSize();
		}

		/// <summary>
		/// Gets the limits of RectTransform.
		/// </summary>
		/// <returns>Limits.</returns>
		protected override Vector2 PositionLimits()
		{
			return new Vector2(ValueToPosition(LimitMin), ValueToPosition(LimitMax));
		}

		/// <summary>
		/// Check that value is in bounds.
		/// </summary>
		/// <returns>Value in bounds.</returns>
		/// <param name="value">Value.</param>
		protected override int InBounds(int value)
		{
			// Clamp to the slider limits first; when enabled, the value limits can only narrow
			// that range further.
			var result = Mathf.Clamp(value, LimitMin, LimitMax);
			if (UseValueLimits)
			{
				return Mathf.Clamp(result, ValueMin, ValueMax);
			}
			return result;
		}
		
		/// <summary>
		/// Increase value.
		/// </summary>
		protected override void Increase()
		{
			Value += step;
		}
		
		/// <summary>
		/// Decrease value.
		/// </summary>
		protected override void Decrease()
		{
			Value -= step;
		}

		/// <summary>
		/// Gets value sign.
		/// </summary>
		/// <returns><c>true</c>, if value is positive, <c>false</c> otherwise.</returns>
		protected override bool IsPositiveValue()
		{
			return Value > 0;
		}

		/// <summary>
		/// Updates the fill block.
		/// </summary>
		protected override void UpdateFill()
		{
			// The fill is refreshed only when a fill area is assigned.
			if (FillRect != null)
			{
				base.UpdateFill();
			}
		}
	}
}
