/*
 * Draws a jagged line from startPos to endPos on the required LineRenderer. It rebuilds the line's
 * points at irregular intervals and fades its colors after each rebuild. Init must run first to
 * cache the renderer, set the seed and schedule the first rebuild. Every helper advances the
 * shared seed, so the shape depends on which helpers run and in what order. Update fades the
 * colors over FadeTime, then calls generateBreaks once the scheduled interval has passed.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class PPCBranch : MonoBehaviour
{
	public Color startColor;

	public Color startColorFade;

	public Color endColor;

	public Color endColorFade;

	public float FadeTime = 0.05f;

	public float MinTimeToNextFlash = 0.1f;

	public float MaxTimeToNextFlash = 0.3f;

	public int MinNumberLineBreaks = 10;

	public int MaxNumberLineBreaks = 30;

	public float MaxDistFromBeam = 1f;

	private LineRenderer lineRenderer;

	private float timeUntilNextBreak = 9999.9f;

	private float timeSinceLastBreak;

	private float seed = 3.3f;

	public Vector3 startPos { get; set; }

	public Vector3 endPos { get; set; }

	private float getNextBreakTime()
	{
		seed += 1.37f;
		// The time factor makes intervals vary with real time; for positive values with the
		// defaults, the result falls in [0.1, 0.3).
		return MinTimeToNextFlash + 337.7f * seed * Time.realtimeSinceStartup % (MaxTimeToNextFlash - MinTimeToNextFlash);
	}

	private int getNumBreaks()
	{
		seed += 2.23f;
		// Example: seed 5.6 truncates to 5, and 3739*5 % 20 = 15, giving 25 points.
		return MinNumberLineBreaks + 3739 * (int)seed % (MaxNumberLineBreaks - MinNumberLineBreaks);
	}

	private Vector3 getRandomOffset()
	{
		seed += 3.71f;
		float x = 313.1f * seed % (MaxDistFromBeam * 2f) - MaxDistFromBeam;
		float y = 739.3f * seed % (MaxDistFromBeam * 2f) - MaxDistFromBeam;
		float z = 947.7f * seed % (MaxDistFromBeam * 2f) - MaxDistFromBeam;
		return new Vector3(x, y, z);
	}

	private float getRange(float maxDist)
	{
		seed = 0.37f + seed;
		return 7923f * seed % maxDist;
	}

	public void Init(float i_seed)
	{
		lineRenderer = GetComponent<LineRenderer>();
		seed = i_seed;
		timeUntilNextBreak = getNextBreakTime();
	}

	private void generateBreaks()
	{
		int breakCount = getNumBreaks();
		lineRenderer.positionCount = breakCount;
		lineRenderer.SetPosition(0, startPos);
		lineRenderer.SetPosition(breakCount - 1, endPos);
		Vector3 direction = endPos - startPos;
		float length = direction.magnitude;
		// This is twice the average spacing; for example, length 10 with 25 points gives 0.8.
		float maxStep = length / breakCount * 2f;
		float distanceAlong = 0f;
		direction.Normalize();
		for (int i = 1; i < breakCount - 1; i++)
		{
			// Capping at the remaining length keeps each point short of endPos along the axis
			// before the offset is added.
			float range = getRange(Mathf.Min(maxStep, length - distanceAlong));
			distanceAlong += range;
			Vector3 position = startPos + direction * distanceAlong + getRandomOffset();
			lineRenderer.SetPosition(i, position);
		}
		timeSinceLastBreak = 0f;
		timeUntilNextBreak = getNextBreakTime();
	}

	private void Update()
	{
		float previousTime = timeSinceLastBreak;
		timeSinceLastBreak += Time.deltaTime;
		if (lineRenderer == null)
		{
			lineRenderer = GetComponent<LineRenderer>();
		}
		// Checking previousTime applies the final fade colors once, on the frame the fade ends.
		if (previousTime < FadeTime)
		{
			if (timeSinceLastBreak >= FadeTime)
			{
				lineRenderer.startColor = startColorFade;
				lineRenderer.endColor = endColorFade;
			}
			else
			{
				float t = timeSinceLastBreak / FadeTime;
				Color startFadeColor = Color.Lerp(startColor, startColorFade, t);
				Color endFadeColor = Color.Lerp(endColor, endColorFade, t);
				lineRenderer.startColor = startFadeColor;
				lineRenderer.endColor = endFadeColor;
			}
		}
		else if (timeSinceLastBreak > timeUntilNextBreak)
		{
			generateBreaks();
		}
	}
}
