// Stand-in for the engine's animation types (Animator, Animation, clips, states, events, StateMachineBehaviour): parameters are kept and read back; nothing is played.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }
    public enum AvatarIKHint { LeftKnee = 0, RightKnee = 1, LeftElbow = 2, RightElbow = 3 }
    public enum HumanBodyBones { Hips = 0, LeftUpperLeg = 1, RightUpperLeg = 2, LeftLowerLeg = 3, RightLowerLeg = 4, LeftFoot = 5, RightFoot = 6 }

    public class AnimatorControllerParameter
    {
        public string name { get; set; } = "";
        public int nameHash => Animator.StringToHash(name);
        public AnimatorControllerParameterType type { get; set; }
    }

    // With no controller running, every layer sits in one neutral state.
    public struct AnimatorStateInfo
    {
        public int fullPathHash => 0;
        public int nameHash => 0;
        public float length => 0f;
        public float speed => 1f;
        public bool loop => false;
        public bool IsName(string name) => false;
        public bool IsTag(string tag) => false;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip => null;
        public float weight => 0f;
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<AnimationClip, AnimationClip> overrides = new Dictionary<AnimationClip, AnimationClip>();
        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimationClip this[AnimationClip original]
        {
            get => original != null && overrides.TryGetValue(original, out var c) ? c : original;
            set { if (original != null) overrides[original] = value; }
        }
    }

    public class Motion : Object { }

    public class AnimationClip : Motion
    {
        readonly List<AnimationEvent> evts = new List<AnimationEvent>();
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationEvent[] events { get => evts.ToArray(); set { evts.Clear(); if (value != null) evts.AddRange(value); } }
    }

    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public AnimationState animationState => null;
        public AnimatorStateInfo animatorStateInfo => new AnimatorStateInfo();
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, AnimatorControllerParameter> declared = new Dictionary<int, AnimatorControllerParameter>();
        readonly Dictionary<int, float> values = new Dictionary<int, float>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                // This is 32-bit FNV-1a over the string's UTF-16 units, while Unity uses its own
                // hash function, so a hash number taken from the engine will not name the same
                // parameter here.
                foreach (char c in name ?? "") { h ^= c; h *= 16777619; }
                return (int)h;
            }
        }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public bool isInitialized => runtimeAnimatorController != null;
        public int layerCount => 1;
        public Vector3 velocity => Vector3.zero;
        // The parameters that have been set so far (no controller asset is read).
        public AnimatorControllerParameter[] parameters { get { var a = new AnimatorControllerParameter[declared.Count]; declared.Values.CopyTo(a, 0); return a; } }

        /// <summary>
        /// Unity changes only the parameters its controller declares and warns about other names;
        /// here any name or id is declared when it is first set, keeping the type of that first
        /// setter, and reading one that was never set gives 0 with no warning.
        /// </summary>
        void Put(string name, AnimatorControllerParameterType type, float v) { int id = StringToHash(name); Declare(id, name, type); values[id] = v; }
        void Put(int id, AnimatorControllerParameterType type, float v) { Declare(id, null, type); values[id] = v; }
        void Declare(int id, string name, AnimatorControllerParameterType type)
        {
            if (!declared.TryGetValue(id, out var p)) declared[id] = p = new AnimatorControllerParameter { type = type, name = name ?? "" };
            else if (name != null) p.name = name;
        }
        float Read(int id) => values.TryGetValue(id, out var v) ? v : 0f;

        public void SetFloat(string name, float value) => Put(name, AnimatorControllerParameterType.Float, value);
        public void SetFloat(int id, float value) => Put(id, AnimatorControllerParameterType.Float, value);
        /// <summary>
        /// The damping arguments are ignored and the value is set at once, whereas Unity moves it
        /// toward the target over dampTime.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(name, value);
        public void SetFloat(int id, float value, float dampTime, float deltaTime) => SetFloat(id, value);
        public float GetFloat(string name) => Read(StringToHash(name));
        public float GetFloat(int id) => Read(id);
        public void SetInteger(string name, int value) => Put(name, AnimatorControllerParameterType.Int, value);
        public void SetInteger(int id, int value) => Put(id, AnimatorControllerParameterType.Int, value);
        public int GetInteger(string name) => (int)Read(StringToHash(name));
        public int GetInteger(int id) => (int)Read(id);
        public void SetBool(string name, bool value) => Put(name, AnimatorControllerParameterType.Bool, value ? 1f : 0f);
        public void SetBool(int id, bool value) => Put(id, AnimatorControllerParameterType.Bool, value ? 1f : 0f);
        public bool GetBool(string name) => Read(StringToHash(name)) != 0f;
        public bool GetBool(int id) => Read(id) != 0f;
        /// <summary>
        /// The trigger stays set until ResetTrigger, since no transition consumes it as one would
        /// in Unity.
        /// </summary>
        public void SetTrigger(string name) => Put(name, AnimatorControllerParameterType.Trigger, 1f);
        public void SetTrigger(int id) => Put(id, AnimatorControllerParameterType.Trigger, 1f);
        public void ResetTrigger(string name) => Put(name, AnimatorControllerParameterType.Trigger, 0f);
        public void ResetTrigger(int id) => Put(id, AnimatorControllerParameterType.Trigger, 0f);

        public float GetLayerWeight(int layerIndex) => layerWeights.TryGetValue(layerIndex, out var w) ? w : (layerIndex == 0 ? 1f : 0f);
        public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
        public bool IsInTransition(int layerIndex) => false;
        public void Play(string stateName) { }
        public void Play(string stateName, int layer) { }
        public void Play(string stateName, int layer, float normalizedTime) { }
        public void Play(int stateNameHash) { }
        public void Play(int stateNameHash, int layer) { }
        public void Play(int stateNameHash, int layer, float normalizedTime) { }
        public void CrossFade(string stateName, float transitionDuration) { }
        public void CrossFade(string stateName, float transitionDuration, int layer) { }
        public void CrossFade(int stateHashName, float transitionDuration, int layer) { }
        public void Update(float deltaTime) { }
        public void Rebind() { }
        public void SetLookAtWeight(float weight) { }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
        public void SetIKHintPosition(AvatarIKHint hint, Vector3 hintPosition) { }
        public void SetIKHintPositionWeight(AvatarIKHint hint, float value) { }
        public Transform GetBoneTransform(HumanBodyBones humanBoneId) => null;
        public T GetBehaviour<T>() where T : StateMachineBehaviour => null;
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour => new T[0];
    }

    public class Avatar : Object
    {
        public bool isValid => false;
    }

    public sealed class AnimationState
    {
        public AnimationClip clip { get; internal set; }
        public string name { get; set; } = "";
        public bool enabled { get; set; }
        public float weight { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float length => clip != null ? clip.length : 0f;
        public WrapMode wrapMode { get; set; }
    }

    // Legacy animation component: clips are listed, playing is a no-op that finishes at once.
    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool isPlaying => false;
        /// <summary>
        /// states is never filled, so this gives null and Play(name) gives false for every name,
        /// whereas Unity's Animation has a state for each clip it holds.
        /// </summary>
        public AnimationState this[string name] => states.Find(s => s.name == name);
        public bool Play() => clip != null;
        public bool Play(string animation) => this[animation] != null;
        public void CrossFade(string animation) { }
        public void CrossFade(string animation, float fadeLength) { }
        public bool IsPlaying(string name) => false;
        public void Stop() { }
        public void Stop(string name) { }
        public void Rewind() { }
        public void Sample() { }
        public IEnumerator GetEnumerator() => states.GetEnumerator();
    }

}
