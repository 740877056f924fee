using System;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.ModSupport;
using System.Linq;
using BattleTech.UI.Tooltips;
using UnityEngine;
using UnityEngine.UI;
using ZENVORIA.Logging;
using ZENVORIA;
using BattleTech.Rendering.UrbanWarfare;
using fastJSON;
using UnityEngine.EventSystems;
using BattleTech.UI.TMProWrapper;
using BattleTech.Rendering;
using SVGImporter;
using System.Collections;

namespace BattleTech.UI
{
    /// <summary>
    /// Owns four layer canvases (UI, in-world, debug, popup), each wrapped in a UINode. It creates
    /// and recycles modules through the DataManager pool, keeps their stacking order, and routes
    /// Escape, Enter and Tab.
    /// </summary>
    public class UIManager : LazySingletonBehavior<UIManager>
    {
        [NonSerialized, JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("UI");

        #region UI Cameras

        [SerializeField]
        private Camera mainUiCamera;

        /// <summary>
        /// Exposes the main UI Camera.
        /// </summary>
        public Camera MainUICamera => mainUiCamera;

        [SerializeField]
        private Camera uiCamera;

        /// <summary>
        /// Exposes the UI Camera
        /// </summary>
        public Camera UICamera => uiCamera;

        [SerializeField]
        private CanvasScaler uiScaler;

        /// <summary>
        /// Holds a reference to the BTCanvasScaler for the UIManager
        /// </summary>
        public BTCanvasScale CurrentScale { get; private set; }

        #endregion

        #region Sub canvases

        #region UIRoot

        [SerializeField]
        private Canvas uiRoot;

        /// <summary>
        /// The UIRoot instance
        /// </summary>
        public Canvas UIRoot => this.uiRoot;

        [SerializeField]
        private CanvasGroup uiRootCanvasGroup;

        /// <summary>
        /// Pairs a layer canvas with its CanvasGroup. modules is kept in stacking order, with
        /// LockedBottom modules at index 0 and LockedTop modules at the end.
        /// </summary>
        class UINode
        {
            public string Name => gameObject.name;

            public Canvas canvas;
            public CanvasGroup group;
            public List<UIModule> modules;
            public Transform nodeTransform;
            public GameObject gameObject;

            public UINode(Canvas canvas, CanvasGroup group)
            {
                this.canvas = canvas;
                this.group = group;
                nodeTransform = canvas.transform;
                gameObject = canvas.gameObject;
                modules = new List<UIModule>();
            }

            public void Init()
            {
                // Collects every active UIModule at any depth under the canvas at startup, since
                // this overload skips inactive ones, and inits each in hierarchy order.
                foreach (var child in canvas.GetComponentsInChildren<UIModule>())
                {
                    child.Init();
                    modules.Add(child);
                }
            }

            public bool Enabled
            {
                // Only the Canvas component is toggled, so the GameObject and its modules stay
                // active while not drawn.
                get { return canvas.enabled; }
                set { canvas.enabled = value; }
            }
        }

        private UINode uiNode;

        #endregion

        #region InWorldRoot

        [SerializeField]
        private Canvas uiInWorldRoot;

        /// <summary>
        /// The UIInworldRoot instance
        /// </summary>
        public Canvas InWorldRoot => this.uiInWorldRoot;

        [SerializeField]
        private CanvasGroup uiInWorldRootCanvasGroup;

        UINode inWorldNode;

        #endregion

        #region Debug

        [SerializeField]
        private Canvas debugRoot;

        [SerializeField]
        private CanvasGroup debugRootCanvasGroup;

        UINode debugNode;

        #endregion

        #region PopupRoot

        [SerializeField]
        private Canvas popupRoot;

        /// <summary>
        /// The PopupRoot instance
        /// </summary>
        public Canvas PopupRoot => this.popupRoot;

        [SerializeField]
        private CanvasGroup popupRootCanvasGroup;

        UINode popupNode;

        public UIManagerFader_Controller FaderController;

        #endregion

        #endregion


        private const int MIN_RES_X = 1080;
        private const int MIN_RES_Y = 720;
        private const float MIN_MATCH_RATIO = 1f;
        private const float DEF_MATCH_RATIO = 0.2f;
        public const int DEF_RES_X = 1920;
        public const int DEF_RES_Y = 1080;

        /// <summary>
        /// Exposes the UIColorRefs
        /// </summary>
        public UIColorRefs UIColorRefs { get; private set; }

        /// <summary>
        /// Exposes the DataManager
        /// </summary>
        public DataManager dataManager { get; private set; }

        /// <summary>
        /// Exposes the UIConstants
        /// </summary>
        public UILookAndColorConstants UILookAndColorConstants { get; private set; }
        
        /// <summary>
        /// Holds a list of prefabs instantiated by the UimManager
        /// </summary>
        List<string> instantiatedPrefabs = new List<string>();

        /// <summary>
        /// Selectables eligible for Tab navigation. AddModule fills it; RemoveModule and
        /// PoolAllModules empty it.
        /// </summary>
        HashSet<Selectable> selectables = new HashSet<Selectable>();

        protected override void Awake()
        {
            base.Awake();

            //We may have been isntantiated to soon
            if (!this.SingletonInit(true))
            {
                return;
            }

            if (uiRoot != null)
            {
                uiNode = new UINode(uiRoot, uiRootCanvasGroup);
                uiNode.Init();
                UIRootInteractionBlockedDuringCameraTransition = false;
            }

            if (uiInWorldRoot != null)
            {
                inWorldNode = new UINode(uiInWorldRoot, uiInWorldRootCanvasGroup);
                inWorldNode.Init();
            }

            if (debugRoot != null)
            {
                debugNode = new UINode(debugRoot, debugRootCanvasGroup);
                debugNode.Init();
            }

            if (popupRoot != null)
            {
                popupNode = new UINode(popupRoot, popupRootCanvasGroup);
                popupNode.Init();
                // Children already under the popup canvas at startup are counted so
                // PopupRootTopIndex counts only those added later.
                PopupRootTopModuleCount = popupNode.nodeTransform.childCount;
            }

            dataManager = UnityGameInstance.BattleTechGame.DataManager;
            this.UIColorRefs = this.GetComponent<UIColorRefs>();
            this.UILookAndColorConstants = this.GetComponent<UILookAndColorConstants>();

            FaderController = this.GetComponent<UIManagerFader_Controller>();
            FaderController.Init();

            UIRootGraphicRaycaster = uiRoot.GetComponent<GraphicRaycaster>();
            PopupRootGraphicRaycaster = popupRoot.GetComponent<GraphicRaycaster>();
            DebugRootGraphicRaycaster = debugRoot.GetComponent<GraphicRaycaster>();
            InWorldRootGraphicRaycaster = uiInWorldRoot.GetComponent<GraphicRaycaster>();

            ped = new PointerEventData(EventSystem.current);
            // -1 is the pointer id Unity's input modules use for the left mouse button.
            ped.pointerId = -1;
            eventSystem = EventSystem.current;
        }

        public bool ToggleUINode
        {
            // Reports false when the node was never created.
            get { return uiNode != null ? uiNode.Enabled : false; }
            set { uiNode.Enabled = (uiNode != null) ? value : false; }
        }

        public bool ToggleInWorldNode
        {
            get { return inWorldNode != null ? inWorldNode.Enabled : false; }
            set { inWorldNode.Enabled = (inWorldNode != null) ? value : false; }
        }
        public bool ToggleDebugNode
        {
            get { return debugNode != null ? debugNode.Enabled : false; }
            set { debugNode.Enabled = (debugNode != null) ? value : false; }
        }

        public bool TogglePopupNode
        {
            get { return popupNode != null ? popupNode.Enabled : false; }
            set { popupNode.Enabled = (popupNode != null) ? value : false; }
        }

        protected virtual void LateUpdate()
        {
        }

        EventSystem eventSystem;
        private void Update()
        {
            // Escape and Enter are exclusive: if both are released in the same frame, only Escape
            // is handled. Tab handling below runs either way.
            if (BTInput.Instance.Key_Escape().WasReleased)
            {
                logger.Log($"[{Time.time}] Escape key released");
                HandleEscapeKeypress();
            }
            else if (BTInput.Instance.Key_Return().WasReleased)
            {
                logger.Log($"[{Time.time}] Enter key released");
                HandleEnterKeypress();
            }

            #region Tab Handling 
            // eventSystem is captured once in Awake; if there was no EventSystem then, Tab
            // navigation stays off.
            if (eventSystem == null)
                return;

            // A Tab release with Shift held sets both flags, so wasShiftTab alone decides the
            // direction.
            bool wasPressTab = Input.GetKeyUp(KeyCode.Tab);
            
            bool wasShiftTab = false;
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
                wasShiftTab = Input.GetKeyUp(KeyCode.Tab);

            if (wasPressTab || wasShiftTab)
            {
                Selectable currentSelectable = null;
                if (eventSystem.currentSelectedGameObject != null)
                {
                    currentSelectable = eventSystem.currentSelectedGameObject.GetComponent<Selectable>();
                }

                Selectable nextSelectable = null;
                // With nothing selected, start from the first registered Selectable and keep
                // following navigation up (down with Shift) until it runs out, landing on the far
                // end of that chain. The starting element is whichever one the HashSet enumerates
                // first, and the code sets no order for that.
                if (currentSelectable == null && selectables.Count > 0)
                {
                    var enumerator = selectables.GetEnumerator();
                    if (enumerator.MoveNext())
                    {
                        Selectable s = enumerator.Current;
                        while (s != null)
                        {
                            nextSelectable = s;
                            s = wasShiftTab ? nextSelectable.FindSelectableOnDown() : nextSelectable.FindSelectableOnUp();
                        }
                    }
                }
                else 
                {
                    // Tab follows navigation down and Shift+Tab follows it up. A selected object
                    // without a Selectable gives no target.
                    if (currentSelectable != null)
                        nextSelectable = wasShiftTab ? currentSelectable.FindSelectableOnUp() : currentSelectable.FindSelectableOnDown();
                }

                if (nextSelectable)
                {
                    ZENVORIA_InputField iF = nextSelectable.GetComponent<ZENVORIA_InputField>();
                    if (iF != null)
                    {
                        // A synthetic click puts the input field into the same state as a user
                        // click, not just a plain selection.
                        iF.OnPointerClick(new PointerEventData(eventSystem));
                    }
                }
                

                // When no target was found, this passes null, which clears the current selection.
                eventSystem.SetSelectedGameObject(nextSelectable ? nextSelectable.gameObject : null, new BaseEventData(eventSystem));
            }
            #endregion
        }

        /// <summary>
        /// Fallbacks run only when Escape reaches no visible module on the popup or UI canvas.
        /// </summary>
        Stack<EscapeKeyFallback> EscFallbackStack = new Stack<EscapeKeyFallback>();
        EscapeKeyFallback EscKeyHandler;
        public delegate void EscapeKeyFallback();

        private void HandleEscapeKeypress()
        {
            logger.Log("handling escape keypress");
            // Popups are asked before the main root. The fallback stack is used only when no
            // visible module on either canvas claims the key.
            if (HandleEscapeKeypress(popupRoot))
            {
                return;
            }

            if (HandleEscapeKeypress(uiRoot)) 
            {
                return;
            }

            if (IsThereAnEscKeyHandler())
            {
                // The top fallback is called but not popped; it stays until its owner calls
                // PopEscKeyHandler.
                EscFallbackStack.Peek()();
            }
        }

        private void HandleEnterKeypress()
        {
            logger.Log("handling enter keypress");
            if (HandleEnterKeypress(popupRoot))
            {
                return;
            }

            HandleEnterKeypress(uiRoot);
        }

        private bool HandleEscapeKeypress(Canvas uiRoot)
        {
            //go through all the modules in reverse order.
            Transform canvas = uiRoot.transform;
            // Later children of a canvas draw over earlier ones, so walking from the last child
            // asks the topmost visible module first. Only modules directly under the canvas are
            // asked, and the first one that returns true ends the search.
            for (int i = canvas.childCount - 1; i >= 0; i--)
            {
                Transform child = canvas.GetChild(i);
                UIModule module = child.GetComponent<UIModule>();
                if (module != null && module.Visible)
                {
                    bool handled = module.HandleEscapeKeypress();
                    if (handled)
                    {
                        //Clear all tooltips.
                        TooltipManager.Instance.ClearTooltip();
                        return true;
                    }
                }
            }

            return false;
        }

        private bool HandleEnterKeypress(Canvas uiRoot)
        {
            //go through all the modules in reverse order.
            Transform canvas = uiRoot.transform;
            for (int i = canvas.childCount - 1; i >= 0; i--)
            {
                Transform child = canvas.GetChild(i);
                UIModule module = child.GetComponent<UIModule>();
                if (module != null && module.Visible)
                {
                    bool handled = module.HandleEnterKeypress();
                    if (handled)
                    {
                        //Clear all tooltips.
                        TooltipManager.Instance.ClearTooltip();
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Update the Canvas scalers
        /// </summary>
        /// <param name="scale">New canvas size</param>
        public void SetReferenceResolution(BTCanvasScale scale)
        {

        }

        #region Module Utilities

        #region UIModules

        /// <summary>
        /// Gets the UIModule of the given type from the cache if it exists, otherwise it instantiates it from the prefab.
        /// This allows caching to be invisble to the user.
        /// </summary>
        /// <typeparam name="T">Type of UI Module.</typeparam>
        /// <param name="prefabOverride">Optional override prefab name.</param>
        /// <returns>The UI Module.</returns>
        public T GetOrCreateUIModule<T>(string prefabOverride = "", bool resort = true) where T : UIModule
        {
            return GetOrCreateAtNode<T>(GetPrefabName<T>(prefabOverride), uiNode, resort: resort);
        }

        /// <summary>
        /// Gets the UIModule of the given type from the cache if it exists, otherwise it instantiates it from the prefab.
        /// This allows caching to be invisble to the user.
        /// </summary>
        /// <typeparam name="T">Type of UI Module.</typeparam>
        /// <param name="prefabOverride">Optional override prefab name.</param>
        /// <returns>The UI Module.</returns>
        public T CreateUIModule<T>(string prefabOverride = "", bool resort = true) where T : UIModule
        {
            return GetOrCreateAtNode<T>(GetPrefabName<T>(prefabOverride), uiNode, false, resort: resort);
        }

        /// <summary>
        /// Gets the UIModule of the given type from the cache if it exists, otherwise it instantiates it from the prefab.
        /// This allows caching to be invisble to the user.
        /// </summary>
        /// <typeparam name="T">Type of UI Module.</typeparam>
        /// <param name="prefabOverride">Optional override prefab name.</param>
        /// <returns>The UI Module.</returns>
        public UIModule GetOrCreateUIModule(Type moduleType, string prefabOverride = "", bool resort = true)
        {
            return GetOrCreateAtNode(moduleType, GetPrefabName(moduleType, prefabOverride), uiNode, resort: resort);
        }

        /// <summary>
        /// Gets the UIModule of the given type from the cache if it exists, otherwise it instantiates it from the prefab.
        /// This allows caching to be invisble to the user.
        /// </summary>
        /// <typeparam name="T">Type of UI Module.</typeparam>
        /// <param name="prefabOverride">Optional override prefab name.</param>
        /// <returns>The UI Module.</returns>
        public UIModule CreateUIModule(Type moduleType, string prefabOverride = "", bool resort = true)
        {
            return GetOrCreateAtNode(moduleType, GetPrefabName(moduleType, prefabOverride), uiNode, false, resort: resort);
        }

        /// <summary>
        /// Use this method to add an already instantiated UI Module.
        /// </summary>
        /// <param name="module"></param>
        public void AddUIModule(UIModule module, int depth = -1, bool resort = true)
        {
            AddModule(module, uiNode, depth, resort: resort);
        }

        #endregion

        #region InWorldModules

        /// <summary>
        /// Gets the InWorldModule of the given type from the cache if it exists, otherwise it instantiates it from the prefab.
        /// This allows caching to be invisble to the user.
        /// </summary>
        /// <typeparam name="T">Type of InWorld Module.</typeparam>
        /// <param name="prefabOverride">Optional override prefab name.</param>
        /// <returns>The InWorld Module.</returns>
        public T GetOrCreateInWorldModule<T>(string prefabOverride = "", bool resort = false) where T : UIModule
        {
            return GetOrCreateAtNode<T>(GetPrefabName<T>(prefabOverride), inWorldNode, resort: resort);
        }

        /// <summary>
        /// Gets the InWorldModule of the given type from the cache if it exists, otherwise it instantiates it from the prefab.
        /// This allows caching to be invisble to the user.
        /// </summary>
        /// <typeparam name="T">Type of InWorld Module.</typeparam>
        /// <param name="prefabOverride">Optional override prefab name.</param>
        /// <returns>The InWorld Module.</returns>
        public T CreateInWorldModule<T>(string prefabOverride = "", bool resort = false) where T : UIModule
        {
            return GetOrCreateAtNode<T>(GetPrefabName<T>(prefabOverride), inWorldNode, false, resort: resort);
        }

        /// <summary>
        /// Gets the InWorldModule of the given type from the cache if it exists, otherwise it instantiates it from the prefab.
        /// This allows caching to be invisble to the user.
        /// </summary>
        /// <typeparam name="T">Type of InWorld Module.</typeparam>
        /// <param name="prefabOverride">Optional override prefab name.</param>
        /// <returns>The InWorld Module.</returns>
        public UIModule GetOrCreateInWorldModule(Type moduleType, string prefabOverride = "", bool resort = false)
        {
            return GetOrCreateAtNode(moduleType, GetPrefabName(moduleType, prefabOverride), inWorldNode, resort: resort);
        }

        /// <summary>
        /// Gets the InWorldModule of the given type from the cache if it exists, otherwise it instantiates it from the prefab.
        /// This allows caching to be invisble to the user.
        /// </summary>
        /// <typeparam name="T">Type of InWorld Module.</typeparam>
        /// <param name="prefabOverride">Optional override prefab name.</param>
        /// <returns>The InWorld Module.</returns>
        public UIModule CreateInWorldModule(Type moduleType, string prefabOverride = "", bool resort = false)
        {
            return GetOrCreateAtNode(moduleType, GetPrefabName(moduleType, prefabOverride), inWorldNode, false, resort: resort);
        }

        /// <summary>
        /// Use this method to add an already instantiated InWorld Module.
        /// </summary>
        /// <param name="module"></param>
        public void AddInWorldModule(UIModule module, int depth = -1, bool resort = false)
        {
            AddModule(module, inWorldNode, depth, resort: resort);
        }

        #endregion

        #region Debug

        /// <summary>
        /// Gets the DebugModule of the given type from the cache if it exists, otherwise it instantiates it from the prefab.
        /// This allows caching to be invisble to the user.
        /// </summary>
        /// <typeparam name="T">Type of Debug Module.</typeparam>
        /// <param name="prefabOverride">Optional override prefab name.</param>
        /// <returns>The Debug Module.</returns>
        public T GetOrCreateDebugModule<T>(string prefabOverride = "", bool resort = true) where T : UIModule
        {
            return GetOrCreateAtNode<T>(GetPrefabName<T>(prefabOverride), debugNode, resort: resort);
        }

        /// <summary>
        /// Gets the DebugModule of the given type from the cache if it exists, otherwise it instantiates it from the prefab.
        /// This allows caching to be invisble to the user.
        /// </summary>
        /// <typeparam name="T">Type of Debug Module.</typeparam>
        /// <param name="prefabOverride">Optional override prefab name.</param>
        /// <returns>The Debug Module.</returns>
        public T CreateDebugModule<T>(string prefabOverride = "", bool resort = true) where T : UIModule
        {
            return GetOrCreateAtNode<T>(GetPrefabName<T>(prefabOverride), debugNode, false, resort: resort);
        }

        /// <summary>
        /// Gets the DebugModule of the given type from the cache if it exists, otherwise it instantiates it from the prefab.
        /// This allows caching to be invisble to the user.
        /// </summary>
        /// <typeparam name="T">Type of Debug Module.</typeparam>
        /// <param name="prefabOverride">Optional override prefab name.</param>
        /// <returns>The Debug Module.</returns>
        public UIModule GetOrCreateDebugModule(Type moduleType, string prefabOverride = "", bool resort = true)
        {
            return GetOrCreateAtNode(moduleType, GetPrefabName(moduleType, prefabOverride), debugNode, resort: resort);
        }

        /// <summary>
        /// Gets the DebugModule of the given type from the cache if it exists, otherwise it instantiates it from the prefab.
        /// This allows caching to be invisble to the user.
        /// </summary>
        /// <typeparam name="T">Type of Debug Module.</typeparam>
        /// <param name="prefabOverride">Optional override prefab name.</param>
        /// <returns>The Debug Module.</returns>
        public UIModule CreateDebugModule(Type moduleType, string prefabOverride = "", bool resort = true)
        {
            return GetOrCreateAtNode(moduleType, GetPrefabName(moduleType, prefabOverride), debugNode, false, resort: resort);
        }

        /// <summary>
        /// Use this method to add an already instantiated Debug Module.
        /// </summary>
        /// <param name="module"></param>
        public void AddDebugModule(UIModule module, int depth = -1, bool resort = true)
        {
            AddModule(module, debugNode, depth, resort: resort);
        }

        #endregion

        #region Popups
        /// <summary>
        /// Example: 2 children at startup and 5 now gives 3.
        /// </summary>
        public int PopupRootTopIndex => popupNode.nodeTransform.childCount - PopupRootTopModuleCount;
        int PopupRootTopModuleCount;

        /// <summary>
        /// Gets the PopupModule of the given type from the cache if it exists, otherwise it instantiates it from the prefab.
        /// This allows caching to be invisble to the user.
        /// </summary>
        /// <typeparam name="T">Type of Popup Module.</typeparam>
        /// <param name="prefabOverride">Optional override prefab name.</param>
        /// <returns>The Popup Module.</returns>
        public T GetOrCreatePopupModule<T>(string prefabOverride = "", bool resort = true) where T : UIModule
        {
            return GetOrCreateAtNode<T>(GetPrefabName<T>(prefabOverride), popupNode, resort: resort);
        }

        /// <summary>
        /// Gets the PopupModule of the given type from the cache if it exists, otherwise it instantiates it from the prefab.
        /// This allows caching to be invisble to the user.
        /// </summary>
        /// <typeparam name="T">Type of Popup Module.</typeparam>
        /// <param name="prefabOverride">Optional override prefab name.</param>
        /// <returns>The Popup Module.</returns>
        public T CreatePopupModule<T>(string prefabOverride = "", bool resort = true) where T : UIModule
        {
            return GetOrCreateAtNode<T>(GetPrefabName<T>(prefabOverride), popupNode, false, resort: resort);
        }

        /// <summary>
        /// Gets the PopupModule of the given type from the cache if it exists, otherwise it instantiates it from the prefab.
        /// This allows caching to be invisble to the user.
        /// </summary>
        /// <typeparam name="T">Type of Popup Module.</typeparam>
        /// <param name="prefabOverride">Optional override prefab name.</param>
        /// <returns>The Popup Module.</returns>
        public UIModule GetOrCreatePopupModule(Type moduleType, string prefabOverride = "", bool resort = true)
        {
            return GetOrCreateAtNode(moduleType, GetPrefabName(moduleType, prefabOverride), popupNode, resort: resort);
        }

        /// <summary>
        /// Gets the PopupModule of the given type from the cache if it exists, otherwise it instantiates it from the prefab.
        /// This allows caching to be invisble to the user.
        /// </summary>
        /// <typeparam name="T">Type of Popup Module.</typeparam>
        /// <param name="prefabOverride">Optional override prefab name.</param>
        /// <returns>The Popup Module.</returns>
        public UIModule CreatePopupModule(Type moduleType, string prefabOverride = "", bool resort = true)
        {
            return GetOrCreateAtNode(moduleType, GetPrefabName(moduleType, prefabOverride), popupNode, false, resort: resort);
        }

        /// <summary>
        /// Use this method to add an already instantiated Popup Module.
        /// </summary>
        /// <param name="module"></param>
        public void AddPopupModule(UIModule module, int depth = -1, bool resort = true)
        {
            AddModule(module, popupNode, depth, resort: resort);
        }

        #endregion

        /// <summary>
        /// Positions the module below the parent module
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="module"></param>
        public void PositionBelow(UIModule parent, UIModule child)
        {
            if (!Contains(parent))
            {
                logger.LogWarning("Parent module not found in hierarchy");
                return;
            }

            // The child goes to the parent's SiblingIndex + 1 in the parent's node; PositionModule
            // clamps it to the list length. Example: a parent at 3 gives 4.
            int depth = parent.SiblingIndex + 1;
            UINode node = GetBackingNode(parent);
            PositionModule(node, child, depth);
        }

        /// <summary>
        /// Positions the module above the parent module
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="module"></param>
        public void PositionAbove(UIModule parent, UIModule child)
        {
            if (!Contains(parent))
            {
                logger.LogWarning("Parent module not found in hierarchy");
                return;
            }

            // One index before the parent, never below 0. Example: a parent at 3 gives 2, and a
            // parent at 0 gives 0.
            int depth = Mathf.Max(parent.SiblingIndex - 1, 0);
            UINode node = GetBackingNode(parent);
            PositionModule(node, child, depth);
        }

        /// <summary>
        /// Requests that the module be removed from it's container. The module may not be 
        /// immediately removed from the hierarchy if it's still playing intro/outro visual effects.
        /// </summary>
        /// <param name="module"></param>
        public void RemoveModule(UIModule module, bool resort = true)
        {
            // A module found in no node is ignored. Its Selectables are unregistered and it leaves
            // the node list before it is unparented and pooled, so Tab navigation and lookups no
            // longer see it.
            UINode node = GetBackingNode(module);
            if (node != null)
            {
                Selectable[] selectables = module.GetComponentsInChildren<Selectable>();
                foreach (Selectable selectable in selectables)
                {
                    if (this.selectables.Contains(selectable))
                    {
                        this.selectables.Remove(selectable);
                    }
                }
                node.modules.Remove(module);

                if (resort)
                    ResortNodeModules(node);

                module.CachedTransform.SetParent(null);
                PoolModule(module);
            }
        }

        internal void RequestResort(UIModule module)
        {
            // Depth -1 makes PositionModule place the module by its SortBehavior again, within the
            // node it already belongs to.
            PositionModule(GetBackingNode(module), module, -1);
        }

        void ResortNodeModules(UINode node)
        {
            if (node == null)
                return;

            for (int i = 0; i < node.modules.Count; i++)
            {
                // The list order is the stacking order; each module's SiblingIndex is rewritten to
                // its list index. Callers that pass resort false leave those values stale until a
                // later resort.
                node.modules[i].SiblingIndex = i;
            }
        }

        #region Hide/Show Modules

        public void HideAllModules()
        {
            HideAllUIModules();
            HideAllPopupModules();
            HideAllDebugModules();
            HideAllInWorldModules();
        }

        public void HideAndDisableAllModules()
        {
            HideAndDisableAllUIModules();
            HideAndDisableAllPopupModules();
            HideAndDisableAllDebugModules();
            HideAndDisableAllInWorldModules();
        }

        public void HideAllUIModules()
        {
            HideAllModulesHelper(uiNode.modules);
        }

        public void HideAndDisableAllUIModules()
        {
            HideAllModulesHelper(uiNode.modules, true);
        }

        public void HideAllPopupModules()
        {
            HideAllModulesHelper(popupNode.modules);
        }

        public void HideAndDisableAllPopupModules()  
        {
            HideAllModulesHelper(popupNode.modules, true);
        }

        public void HideAllDebugModules()
        {
            HideAllModulesHelper(debugNode.modules);
        }

        public void HideAndDisableAllDebugModules()
        {
            HideAllModulesHelper(debugNode.modules, true);
        }

        public void HideAllInWorldModules()
        {
            HideAllModulesHelper(inWorldNode.modules);
        }

        public void HideAndDisableAllInWorldModules()
        {
            HideAllModulesHelper(inWorldNode.modules, true);
        }

        #endregion

        private void HideAllModulesHelper(IEnumerable<UIModule> modules, bool disable = false)
        {
            foreach (var module in modules)
            {
                // Only modules that are both Persistent and Singleton survive a hide-all. A module
                // missing either flag is hidden, and disabled when asked.
                if (!module.Persistent || !module.Singleton)
                {
                    module.Visible = false;

                    if (disable)
                    {
                        // This turns off only the UIModule component; the GameObject stays active.
                        module.enabled = false;
                    }
                }
            }
        }

        #region Pool Modules

        /// <summary>
        /// Requests that all available UI Modules across all containers should be pooled.
        /// </summary>
        public void PoolAllModules()
        {
            PoolAllUIModules();
            PoolAllPopupModules();
            PoolAllDebugModules();
            PoolAllInWorldModules();
            // Pooling every module also drops all Tab registrations and switches every layer
            // canvas back on, so the next screen never starts with a layer left off by a Toggle
            // property.
            selectables.Clear();
            TogglePopupNode = true;
            ToggleUINode = true;
            ToggleInWorldNode = true;
            ToggleDebugNode = true;
        }

        /// <summary>
        /// Requests that all UI Modules in the normal container should be pooled.
        /// </summary>
        public void PoolAllUIModules()
        {
            PoolModuleHelper(uiNode.modules.ToArray());
        }

        /// <summary>
        /// Requests that all UI Modules in the popup container should be pooled.
        /// </summary>
        public void PoolAllPopupModules()
        {
            PoolModuleHelper(popupNode.modules.ToArray());
        }

        /// <summary>
        /// Requests that all UI Modules in the Debug container should be pooled.
        /// </summary>
        public void PoolAllDebugModules()
        {
            PoolModuleHelper(debugNode.modules.ToArray());
        }

        /// <summary>
        /// Requests that all UI Modules in the inworld container should be pooled.
        /// </summary>
        public void PoolAllInWorldModules()
        {
            PoolModuleHelper(inWorldNode.modules.ToArray());
        }

        private void PoolModuleHelper(UIModule[] toPool)
        {
            // To avoid CC and concurrent modification exception issues we execute the Pool() method via
            // iteration of a snapshot of the list that we can safely iterate and execute.
            for (int i = 0; i < toPool.Length; i++)
            {
                toPool[i].Pool();
            }
        }

        #endregion

        /// <summary>
        /// Requests that the uiManager flush all of its cached UIModules/prefabs. 
        /// This is typically called at the end of a context or scene change.
        /// </summary>
        public void FlushPooledUIModules()
        {
            dataManager.ClearPooledGameObjects(instantiatedPrefabs);
            // The names are cleared so later creations register them again for the next flush.
            instantiatedPrefabs.Clear();
        }

        /// <summary>
        /// Checks the UIModule is in  the Modules List
        /// </summary>
        /// <param name="module">Module to check, parent module is allowed.</param>
        /// <returns>True if the module is in the UiModule list</returns>
        public bool Contains(UIModule module)
        {
            return GetBackingNode(module) != null;
        }

        /// <summary>
        /// Performs a search across all three roots.
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        public UIModule Find(Predicate<UIModule> match)
        {
            // The search order is UI root, then popup, then debug; the in-world node is not
            // searched.
            UIModule module = uiNode.modules.Find(match);
            if (module == null)
            {
                module = popupNode.modules.Find(match);
            }
            if (module == null)
            {
                module = debugNode.modules.Find(match);
            }

            return module;
        }

        /// <summary>
        /// Performs a search across all containers for the first module that matches the provided type
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetFirstModule<T>() where T : UIModule
        {
            T module = GetFirstModule<T>(uiNode);
            if (module == null)
            {
                module = GetFirstModule<T>(popupNode);
            }
            if (module == null)
            {
                module = GetFirstModule<T>(debugNode);
            }
            return module;
        }

        /// <summary>
        /// Performs a search across all containers for the first module that matches the provided type
        /// </summary>
        /// <param name="moduleType"></param>
        /// <returns></returns>
        public UIModule GetFirstModule(Type moduleType)
        {
            UIModule module = GetFirstModule(moduleType, uiNode);
            if (module == null)
            {
                module = GetFirstModule(moduleType, popupNode);
            }
            if (module == null)
            {
                module = GetFirstModule(moduleType, debugNode);
            }
            return module;
        }

        UIModule GetOrCreateAtNode(
            Type moduleType, string prefabName, UINode node, bool tryGet = true, bool resort = true)
        {
            UIModule module = tryGet ? GetFirstModule(moduleType, node) : null;
            if (module == null)
            {
                if (!instantiatedPrefabs.Contains(prefabName))
                {
                    instantiatedPrefabs.Add(prefabName);
                }

                GameObject prefab = dataManager.PooledInstantiate(prefabName, BattleTechResourceType.UIModulePrefabs);
                // Without a prefab, the module is built on a new object of its own.
                prefab = prefab ?? BuildWithoutPrefab(prefabName, moduleType);
                module = prefab.GetComponent(moduleType) as UIModule;
                module.SetPrefabName(prefabName);
                AddModule(module, node, -1, resort: resort);
            }

            return module;
        }

        T GetOrCreateAtNode<T>(string prefabName, UINode node, bool tryGet = true, bool resort = true) where T : UIModule
        {
            // The generic lookup also matches on prefab name, and GetPrefabName never returns an
            // empty name. So a module created from an override prefab is not reused for the
            // default prefab, and the reverse. The Type overload matches on type only.
            T module = tryGet ? GetFirstModule<T>(node, prefabName) : null;
            if (module == null)
            {
                // The list is kept free of duplicates so FlushPooledUIModules clears each prefab's
                // pool once.
                if (!instantiatedPrefabs.Contains(prefabName))
                {
                    instantiatedPrefabs.Add(prefabName);
                }

                GameObject prefab = dataManager.PooledInstantiate(prefabName, BattleTechResourceType.UIModulePrefabs);
                prefab = prefab ?? BuildWithoutPrefab(prefabName, typeof(T));
                module = prefab.GetComponent<T>();
                module.SetPrefabName(prefabName);
                AddModule(module, node, -1, resort: resort);
            }

            return module;
        }

        /// <summary>
        /// The plainest form of a module whose prefab can't load: the module on a new UI object, each object and
        /// component that its serialized fields look up on a child of its own (two levels deep unless told), awake once
        /// all are in (under the parent given, if any). The host builds the UI's element prefabs the same way.
        /// </summary>
        public static GameObject BuildWithoutPrefab(string prefabName, Type moduleType, Transform parent = null, int depth = 2)
        {
            var go = new GameObject(prefabName, typeof(RectTransform));
            go.SetActive(false);
            go.transform.SetParent(parent, false);
            var module = go.AddComponent(moduleType);
            FillLookups(module, depth);
            // The faders' prefab: kept through 'pool all' calls, its tween fading the colour of its image.
            if (module is UIManagerFader fader)
            {
                fader.Persistent = true;
                var fade = go.GetComponentInChildren<DG.Tweening.DOTweenAnimation>(true);
                fade.target = go.GetComponentInChildren<Graphic>(true);
                fade.animationType = DG.Tweening.Core.DOTweenAnimationType.Color;
                fade.autoPlay = false;
            }
            go.SetActive(true);
            return go;
        }

        public static void FillLookups(Component owner, int depth)
        {
            var fields = new List<System.Reflection.FieldInfo>();
            for (Type t = owner.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                fields.AddRange(t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));
            // A module's representation is its first part: the others lie under it.
            foreach (var field in fields.OrderBy(f => f.DeclaringType != typeof(UIModule) || f.Name != "representation"))
            {
                Type ft = field.FieldType, et = ft.IsArray ? ft.GetElementType() : ft;
                // An input field's placeholder is a text of the game's, as it is in a prefab.
                if (owner is ZENVORIA_InputField && field.Name == "m_Placeholder") ft = et = typeof(LocalizableText);
                bool serialized = (field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsNotSerialized;
                object current = field.GetValue(owner);
                // A field hidden from the inspector is set by code (e.g. the screen that opened this one), not by the prefab.
                // A toggle is in a radio set only where the prefab or the code puts it into one: alone in a set of its own,
                // a selected toggle could not be switched off.
                bool parts = (et == typeof(GameObject) || typeof(Component).IsAssignableFrom(et) && !et.IsAbstract && et != typeof(Component))
                    && !field.IsDefined(typeof(HideInInspector), false) && !(field.DeclaringType == typeof(ZENVORIAToggle) && field.Name == "parent");
                // A serialized array or list that the prefab leaves empty is loaded empty, not null.
                if (serialized && current == null && (ft.IsArray || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
                    field.SetValue(owner, current = ft.IsArray ? Array.CreateInstance(et, 0) : Activator.CreateInstance(ft));
                // So is a serialized event: loaded with no listeners.
                if (serialized && current == null && typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(ft) && !ft.IsAbstract)
                    field.SetValue(owner, current = Activator.CreateInstance(ft));
                if (!serialized || !parts || (ft.IsArray ? ((Array)current).Length > 0 : (UnityEngine.Object)current != null))
                    continue;
                if (!ft.IsArray)
                {
                    field.SetValue(owner, Part(owner, field.Name, ft, depth));
                    continue;
                }
                // An array of parts gets four, a lance's worth: the screens index their slot arrays by lance position.
                var array = Array.CreateInstance(et, 4);
                for (int i = 0; i < array.Length; i++) array.SetValue(Part(owner, field.Name + i, et, depth), i);
                field.SetValue(owner, array);
            }
        }

        /// <summary>
        /// Where a new part of the owner's object lies: a module's, under its representation, as every visual part of a
        /// module is, so that hiding the module hides them; any other object's (or a module's before its representation
        /// is made), on the object itself.
        /// </summary>
        public static Transform PartsParent(Component owner) => (owner.GetComponent<UIModule>()?.GetRepresentation() ?? owner.gameObject).transform;

        static object Part(Component owner, string name, Type type, int depth)
        {
            // A part's lookup of the screen that holds it points back at that screen.
            for (Transform t = owner.transform; typeof(UIModule).IsAssignableFrom(type) && t != null; t = t.parent)
                if (t.GetComponent(type) != null) return t.GetComponent(type);
            // An element the game keeps as a prefab (one the host registered) is looked up as that prefab; a screen's
            // prefab lends no part of its own.
            if (type.Assembly == typeof(UIManager).Assembly)
                foreach (var prefab in Resources.LoadAll<GameObject>(""))
                    if (prefab.GetComponent(type) != null && (prefab.GetComponent<UIModule>() == null || typeof(UIModule).IsAssignableFrom(type))) return prefab.GetComponent(type);
            // A template that the code copies (a …Prefab or …DefaultItem field) is no shown part: like a prefab asset it is active
            // itself, so that its copies are, and lies out of sight, under a hidden holder of its own. Any other part lies where
            // PartsParent says.
            var holder = PartsParent(owner);
            if (name.EndsWith("Prefab") || name.EndsWith("DefaultItem", StringComparison.OrdinalIgnoreCase))
            {
                holder = new GameObject(name + "Holder", typeof(RectTransform)).transform;
                holder.gameObject.SetActive(false);
                holder.SetParent(owner.transform, false);
            }
            var child = new GameObject(name, typeof(RectTransform));
            child.transform.SetParent(holder, false);
            Component part = type != typeof(GameObject) ? child.AddComponent(type)
                // GenericPopup copies this object for each new button and gets the button from the copy.
                : owner is GenericPopup && name == "_buttonDefaultItem" ? child.AddComponent<ZENVORIAButton>() : null;
            // A graphic of the game's UI carries the tracker that sets its colour.
            if (part is Graphic) child.AddComponent<UIColorRefTracker>();
            if (part is MonoBehaviour && depth > 1) FillLookups(part, depth - 1);
            return type == typeof(GameObject) ? child : part;
        }

        private void AddModule(UIModule module, UINode node, int depth, bool resort = true)
        {
            // Adding the same instance twice is ignored with a warning, and its position stays
            // unchanged.
            if (node.modules.Contains(module))
            {
                logger.LogWarning($"Node {node.Name} already contains module {module.name}");
                return;
            }

            if (module.Singleton)
            {
                Type moduleType = module.GetType();
                // Singleton uniqueness is checked per node only, so the same singleton type can
                // still be added to a different node.
                UIModule existing = node.modules.Find(x => x.IsType(moduleType));
                if (existing != null)
                {
                    logger.LogWarning($"Singleton {moduleType.Name} canceled AddModule ");
                    return;
                }
            }

            // Submodules are initialized before the root's own Init. OnAddedToHierarchy then runs
            // on the root before it runs on its submodules.
            InitializeSubModules(module);

            module.Init();

            PositionModule(node, module, depth, resort: resort);
            module.Visible = true;
            module.OnAddedToHierarchy();

            AddToHierarchySubModules(module);

            // Every Selectable in the module's subtree is registered for Tab navigation;
            // RemoveModule unregisters the same set.
            Selectable[] selectables = module.GetComponentsInChildren<Selectable>();
            foreach (Selectable selectable in selectables)
            {
                this.selectables.Add(selectable);
            }
        }

        void InitializeSubModules(UIModule root)
        {
            // The true argument includes inactive objects. Only modules whose nearest parent
            // module is root are collected; deeper ones are collected by the recursion below.
            UIModule[] uIModules = 
                root.GetComponentsInChildren<UIModule>(true).Where(r => r != root && r.transform.parent.GetComponentsInParent<UIModule>(true).FirstOrDefault() == root).ToArray();
            root.ManagedSubModules.Clear();
            if (uIModules.Length == 0)
                return;

            root.ManagedSubModules.AddRange(uIModules);
            foreach (var module in uIModules)
            {
                module.IsSubModule = true;
                module.ParentModule = root;
                // Recursing fills each submodule's own ManagedSubModules list, which
                // AddToHierarchySubModules and PoolSubModules later walk.
                InitializeSubModules(module);
                module.Init();
            }
        }

        /// <summary>
        /// Adds sub-component modules to the calling systems module, with this method we call the OnAddToHierarchy method for the calling system's module which gets down to it's sub-modules.
        /// </summary>
        /// <param name="root">The root module, typically just send the System's main singleton module.</param>
        void AddToHierarchySubModules(UIModule root)
        {
            foreach (var module in root.ManagedSubModules)
            {
                // Because recursion comes before the call, the deepest modules of a branch get
                // OnAddedToHierarchy before their parents.
                AddToHierarchySubModules(module);
                module.OnAddedToHierarchy();
            }
        }

        /// <summary>
        /// Handles positioning the module within the node.
        /// </summary>
        /// <param name="node">Node container we are being added to.</param>
        /// <param name="module">The module we are attempting to add.</param>
        /// <param name="depth">Sort order we are being added to.</param>
        /// <param name="parent">The transform that will be the parent. (NORMALLY DON"T USE)</param>
        /// <param name="resort">Need to resort?</param>
        void PositionModule(UINode node, UIModule module, int depth, Transform parent = null, bool resort = true)
        {
            if (parent == null)
            {
                parent = node.nodeTransform;
            }

            // Removing the module from whatever node holds it first keeps it in exactly one node,
            // once. This also lets the same call move a module between nodes.
            if (Contains(module))
            {
                UINode currentNode = GetBackingNode(module);
                currentNode.modules.Remove(module);
                if (resort)
                    ResortNodeModules(currentNode);
            }

            // An explicit depth overrides SortBehavior and is clamped to Count. Count is measured
            // after the module was taken out of its old list above, so a depth past the end
            // appends.
            if (depth > -1)
            {
                depth = Mathf.Min(node.modules.Count, depth);
            }
            else if (module.SortBehavior == UIModule.SortingBehavior.LockedBottom)
            {
                depth = 0;
            }
            else if (module.SortBehavior == UIModule.SortingBehavior.LockedTop)
            {
                // LowestTopLockedModule returns the index of the last module below the top-locked
                // run, so adding 1 gives the first slot of that run. Example: [Normal, LockedTop,
                // LockedTop] gives 0 + 1 = 1. When the last module is not top-locked it returns
                // Count, and the Min turns that into an append. When every module is top-locked it
                // returns the last index, so the new module is also appended.
                depth = Mathf.Min(LowestTopLockedModule(node) + 1, node.modules.Count);
            }
            else
            {
                // Modules that are not locked are placed by the ValueHacks value of their
                // SortBehavior. The new module goes before the first existing module with a
                // strictly greater value, so modules with equal values keep their arrival order.
                // Example: with values [0, 2, 2, 5], a new module valued 2 lands at index 3, after
                // both existing 2s.
                int moduleSortValue = UIModule.ValueHacks[(int)module.SortBehavior];
                for (int i = 0; i <= node.modules.Count; i++)
                {
                    if (i == node.modules.Count)
                    {
                        depth = node.modules.Count;
                        break;
                    }
                    if (UIModule.ValueHacks[(int)node.modules[i].SortBehavior] > moduleSortValue)
                    {
                        depth = i;
                        break;
                    }
                }
            }

            module.CachedTransform.SetParent(parent, false);
            if (depth == node.modules.Count)
            {
                node.modules.Add(module);
            }
            else
            {
                node.modules.Insert(depth, module);
            }
            if (resort)
                ResortNodeModules(node);
        }

        int HighestBottomLockedModule(UINode node)
        {
            for (int i = 0; i < node.modules.Count; i++)
            {
                if (node.modules[i].SortBehavior != UIModule.SortingBehavior.LockedBottom)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Worked cases: an empty list returns 0; a list not ending in LockedTop returns Count;
        /// otherwise it returns the index of the highest non-top-locked module, or the last index
        /// if there is none.
        /// </summary>
        int LowestTopLockedModule(UINode node)
        {
            int lastIndex = node.modules.Count - 1;
            if (node.modules.Count > 0 && node.modules[lastIndex].SortBehavior == UIModule.SortingBehavior.LockedTop)
            {
                for (int i = lastIndex - 1; i >= 0; i--)
                {
                    if (node.modules[i].SortBehavior != UIModule.SortingBehavior.LockedTop)
                    {
                        return i;
                    }
                }
                return lastIndex;
            }
            return node.modules.Count;
        }

        private void PoolModule(UIModule module)
        {
            // The module is hidden first, then it and its submodules get OnPooled. The GameObject
            // goes back to the DataManager under the prefab name it was created from, which is the
            // name GetOrCreateAtNode instantiates by.
            module.Visible = false;
            module.OnPooled();
            this.PoolSubModules(module);
            dataManager.PoolGameObject(module.PrefabName, module.gameObject);
        }

        void PoolSubModules(UIModule root)
        {
            foreach (var sub in root.ManagedSubModules)
            {
                sub.OnPooled();
                PoolSubModules(sub);
            }
        }

        #region Utilities

        UINode GetBackingNode(UIModule module)
        {
            // Returns null for a module held by no node, which Contains relies on.
            if (uiNode.modules.Contains(module))
            {
                return uiNode;
            }
            else if (popupNode.modules.Contains(module))
            {
                return popupNode;
            }
            else if (debugNode.modules.Contains(module))
            {
                return debugNode;
            }
            else if (inWorldNode.modules.Contains(module))
            {
                return inWorldNode;
            }
            else
            {
                return null;
            }
        }

        private string GetPrefabName<T>(string prefabOverride) where T : UIModule
        {
            // A non-empty override wins. Otherwise the type's declared prefab name is used, and a
            // type with none throws MissingFieldException.
            if (!string.IsNullOrEmpty(prefabOverride))
            {
                return prefabOverride;
            }

            string prefabName = UIModule.GetPrefabName<T>();
            if (string.IsNullOrEmpty(prefabName))
            {
                throw new MissingFieldException("No PrefabName found for " + typeof(T).Name);
            }

            return prefabName;
        }

        private string GetPrefabName(Type moduleType, string prefabOverride)
        {
            if (!string.IsNullOrEmpty(prefabOverride))
            {
                return prefabOverride;
            }

            string prefabName = UIModule.GetPrefabName(moduleType);
            if (string.IsNullOrEmpty(prefabName))
            {
                throw new MissingFieldException("No PrefabName found for " + moduleType.Name);
            }

            return prefabName;
        }

        private T GetFirstModule<T>(UINode container, string prefabName = "") where T : UIModule
        {
            for (int i = 0; i < container.modules.Count; i++)
            {
                UIModule module = container.modules[i];
                T typedModule = module as T;
                // The as cast already accepts subclasses of T.
                if (typedModule != null)
                {
                    if (string.IsNullOrEmpty(prefabName))
                    {
                        return typedModule;
                    }
                    else if (typedModule.PrefabName == prefabName)
                    {
                        return typedModule;
                    }
                }
            }

            return default(T);
        }

        UIModule GetFirstModule(Type moduleType, UINode container)
        {
            for (int i = 0; i < container.modules.Count; i++)
            {
                UIModule module = container.modules[i];
                Type t = module.GetType();
                // This matches the exact type or a subclass; IsSubclassOf does not match an
                // interface.
                if (t == moduleType || t.IsSubclassOf(moduleType))
                {
                    return module;
                }
            }

            return null;
        }

        #endregion

        #endregion

        #region ModuleFading
        public void FadeUICanvasGroup(float Alpha, float duration)
        {
            // The starting alpha is read when the fade is requested, not when it begins.
            StartCoroutine(FadeRoutine(uiNode, this.uiRootCanvasGroup.alpha, Alpha, duration));
        }

        public void FadeUIInWorldCanvasGroup(float Alpha, float duration)
        {
            StartCoroutine(FadeRoutine(inWorldNode, this.uiInWorldRootCanvasGroup.alpha, Alpha, duration));
        }

        public void FadePopupCanvasGroup(float Alpha, float duration)
        {
            StartCoroutine(FadeRoutine(popupNode, this.popupRootCanvasGroup.alpha, Alpha, duration));
        }

        public void FadedebugCanvasGroup(float Alpha, float duration)
        {
            StartCoroutine(FadeRoutine(debugNode, this.debugRootCanvasGroup.alpha, Alpha, duration));
        }

        // The fade running on each node: one at a time, a new fade stops the one that runs on the node (whose end would undo it).
        readonly Dictionary<UINode, object> runningFades = new Dictionary<UINode, object>();

        private IEnumerator FadeRoutine(UINode node, float startingAlpha, float desiredAlpha, float duration) 
        {
            var fade = runningFades[node] = new object();
            // Using realtimeSinceStartup keeps fades running at normal speed when Time.timeScale
            // is paused or changed.
            float startTime = Time.realtimeSinceStartup;
            // Interactivity is decided at the start from the target alpha. Fading toward anything
            // under 0.98 blocks interaction for the whole fade.
            if (desiredAlpha < 0.98)
            {
                node.group.interactable = false;
            }
            else
            {
                node.group.interactable = true;
            }
            // A fade toward a visible alpha shows the node from its start, so that what is built under it meanwhile is shown
            // or hidden as it asks (a module's Visible changes nothing under an inactive node).
            if (desiredAlpha > 0.01f)
            {
                node.gameObject.SetActive(true);
            }

            while ((Time.realtimeSinceStartup - startTime) < duration)
            {
                float deltaTime = Time.realtimeSinceStartup - startTime;
                // Example: fading from 1 to 0 over 0.5 s, at 0.2 s the alpha is Lerp(1, 0, 0.4) =
                // 0.6. A duration of zero or less skips the loop entirely.
                node.group.alpha = Mathf.Lerp(startingAlpha, desiredAlpha, Mathf.Clamp01(deltaTime / duration));
                yield return new WaitForEndOfFrame();
                if (runningFades[node] != fade)
                {
                    yield break;
                }
            }

            // The last frame inside the loop stops short of the target, so the exact target is set
            // here. A target at or below 0.01 deactivates the node's GameObject once faded; anything
            // higher reactivates it (it may have been hidden meanwhile).
            node.group.alpha = desiredAlpha;
            if (node.group.alpha <= 0.01)
            {
                node.gameObject.SetActive(false);
            }
            else if (!node.gameObject.activeSelf)
            {
                node.gameObject.SetActive(true);
            }
        }
        #endregion

        #region Screenshot Mode
        bool ScreenshotModeDisableAllUI = false;

        public void ResetScreenshotMode()
        {
            ScreenshotModeDisableAllUI = false;
        }

        public void ToggleAllUIOnOff()
        {
            // Each call flips all four layers together. ResetScreenshotMode clears only the flag
            // and does not show the layers again.
            ScreenshotModeDisableAllUI = !ScreenshotModeDisableAllUI;
            //Are we screenshot disabling the ui
            SetUICanvasGroupActive(!ScreenshotModeDisableAllUI);
            SetInWorldCanvasGroupActive(!ScreenshotModeDisableAllUI);
            SetDebugCanvasGroupActive(!ScreenshotModeDisableAllUI);
            SetPopupCanvasGroupActive(!ScreenshotModeDisableAllUI);
        }

        /// <summary>
        /// A basic helper method sets the UI Root group active/not active
        /// </summary>
        /// <param name="active">False = hide UIRoot, True = Show UIRoot</param>
        public void SetUICanvasGroupActive(bool active)
        {
            // Alpha changes now; activating or deactivating the GameObject waits for the end of
            // the frame.
            uiRootCanvasGroup.alpha = 0f;
            if (active)
            {
                uiRootCanvasGroup.alpha = 1f;
            }
            StartCoroutine(EndOfFrameCanvasGroupSetActive(uiNode));
        }

        /// <summary>
        /// A basic helper method sets the InWorldNode active/not active
        /// </summary>
        /// <param name="active">False = hide UIRoot, True = Show UIRoot</param>
        public void SetInWorldCanvasGroupActive(bool active)
        {
            uiInWorldRootCanvasGroup.alpha = 0f;
            if (active)
            {
                uiInWorldRootCanvasGroup.alpha = 1f;
            }
            StartCoroutine(EndOfFrameCanvasGroupSetActive(inWorldNode));
        }

        /// <summary>
        /// A basic helper method sets the PopupNode active/not active
        /// </summary>
        /// <param name="active">False = hide UIRoot, True = Show UIRoot</param>
        public void SetPopupCanvasGroupActive(bool active)
        {
            popupRootCanvasGroup.alpha = 0f;
            if (active)
            {
                popupRootCanvasGroup.alpha = 1f;
            }
            StartCoroutine(EndOfFrameCanvasGroupSetActive(popupNode));
        }

        /// <summary>
        /// A basic helper method sets the DebugRoot active/not active
        /// </summary>
        /// <param name="active">False = hide UIRoot, True = Show UIRoot</param>
        public void SetDebugCanvasGroupActive(bool active)
        {
            debugRootCanvasGroup.alpha = 0f;
            if (active)
            {
                debugRootCanvasGroup.alpha = 1f;
            }
            StartCoroutine(EndOfFrameCanvasGroupSetActive(debugNode));
        }

        private IEnumerator EndOfFrameCanvasGroupSetActive(UINode node)
        {
            // Waiting lets the current frame render with the new alpha first. The active state
            // then follows the alpha at that moment, with 0.1 as the threshold, so any alpha
            // change made in between wins.
            yield return new WaitForEndOfFrame();
            if (node.group.alpha < 0.1f)
            {
                node.gameObject.SetActive(false);
            }
            else
            {
                node.gameObject.SetActive(true);
            }
        }
        #endregion

        /// <summary>
        /// Helper function that will convert a world point into screen space depending on the render mode it's running
        /// </summary>
        /// <param name="vector"></param>
        /// <returns></returns>
        public Vector3 GetUIScreenSpaceCoordinates(Vector3 vector)
        {
            Vector3 convertedVector;
            if (LazySingletonBehavior<UIManager>.Instance.UIRoot.renderMode == RenderMode.ScreenSpaceCamera)
            {
                convertedVector = UICamera.ScreenToWorldPoint(vector);
                // ScreenToWorldPoint reads z as the distance from the camera, so the caller's z is
                // copied back. In other render modes the screen position is returned unchanged.
                convertedVector.z = vector.z;
            }
            else
            {
                convertedVector = vector;
            }
            return convertedVector;
        }
        #region Escape Key
        public void PushEscKeyHandler(EscapeKeyFallback escHandler)
        {
            // The latest push is the one Escape falls back to, so owners must pop in reverse order
            // of pushing.
            EscFallbackStack.Push(escHandler);
        }

        public EscapeKeyFallback PopEscKeyHandler()
        {
            // Popping an empty stack returns null rather than throwing.
            if (EscFallbackStack.Count <= 0)
            {
                return null;
            }
            else
            {
                return EscFallbackStack.Pop();
            }
        }

        public bool IsThereAnEscKeyHandler()
        {
            return EscFallbackStack.Count > 0;
        }
        #endregion

        #region Fader Hooks
        public void ScreenFade(UIColorRef targetColor, float time, UIManagerFader.FadePosition fadePosition, UIManagerRootType uiContainer, bool blockInput = true)
        {
            this.FaderController.ScreenFade(targetColor, time, fadePosition, uiContainer, blockInput);
        }

        public void SetFaderColor(UIColorRef targetColor, UIManagerFader.FadePosition fadePosition, UIManagerRootType uiContainer, bool blockInput = true)
        {
            this.FaderController.SetFaderColor(targetColor, fadePosition, uiContainer, blockInput);
        }

        public void ResetFader(UIManagerRootType uiContainer)
        {
            this.FaderController.ResetFader(uiContainer);
        }

        public bool IsFaderSet(UIManagerRootType uiContainer)
        {
            return this.FaderController.IsFaderOn(uiContainer);
        }
        #endregion

        #region Camera Blocking
        public bool UIRootInteractionBlockedDuringCameraTransition { get; private set; }

        public void SetUIRootInteractable(bool isInteractable)
        {
            // The flag, interactable and blocksRaycasts are all set from one value, so they agree
            // after this call.
            UIRootInteractionBlockedDuringCameraTransition = !isInteractable;
            uiRootCanvasGroup.interactable = isInteractable;
            uiRootCanvasGroup.blocksRaycasts = isInteractable;
        }
        #endregion

        #region Raycasting
        public bool DoesRaycastHitUI(UIManagerRootType rootCanvas)
        {
            switch (rootCanvas)
            {
                case UIManagerRootType.DebugRoot:
                    return DoesRaycastHitUI_DebugRoot();
                case UIManagerRootType.InWorldRoot:
                    return DoesRaycastHitUI_InWorldRoot();
                case UIManagerRootType.UIRoot:
                    return DoesRaycastHitUI_UIRoot();
                case UIManagerRootType.PopupRoot:
                    return DoesRaycastHitUI_PopupRoot();
            }
            // A root type without a case reports no hit.
            return false;
        }

        public bool DoesRaycastHitUI_UIRoot()
        {
            // One PointerEventData is shared by every query; only its position changes.
            ped.position = Input.mousePosition;
            UIRootGraphicRaycaster.Raycast(ped, UIRootRaycastList);
            bool did = UIRootRaycastList.Count > 0;
            // The list is emptied so it can be reused without allocating. The answer is only
            // whether any graphic on this root lies under the mouse.
            UIRootRaycastList.Clear();
            return did;
        }

        public bool DoesRaycastHitUI_PopupRoot()
        {
            ped.position = Input.mousePosition;
            PopupRootGraphicRaycaster.Raycast(ped, PopupRootRaycastList);
            bool did = PopupRootRaycastList.Count > 0;
            PopupRootRaycastList.Clear();
            return did;
        }

        public bool DoesRaycastHitUI_DebugRoot()
        {
            ped.position = Input.mousePosition;
            DebugRootGraphicRaycaster.Raycast(ped, DebugRootRaycastList);
            bool did = DebugRootRaycastList.Count > 0;
            DebugRootRaycastList.Clear();
            return did;
        }

        public bool DoesRaycastHitUI_InWorldRoot()
        {
            ped.position = Input.mousePosition;
            InWorldRootGraphicRaycaster.Raycast(ped, InWorldRootRaycastList);
            bool did = InWorldRootRaycastList.Count > 0;
            InWorldRootRaycastList.Clear();
            return did;
        }

        List<RaycastResult> UIRootRaycastList = new List<RaycastResult>();
        List<RaycastResult> PopupRootRaycastList = new List<RaycastResult>();
        List<RaycastResult> DebugRootRaycastList = new List<RaycastResult>();
        List<RaycastResult> InWorldRootRaycastList = new List<RaycastResult>();
        #endregion

        PointerEventData ped;

        GraphicRaycaster UIRootGraphicRaycaster;
        GraphicRaycaster PopupRootGraphicRaycaster;
        GraphicRaycaster DebugRootGraphicRaycaster;
        GraphicRaycaster InWorldRootGraphicRaycaster;

    }
}
