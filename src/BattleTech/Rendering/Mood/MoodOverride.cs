/*
 * Keeps one scene-wide mood override, reachable through the static Instance and HasInstance. The
 * first override to initialize claims the slot, and any later one logs a warning and destroys its
 * own GameObject. Enabling, validating or, in the editor, destroying an override calls ApplyMood
 * on MoodController when a controller exists.
 */
using System;
using UnityEngine;

namespace BattleTech.Rendering.Mood
{
    [ExecuteInEditMode]
    public class MoodOverride : MonoBehaviour
    {
        /// <summary>
        /// Uses the object's world Y position when useHeight is set, and otherwise the fogZeroLevel
        /// field.
        /// </summary>
        public float height
        {
            get
            {
                if (this.useHeight)
                {
                    return base.transform.position.y;
                }
                return this.fogZeroLevel;
            }
        }

        public static bool HasInstance
        {
            get
            {
                return MoodOverride._hasInstance;
            }
        }

        public static MoodOverride Instance
        {
            get
            {
                return MoodOverride._instance;
            }
        }

        protected void Awake()
        {
            this.Initialize();
        }

        private void Initialize()
        {
            if (!MoodOverride._hasInstance)
            {
                MoodOverride._instance = this;
                MoodOverride._hasInstance = true;
                return;
            }
            Debug.LogWarning("Removing duplicate Mood Override!");
            UnityEngine.Object.Destroy(base.gameObject);
        }
        
        private void OnEnable()
        {
            // This claims the slot again if it was cleared, for example after the previous
            // instance was destroyed.
            if (!MoodOverride._hasInstance)
            {
                this.Initialize();
            }
            if (MoodController.HasInstance)
            {
                MoodController.Instance.ApplyMood(false, false);
            }
        }

        private void OnDestroy()
        {
            // Only the registered instance clears the slot, so destroying a duplicate leaves the
            // current override in place.
            if (MoodOverride._hasInstance && MoodOverride._instance == this)
            {
                MoodOverride._hasInstance = false;
                MoodOverride._instance = null;
            }
            if (UnityEngine.Application.isEditor && MoodController.HasInstance)
            {
                MoodController.Instance.ApplyMood(false, false);
            }
        }

        private void OnValidate()
        {
            if (MoodController.HasInstance)
            {
                MoodController.Instance.ApplyMood(false, false);
            }
        }
        
        [Range(0f, 360f)]
        public float sunYRotation;

        public float fogZeroLevel;

        public bool useHeight;

        private static bool _hasInstance;
        private static MoodOverride _instance;
    }
}
