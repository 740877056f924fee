/*
 * Marks a scene object for procedural translate, rotate or scale animation and hands it to
 * EnvironmentAnimationManager, which is added on enable and removed on disable or when Disable is
 * called; the chosen playback type is turned into a Unity WrapMode, and the object's starting
 * world position is recorded as the translation origin.
 */
using UnityEngine;

public class EnvironmentAnimation : MonoBehaviour
{
	public enum animationType
	{
		translate,
		rotate,
		scale
	}

	public enum pbType
	{
		straightthrough,
		loop,
		pingpong
	}

	public animationType animateType;

	public bool animAxisX;

	public bool animAxisY;

	public bool animAxisZ;

	public AnimationCurve easeType;

	public pbType playbackType;

	[HideInInspector]
	public WrapMode playback;

	public float animTime;

	[HideInInspector]
	public float animCounter = 1f;

	public float animSpeed;

	public bool additive;

	[HideInInspector]
	public float animTimer;

	[HideInInspector]
	public float animValue;

	[HideInInspector]
	public Vector3 originTranslate;

	private void Awake()
	{
		// Keeps this transform out of static batching so it can still move.
		ExcludeStaticCombine.ExcludeObjects(transform);
	}

	private void OnEnable()
	{
		switch (playbackType)
		{
		case pbType.straightthrough:
			playback = WrapMode.ClampForever;
			break;
		case pbType.loop:
			playback = WrapMode.Loop;
			break;
		case pbType.pingpong:
			playback = WrapMode.PingPong;
			break;
		}
		EnvironmentAnimationManager.Instance.Add(this);
		originTranslate = base.transform.position;
	}

	public void Disable()
	{
		// The manager may already be gone during teardown, so it is checked before removal.
		if (EnvironmentAnimationManager.HasInstance)
		{
			EnvironmentAnimationManager.Instance.Remove(this);
		}
	}

	private void OnDisable()
	{
		Disable();
	}
}
