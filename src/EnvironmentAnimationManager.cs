/*
 * Keeps one shared manager that drives registered environment animations every frame. Add stores
 * an animation's easeType curve under it, and Update advances that animation's own timer, wraps it
 * by its playback mode, samples the curve and writes the result onto its transform as a move or a
 * turn. Timer, direction and value live on the EnvironmentAnimation objects, so the manager itself
 * holds only the curves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnvironmentAnimationManager : MonoBehaviour
{
	private static EnvironmentAnimationManager _instance;

	public Dictionary<EnvironmentAnimation, AnimationCurve> envAnims = new Dictionary<EnvironmentAnimation, AnimationCurve>();

	public static EnvironmentAnimationManager Instance
	{
		get
		{
			if (_instance != null)
			{
				return _instance;
			}
			// A manager already in the scene is reused before a new GameObject is made, even if
			// its Awake hasn't run yet.
			_instance = UnityEngine.Object.FindObjectOfType<EnvironmentAnimationManager>();
			if (_instance == null)
			{
				_instance = new GameObject("Environment Animation Manager").AddComponent<EnvironmentAnimationManager>();
			}
			return _instance;
		}
	}

	public static bool HasInstance => _instance != null;

	private void Awake()
	{
		// A second manager destroys its whole GameObject and the first one stays registered.
		if (_instance != null && _instance != this)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			_instance = this;
		}
	}

	private void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	public bool ExistsInList(EnvironmentAnimation _anim)
	{
		if (envAnims.ContainsKey(_anim))
		{
			return true;
		}
		return false;
	}

	public void Remove(EnvironmentAnimation envAnim)
	{
		if (ExistsInList(envAnim))
		{
			envAnims.Remove(envAnim);
		}
	}

	public void Add(EnvironmentAnimation envAnim)
	{
		if (!ExistsInList(envAnim))
		{
			AnimationCurve value = new AnimationCurve();
			value = envAnim.easeType;
			envAnims.Add(envAnim, value);
			// The last key is logged only when easeType has any keys.
			if (value.length > 0)
			{
				UnityEngine.Debug.Log(value.keys[value.length - 1].time + ", " + value.keys[value.length - 1].value);
			}
		}
	}

	private void Update()
	{
		foreach (EnvironmentAnimation key in envAnims.Keys)
		{
			AnimationCurve animationCurve = new AnimationCurve();
			animationCurve = envAnims[key];
			if (animationCurve.length == 0)
			{
				continue;
			}
			// One cycle lasts the curve's last key time times animTime; a last key at 1 and
			// animTime 3 give 3 seconds, and the curve is sampled at timer values from 0 to 3.
			float cycleLength = animationCurve.keys[animationCurve.length - 1].time * key.animTime;
			if (key.animTimer <= cycleLength)
			{
				if (key.animTimer < 0f && key.playback == WrapMode.PingPong)
				{
					key.animCounter = 1f;
					key.animTimer = 0f;
				}
				if (key.animCounter > 0f)
				{
					key.animTimer += 1f * Time.deltaTime;
				}
				else
				{
					key.animTimer -= 1f * Time.deltaTime;
				}
			}
			else
			{
				// Past the cycle end, PingPong turns back and clamps to the end, Loop restarts at
				// 0, and Once holds at the end.
				if (key.animTimer > cycleLength && key.playback == WrapMode.PingPong)
				{
					key.animCounter = -1f;
					key.animTimer = cycleLength;
				}
				if (key.playback == WrapMode.Loop)
				{
					key.animTimer = 0f;
				}
				if (key.playback == WrapMode.Once)
				{
					key.animTimer = cycleLength;
				}
			}
			key.animValue = animationCurve.Evaluate(key.animTimer) * Mathf.Abs(key.animCounter) * key.animSpeed;
			switch (key.animateType)
			{
			case EnvironmentAnimation.animationType.translate:
			{
				// The offset is added to originTranslate each frame, so position does not build
				// up.
				Vector3 vector = new Vector3(Convert.ToSingle(key.animAxisX) * key.animValue, Convert.ToSingle(key.animAxisY) * key.animValue, Convert.ToSingle(key.animAxisZ) * key.animValue);
				key.transform.position = key.originTranslate + vector;
				break;
			}
			case EnvironmentAnimation.animationType.rotate:
				// Rotate adds to the current rotation each frame, so animValue acts as a per-frame
				// step, not a pose.
				key.transform.Rotate(new Vector3(Convert.ToSingle(key.animAxisX) * key.animValue, Convert.ToSingle(key.animAxisY) * key.animValue, Convert.ToSingle(key.animAxisZ) * key.animValue));
				break;
			}
		}
	}
}
