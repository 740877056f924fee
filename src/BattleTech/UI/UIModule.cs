/*
 * Serves as the base MonoBehaviour for UI modules that UIManager adds, sorts and pools. Init
 * caches the concrete type, checks that a prefab name is available, and fetches the message
 * center, the UIManager singleton and the transforms. It must run before any member that uses
 * uiManager or cTrans, such as the SortBehavior setter, Pool, SiblingIndex or the positioning
 * calls. Visibility toggles the representation child and SetState toggles the occlusion layer, so
 * the component itself stays enabled. Button names go through ProcessButtonPress, which splits
 * single from double presses. An optional frame counter lets subclasses throttle their updates.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using Localize;
using IConvertible = System.IConvertible;
using UnityEngine.UI;
using BattleTech.UI.TMProWrapper;
using System;
using System.Collections.Generic;
using ZENVORIA;
using System.Reflection;
using ZENVORIA.Logging;

namespace BattleTech.UI
{
    /// <summary>
    /// Only one UIModule component is allowed per GameObject.
    /// </summary>
    [DisallowMultipleComponent]
    public class UIModule : MonoBehaviour
    {
        /// <summary>
        /// Read by GetPrefabName and required by ValidatePrefabPath for any module that is not a
        /// submodule and has no name set.
        /// </summary>
        [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
        public sealed class PrefabNameAttr : Attribute
        {
            public string PrefabName { get; private set; }
            public PrefabNameAttr(string prefabName)
            {
                PrefabName = prefabName;
            }
        }

        public enum SortingBehavior
        {
            Normal,         // Parent is a parent
            OnTop,          // Parent becomes top
            OnBottom,       // Parent becomes bottom
            LockedTop,      // always stay on top
            LockedBottom    // always stay on bottom
        };

        public static readonly int[] ValueHacks = new int[] { (int)SortingBehavior.OnBottom, (int)SortingBehavior.LockedTop, (int)SortingBehavior.OnTop, (int)SortingBehavior.LockedBottom, (int)SortingBehavior.Normal };

        /// <summary>
        /// Set once by the first Init; IsType compares against it, so IsType only gives meaningful
        /// answers after Init.
        /// </summary>
        private Type cachedType;

        [SerializeField]
        [Tooltip("The Representation is an empty game object directly below the GameObject that owns the UIModule.\nAll visual components should be children of the Representation. This is how we manage visibilty without disabling the UIModule itself.")]
        protected GameObject representation;

        [SerializeField]
        [Tooltip("Occlusion layers are used to obscure UI elements during unavailable or disabled states. These prevent the UIModule from being interacted with when enabled.")]
        private GameObject occlusionLayer;

        [SerializeField]
        [Tooltip("If true, this module will not be pooled by 'Pool All' calls. Pooling Persistent modules must be done by a direct call to that Modules Pool method.")]
        private bool persistent;

        /// <summary>
        /// Change this through SortBehavior at runtime so a resort is requested; writing the field
        /// alone triggers none.
        /// </summary>
        [SerializeField]
        [Tooltip("Describes the sorting behavior relative to other modules in the node.")]
        private SortingBehavior sortBehavior;    //This is for when a particular subclass always needs to be the parent. Usually the subclass will lock itself this in the init function.

        [SerializeField]
        [Tooltip("If true, only one instance of this module is allowed in any given node.")]
        private bool singleton;

        /// <summary>
        /// Multicast delegate: every added action runs on the next OnPooled, and then the list is
        /// cleared.
        /// </summary>
        private Action onPooledAction;

        protected MessageCenter dem;
        protected UIManager uiManager;
        /// <summary>
        /// Filled by Init; cRTrans stays null when the GameObject has no RectTransform.
        /// </summary>
        private Transform cTrans;
        private RectTransform cRTrans;
        protected AkGameObj audioObject;

        public string PrefabName { get; private set; }
        /// <summary>
        /// Example: GetPrefabName&lt;UIManagerFader&gt;() returns "uixPrf_UIManagerFader".
        /// </summary>
        public static string GetPrefabName<T>() where T : UIModule
        {
            return GetPrefabName(typeof (T));
        }

        /// <summary>
        /// Inherited attributes are not searched, so a subclass without its own attribute yields ""
        /// even if its base class has one.
        /// </summary>
        public static string GetPrefabName(Type t)
        {
            foreach (Attribute attr in t.GetCustomAttributes(typeof (PrefabNameAttr), false))
            {
                var pna = attr as PrefabNameAttr;
                if (pna != null)
                {
                    return pna.PrefabName;
                }
            }

            return "";
        }


        /// <summary>
        /// A non-empty name set before the first Init makes ValidatePrefabPath skip the attribute
        /// check.
        /// </summary>
        public void SetPrefabName(string overrideName)
        {
            PrefabName = overrideName;
        }

        public UIState CurrentState { get; private set; }

        public bool IsSubModule { get; set; }
        public UIModule ParentModule { get; set; }

        public bool Persistent
        {
            get { return persistent; }
            set { persistent = value; } //Being made non-persistent can cause modules to pooled on the next update loop.
        }

        /// <summary>
        /// The setter requests a resort even when the value is unchanged, and it needs uiManager
        /// from Init.
        /// </summary>
        public SortingBehavior SortBehavior
        {
            get { return sortBehavior; }
            set
            {
                sortBehavior = value;
                uiManager.RequestResort(this);
            }
        }

        public bool Singleton
        {
            get { return singleton; }
            set { singleton = value; }
        }

        public readonly List<UIModule> ManagedSubModules = new List<UIModule>();

        /// <summary>
        /// Delegates accumulate; remove one by passing the same delegate to RemoveOnPooledAction.
        /// </summary>
        public void AddOnPooledAction(Action pooledAction)
        {
            onPooledAction += pooledAction;
        }

        public void RemoveOnPooledAction(Action pooledAction)
        {
            onPooledAction -= pooledAction;
        }

        #region Cache Control
        public Transform CachedTransform { get { return cTrans; } }
        public RectTransform CachedRectTransform { get { return cRTrans; } }
        #endregion

        #region Update Rate Control
        
        int minFramesBetweenUpdates;
        int maxFramesBetweenUpdates;
        int currentFrameCountBetweenUpdates;
        int countForNextUpdate;

        /// <summary>
        /// The frame counter is not reset here, so a count left from an earlier rate carries over.
        /// </summary>
        protected void SetUpdateRateValues(int min, int max)
        {
            minFramesBetweenUpdates = min;
            maxFramesBetweenUpdates = max;
            countForNextUpdate = min;
        }

        /// <summary>
        /// Example with min 2 and max 2: calls return false, false, true, then repeat. With min 2
        /// and max 5, each new gap is Random.Range(2, 5), which is 2 to 4 because the integer
        /// maximum is exclusive.
        /// </summary>
        protected bool OkayToUpdateThisFrame()
        {
            //Early out, some UIModules may not apply UpdateRate to the current update function.
            if (minFramesBetweenUpdates == 0 && maxFramesBetweenUpdates == 0)
            {
                return true;
            }
            else if (currentFrameCountBetweenUpdates >= countForNextUpdate)
            {
                if (minFramesBetweenUpdates != maxFramesBetweenUpdates)
                {
                    countForNextUpdate = UnityEngine.Random.Range(minFramesBetweenUpdates, maxFramesBetweenUpdates);
                }
                currentFrameCountBetweenUpdates = 0;
                return true;
            }
            currentFrameCountBetweenUpdates++;
            return false;
        }

        #endregion

        /// <summary>
        /// activeInHierarchy is also false when an ancestor is inactive. With no representation the
        /// getter is false and the setter does nothing; OnVisibilityChange receives the previous
        /// visibility.
        /// </summary>
        public bool Visible
        {
            get { return representation != null && representation.activeInHierarchy; }
            set
            {
                if (representation != null && representation.activeInHierarchy != value)
                {
                    bool lastVisibility = representation.activeInHierarchy;
                    representation.SetActive(value);
                    OnVisibilityChange(lastVisibility);
                }
            }
        }

        /// <summary>
        /// Returns -1 when unparented. The setter maps -1 to 0 and moves the transform only when it
        /// is parented and the index differs.
        /// </summary>
        public int SiblingIndex
        {
            get
            {
                if (cTrans.parent != null)
                    return cTrans.GetSiblingIndex();

                return -1;
            }
            set
            {
                value = (value == -1) ? 0 : value;
                if (cTrans.parent != null && cTrans.GetSiblingIndex() != value)
                {
                    cTrans.SetSiblingIndex(value);
                }
            }
        }

        /// <summary>
        /// Persistent modules are silently kept; use ForcePool to remove them.
        /// </summary>
        public void Pool(bool resort = false)
        {
            if (!persistent)
            {
                uiManager.RemoveModule(this, resort);
            }
        }

        /// <summary>
        /// Removes the module even when persistent, always with a resort.
        /// </summary>
        public void ForcePool()
        {
            if (persistent)
            {
                //We must warn here, Pooling Persistent UI can have very bad effects
                Debug.LogWarning("Pooling Persistent UIModule: " + name);
            }
            uiManager.RemoveModule(this, true);
        }

        public void PositionBelow(UIModule child)
        {
            uiManager.PositionBelow(this, child);
        }

        public void PositionAbove(UIModule parent)
        {
            uiManager.PositionAbove(this, parent);
        }

        /// <summary>
        /// Null or empty names are dropped before reaching ProcessButtonPress.
        /// </summary>
        public void GenerateButtonEvent(string buttonName)
        {
            if (!string.IsNullOrEmpty(buttonName))
            {
                ProcessButtonPress(buttonName);
            }
        }

        /// <summary>
        /// The audio event plays only for a non-empty name, and before the press is processed.
        /// </summary>
        public void GenerateButtonEvent(string buttonName, AudioEventList_ui audioEvent)
        {
            if (!string.IsNullOrEmpty(buttonName))
            {
                PlayAudioEvent(audioEvent);
                ProcessButtonPress(buttonName);
            }
        }

        public GameObject GetRepresentation()
        {
            return representation != null ? representation : gameObject;
        }

        /// <summary>
        /// Walks ParentModule links while the current module is a submodule, stopping early at a
        /// submodule with no parent. Returns this when the module is not a submodule.
        /// </summary>
        public UIModule GetRootModule()
        {
            UIModule cur = this;
            while (cur.IsSubModule)
            {
                if (cur.ParentModule == null)
                {
                    break;
                }
                cur = cur.ParentModule;
            }
            return cur;
        }

        /// <summary>
        /// Posts to WwiseManager's global audio object, not to this module's audioObject.
        /// </summary>
        public void SetAudioSwitch<T>(T switchEnum) where T : struct, IConvertible
        {
            WwiseManager.SetSwitch(switchEnum, WwiseManager.GlobalAudioObject);
        }

        public void PlayAudioEvent(AudioEventList_ui audioEvent)
        {
            WwiseManager.PostEvent(audioEvent, WwiseManager.GlobalAudioObject);
        }

        // Allows modules to define behavior when pressing Escape (done globally)
        // Return true if processed; false if submodule should pass it up.
        public virtual bool HandleEscapeKeypress()
        {
            return false;
        }

        public virtual bool HandleEnterKeypress()
        {
            return false;
        }

        /// <summary>
        /// Fires the button only when this module is visible, the button is active and its state is
        /// Enabled or Highlighted. Returns whether it fired, which suits the Escape and Enter
        /// handlers.
        /// </summary>
        protected bool ClickButtonIfVisible(ZENVORIAButton btn)
        {
            if (btn != null && Visible && btn.gameObject.activeInHierarchy)
            {
                if (btn.State == ButtonState.Enabled || btn.State == ButtonState.Highlighted)
                {
                    btn.OnClicked.Invoke();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each cached reference is fetched only when null, so repeated Init calls are cheap.
        /// Prefab validation runs only on the first call because cachedType gates it.
        /// </summary>
        public virtual void Init()
        {
            if (cachedType == null)
            {
                cachedType = GetType();
                ValidatePrefabPath();
            }
            if (dem == null)
            {
                dem = UnityGameInstance.BattleTechGame.MessageCenter;
            }
            if (uiManager == null)
            {
                uiManager = LazySingletonBehavior<UIManager>.Instance;
            }
            if (cTrans == null)
            {
                cTrans = transform;
            }
            if (cRTrans == null)
            {
                cRTrans = GetComponent<RectTransform>();
            }
            // Clears any pending first click so a double press cannot span a re-init.
            lastClickedTime = -1.0f;
        }

        public virtual void OnVisibilityChange(bool lastVisibility)
        {
        }

        /// <summary>
        /// Overrides must call base for registered pooled actions to run.
        /// </summary>
        public virtual void OnPooled()
        {
           if (onPooledAction != null)
            {
                onPooledAction();
                onPooledAction = null;
            }
        }

        public virtual void OnAddedToHierarchy()
        {
        }

        protected virtual void LateUpdate()
        {
        }

        public virtual void ReceiveButtonPress(string button)
        {
        }

        /// <summary>
        /// -1 means no click is pending for double-press detection.
        /// </summary>
        float lastClickedTime = -1.0f;
        private const float DoubleClickTime = 0.35f;

        /// <summary>
        /// Example: presses at t=10.0, 10.2 and 10.4 give a single press, then a double, then
        /// another double, because lastClickedTime is set to the current time after every press.
        /// The timer is shared by all button names, so pressing A then B within 0.35 s makes B a
        /// double press.
        /// </summary>
        void ProcessButtonPress(string button)
        {
            if (lastClickedTime > 0.0f && (Time.time - lastClickedTime) < DoubleClickTime)
            {
                lastClickedTime = -1.0f;
                RecieveDoubleButtonPress(button);
            }
            else
            {
                ReceiveButtonPress(button);
            }
            lastClickedTime = Time.time;
        }

        protected virtual void RecieveDoubleButtonPress(string button)
        {
        }

        protected virtual void Update()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        /// <summary>
        /// The state is recorded even without an occlusion layer. Disabled and Unavailable show the
        /// layer; every other state hides it.
        /// </summary>
        public virtual void SetState(UIState state)
        {
            CurrentState = state;
            if (occlusionLayer == null)
            {
                return;
            }

            if (state == UIState.Disabled || state == UIState.Unavailable)
            {
                occlusionLayer.SetActive(true);
            }
            else
            {
                occlusionLayer.SetActive(false);
            }
        }

        /// <summary>
        /// Rebuilds the layout of this object and each active RectTransform below it, one by one.
        /// </summary>
        public void ForceRefreshImmediate()
        {
            RectTransform[] rts = gameObject.GetComponentsInChildren<RectTransform>();
            foreach (RectTransform rt in rts)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(rt);
            }
        }

        // Ensures the debug prefab path is valid
        void ValidatePrefabPath()
        {
            // Checks in order: an already set name, then submodule status, then the attribute.
            // IsSubModule must be set before the first Init for a submodule to skip the check.
            if (!string.IsNullOrEmpty(PrefabName))
            {
                return;
            }

            if (IsSubModule)
            {
                // Submodules have their prefab names assigned dynamically, so
                // it's okay if they don't have a prefab name attribute.
                return;
            }

            if (!cachedType.IsDefined(typeof(PrefabNameAttr), false))
            {
                throw new InvalidOperationException($"{cachedType.Name}: UIModules must define a PrefabNameAttribute");
            }
            PrefabName = GetPrefabName(cachedType);
        }

        /// <summary>
        /// Exact type match: a subclass of otherType does not count.
        /// </summary>
        public bool IsType(Type otherType)
        {
            return otherType == cachedType;
        }
    }
}
