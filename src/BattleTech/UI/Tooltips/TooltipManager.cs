/*
 * Shows one pooled tooltip at a time for whatever data object the UI hovers. ReadyTooltips makes
 * one hidden copy of each pool entry's prefab. SpawnTooltip picks the entry whose configured type
 * name matches the data's runtime type, fills it through SetData and restarts a delay timer.
 * Update then follows the mouse each frame, rebuilding layout until the delay passes and the
 * tooltip is enabled. A new ID pair, ObjectDisabled for the owner, focus loss, or Escape or a left
 * click after display all go through ClearTooltip, which hides the tooltip and resets the timer
 * and IDs.
 */
using ZENVORIA;
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace BattleTech.UI.Tooltips
{
    public class TooltipManager : LazySingletonBehavior<TooltipManager>
    {
        /// <summary>
        /// Zero stands for no tooltip and no owner, and ClearTooltip resets both IDs to it, so a
        /// spawn with the pair (0, 0) right after a clear is not treated as a change.
        /// </summary>
        private const UInt64 invalidID = 0;

        private UInt64 activeTooltipObjectID = invalidID;


        [SerializeField]
        private List<TooltipObject> TooltipPool = new List<TooltipObject>();

        private UInt64 activeTooltipID = invalidID;
        private TooltipPrefab activeTooltip = null;

        /// <summary>
        /// Seconds the active tooltip waits before it shows; SpawnTooltip overwrites this on every
        /// call, and ClearTooltip restores the one-second standard.
        /// </summary>
        [SerializeField]
        private float spawnDelay = standardSpawnDelay;
        private const float standardSpawnDelay = 1.0f;
        private float spawnTimer = 0.0f;

        [SerializeField]
        Transform tooltipGroup;

        [SerializeField]
        private RectTransform TooltipCanvasRT;
        public RectTransform tooltipCanvasRT => TooltipCanvasRT;

        [SerializeField]
        private Canvas TooltipCanvas;
        public Canvas tooltipCanvas => TooltipCanvas;
        [SerializeField]
        private Camera CanvasCamera;
        public Camera UICamera => CanvasCamera;


        private bool TooltipsReadied = false;

        /// <summary>
        /// Stays false until the delay elapses; while it is false, Update re-measures the tooltip
        /// every frame so its size settles before it is seen.
        /// </summary>
        private bool tooltipSpawned = false;
        /// <summary>
        /// True when the tooltip canvas renders in ScreenSpaceCamera mode; MousetoCanvas then
        /// passes UICamera, and otherwise passes no camera, as Unity overlay canvases require.
        /// </summary>
        private bool useTooltipCamera = false;

        public bool TooltipManagerActive => activeTooltip != null;

        protected override void Awake()
        {
            base.Awake();
            SingletonInit(true);
        }

        public void Update()
        {
            if (TooltipManagerActive)
            {
                //Re-count tooltip canavs size until active
                if (!tooltipSpawned)
                {
                    activeTooltip.ForceRebuild();
                    activeTooltip.ResizeViewport();
                }


                // The position follows the mouse every frame, both during the delay and after the
                // tooltip is shown.
                activeTooltip.SetPosition(MousetoCanvas(), UICamera);



                // The timer counts up by frame time; with a 1.0 delay at 60 fps the tooltip
                // enables after about 60 frames, and with a 0 delay it enables on the first
                // Update.
                if (spawnTimer < spawnDelay)
                {
                    spawnTimer += Time.deltaTime;
                }
                else
                {
                    activeTooltip.Enable();
                    
                    tooltipSpawned = true;


                    // Escape or a fresh left click dismisses the tooltip, but only once it has
                    // been shown.
                    if (BTInput.Instance.Key_Escape().WasPressed || BTInput.Instance.Mouse_LeftButton().WasPressed)
                    {
                        ClearTooltip();
                    }
                }
            }
        }

        /// <summary>
        /// Instantiates a copy of every pool entry under p, or under tooltipGroup when p is null,
        /// each starting disabled; each call makes new copies and replaces the cached scripts.
        /// </summary>
        public void ReadyTooltips(Transform p = null)
        {
            if(p == null)
            {
                p = tooltipGroup;
            }
            


            foreach (TooltipObject TO in TooltipPool)
            {
                TO.InstantiatePrefab(p);
            }


            TooltipsReadied = true;
        }

        /// <summary>
        /// Takes the first pool entry whose DataType equals the runtime type's short name, ignoring
        /// case, so WeaponDef data needs an entry named WeaponDef. The pool must be readied first,
        /// since script is only set by InstantiatePrefab. When nothing matches, activeTooltip keeps
        /// its earlier value.
        /// </summary>
        public void SetActiveTooltip(object data, string prefabName)
        {
            string t = data.GetType().Name;
            foreach (TooltipObject tlt in TooltipPool)
            {
                if (tlt.dataType.Equals(t, StringComparison.OrdinalIgnoreCase))
                {
                    activeTooltip = tlt.script;
                    activeTooltip.SetData(data);
                    return;
                }
            }


            Debug.Log("Tooltip Data of type:" + t + " was unable to be set");
        }

        /// <summary>
        /// Repeat calls with the same ID pair do not clear the tooltip; they refresh its data and
        /// restart the delay timer.
        /// </summary>
        public void SpawnTooltip(object data, UInt64 ID, UInt64 ActiveObjectID, float DelayOverride = 0, string prefabName = null, bool useCamera = false)
        {


            //Don't spawn tooltips if we are dragging somewhere
            if (BTInput.Instance.Mouse_LeftButton().WasRepeated)
            {
                return;
            }

            //Don't spawn tooltips with no data
            if (data == null)
            {
                return;
            }


            if(tooltipCanvas.renderMode == RenderMode.ScreenSpaceCamera)
            {
                useTooltipCamera = true;
            }
            else
            {
                useTooltipCamera = false;
            }

            // Readies the pool lazily on the first spawn so that SetActiveTooltip finds
            // instantiated scripts.
            if (!TooltipsReadied)
            {
                ReadyTooltips();
            }

            if (activeTooltipID != ID || ActiveObjectID != activeTooltipObjectID)
            {
                ClearTooltip();
                activeTooltipID = ID;
                activeTooltipObjectID = ActiveObjectID;
            }

            // A DelayOverride above -1 becomes the delay, so the default 0 shows the tooltip on
            // the next Update; passing -1 or lower selects the standard one second.
            if (DelayOverride > -1)
            {
                spawnDelay = DelayOverride;
            }
            else
            {
                spawnDelay = standardSpawnDelay;
            }


            SetActiveTooltip(data, prefabName);
            // When the IDs changed, ClearTooltip has already nulled activeTooltip, so a data type
            // with no pool entry ends here with nothing shown.
            if(activeTooltip == null)
            {
                return;
            }

            // Moves the tooltip group to the end of its parent's children so that Unity UI draws
            // it above its siblings.
            tooltipGroup.SetAsLastSibling();

            spawnTimer = 0;
        }

        public void ClearTooltip()
        {
            if (activeTooltip != null)
            {
                activeTooltip.Disable();
                activeTooltip = null;
            }
            
            activeTooltipID = invalidID;
            activeTooltipObjectID = invalidID;

            spawnDelay = standardSpawnDelay;
            spawnTimer = 0;

            tooltipSpawned = false;
        }

        /// <summary>
        /// Clears only when the object going away owns the current tooltip.
        /// </summary>
        public void ObjectDisabled(UInt64 objectID)
        {
            if (activeTooltipObjectID == objectID)
            {
                ClearTooltip();
            }

        }

        private Vector2 MousetoCanvas()
        {

            Vector3 mousePosition = Input.mousePosition;
            Camera cam = null;
            if (useTooltipCamera)
            {
                cam = UICamera;
            }
            
            Vector2 pos = new Vector2();

            RectTransformUtility.ScreenPointToLocalPointInRectangle(tooltipCanvasRT, mousePosition, cam, out pos);

            return pos;
        }

        private void OnApplicationFocus(bool focus)
        {
            if (!focus)
            {
                ClearTooltip();
            }
        }

        [Serializable]
        public class TooltipObject
        {
            //Name of the data type being thrown in
            [SerializeField]
            private string DataType;
            public string dataType => DataType;

            //Prefab for the tooltip
            [SerializeField]
            private GameObject Prefab;
            public GameObject prefab => Prefab;

            //Cached script for the prefab
            private TooltipPrefab Script;
            public TooltipPrefab script => Script;


            //Instance the gameobject so we don't have to run Instance every time we get a tooltip
            //Sets the parent to the given transform
            public void InstantiatePrefab(Transform parent)
            {
                GameObject instance = GameObject.Instantiate(prefab);
                Script = instance.GetComponent<TooltipPrefab>();
                // Passing false keeps the prefab's local RectTransform values instead of
                // preserving its world position under the new parent.
                instance.transform.SetParent(parent, false);
                // A prefab without a TooltipPrefab component leaves script null and is not
                // disabled.
                if (Script) 
                {
                    Script.Disable();
                }
            }
        }
    }
}
