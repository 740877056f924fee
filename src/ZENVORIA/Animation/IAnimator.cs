/*
 * Puts an animation controller behind an interface. Parameters and states are addressed by integer
 * ids that come from names, and state queries take a layer index. The interface also exposes root
 * motion deltas, velocity, speed, clip overrides, a queued animation sequence, and saving and
 * loading of parameter values.
 */
using UnityEngine;

namespace ZENVORIA.Animation
{
	public enum UpdateMode {
	    Manual,
	    Normal,
	    FixedUpdate,
	    LateUpdate
	}

	public interface IAnimator
	{
	    bool Enabled { get; set; }

	    /// <summary>
	    /// Resolve names to ids once; the typed get, set and trigger calls below take these ids,
	    /// not names.
	    /// </summary>
	    int GetControlId(string name);
	    int GetStateId(string name);

	    int GetCurrentState(int layer);
	    int GetNextState(int layer);
	    int GetCurrentStateTag(int layer);
	    int GetNextStateTag(int layer);
	    string GetCurrentClipName(int layer);
	    float GetCurrentStateNormalizedTime(int layer);
	    bool CurrentClipHasEvent(int layer, string name);

	    int GetInteger(int controlId);
	    void SetInteger(int controlId, int value);

	    float GetFloat(int controlId);
	    void SetFloat(int controlId, float value);
	    void SetFloat(int controlId, float value, float dampTime, float deltaTime);

	    bool GetBool(int controlId);
	    void SetBool(int controlId, bool value);

	    void ResetTrigger(int controlId);
	    void SetTrigger(int controlId);

	    bool IsInTransition(int layer);
	    void SetLookAtWeight(float weight);

	    void SetLayerWeight(int layerIndex, float weight);

	    float Speed { get; }
	    void SetSpeed(float value);

	    GameObject GameObject { get; }

	    Vector3 DeltaPosition { get; }
	    Quaternion DeltaRotation { get; }
	    Vector3 Velocity { get; }
	    float EffectiveSpeed { get; }

	    bool ApplyRootMotion { get; set; }

	    float GravityWeight { get; }

	    float GetCurrentTime(int layer);
	    void QueueAnimSequence(params string[] sequence);
	    void AdvanceAnimSequence();
	    void SetOverrideClip(AnimationClip originalClip,AnimationClip overrideClip);
	    void Rebind();
		/// <summary>
		/// Lets callers check readiness before using the other members.
		/// </summary>
		bool IsInitialized { get; }
	    void SaveParameters();
	    void LoadParameters();
	}
}
