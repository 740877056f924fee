/*
 * Pushes inspector X and Y values into the mood controller's sun-direction override, checking each
 * frame and on inspector edits, in play and edit mode.
 */
using UnityEngine;
using BattleTech.Rendering.Mood;

[ExecuteInEditMode]
public class SimGameSunOverride : MonoBehaviour
{

	public float sunOverrideX;
	public float sunOverrideY;

	float lastX;
	float lastY;

	void SetSun()
	{
		// Mood is reapplied only when a value changed since the last push. Because lastX and lastY
		// start at zero, an initial (0, 0) is never pushed.
		if (lastX != sunOverrideX || lastY != sunOverrideY)
		{
			lastX = sunOverrideX;
			lastY = sunOverrideY;

			// The last values are stored even when there is no instance, so the same values are
			// not retried later.
			if (MoodController.HasInstance)
			{
				MoodController.Instance.sundirOverride = true;
				MoodController.Instance.overrideX = sunOverrideX;
				MoodController.Instance.overrideY = sunOverrideY;
				MoodController.Instance.ApplyMood(false, false);
			}
		}
	}

	void Update()
	{
		SetSun();
	}

	void OnValidate()
	{
		SetSun();
	}
}
