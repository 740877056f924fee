/*
 * Test-tool helper that records every GameObject Unity can find, keyed by instance ID, and
 * compares each search with the one before it. Update must run first: it marks which tracked
 * objects were seen, counts how many searches each has survived, recomputes a state hash to flag
 * changes, drops objects no longer found and remembers their full paths. The Log methods then
 * filter that shared static table through FindAndLog, so their output describes only the most
 * recent Update. Every entry point except LogDestructionConstantsComponent does nothing unless
 * DebugBridge.TestToolsEnabled is set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using fastJSON;
using ZENVORIA.Logging;
using ZENVORIA.Scripting.Attributes;
using UnityEngine;

namespace BattleTech
{
    [ScriptBinding("GameObjectTracker")]
    public class GameObjectTracker
    {
        [NonSerialized][JsonIgnore] private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("GameObjectTracker");

        /// <summary>
        /// Holds the full hierarchy paths of objects dropped during the latest Update. It is
        /// cleared at the start of each removal pass, so it never holds removals from older
        /// updates.
        /// </summary>
        private static List<string> previouslyRemovedFullNames = new List<string>();
        /// <summary>
        /// Keyed by GetInstanceID, so a destroyed object and a new object at the same path are
        /// separate entries.
        /// </summary>
        private static Dictionary<int, TrackedGameObject> trackedGameObjects = new Dictionary<int, TrackedGameObject>();

        [ScriptBinding("Update")]
        public static void Update()
        {
            if (!DebugBridge.TestToolsEnabled)
                return;

            int prevCount = trackedGameObjects.Count;
            int numExisting = 0;
            int numAdded = 0;
            int numRemoved = 0;

            // Every flag is cleared first so that the search below marks exactly the objects still
            // present; any entry left false is removed afterwards.
            foreach(KeyValuePair<int, TrackedGameObject> kv in trackedGameObjects)
            {
                kv.Value.foundOnLastSearch = false;
            }

            // FindObjectsOfTypeAll also returns inactive objects, so disabling an object does not
            // count as removing it. The change shows up through activeSelf in the state hash
            // instead.
            UnityEngine.Object[] foundObjects = Resources.FindObjectsOfTypeAll(typeof(GameObject));
            foreach(UnityEngine.Object foundObject in foundObjects)
            {
                GameObject gameObject = foundObject as GameObject;
                if (gameObject == null)
                    continue;

                int instanceId = gameObject.GetInstanceID();
                TrackedGameObject trackedGameObject = null;

                // We know about this already
                if (trackedGameObjects.TryGetValue(instanceId, out trackedGameObject))
                {
                    unchecked
                    {
                        ++numExisting;
                    }
                    // The counter starts at 0 for a newly added object and grows by one for each
                    // later Update that finds it again, so 0 means the object was added during the
                    // latest Update.
                    ++trackedGameObject.numUpadtesInContainer;
                    // Check hash code
                    int currentHashCode = ComputeStateHash(gameObject);
                    // The hash is compared only with the previous Update, so a change is flagged
                    // once and clears on the next Update unless the object changes again.
                    trackedGameObject.hashChanged = currentHashCode != trackedGameObject.previousHashCode;
                    trackedGameObject.previousHashCode = currentHashCode;
                }
                else
                {
                    unchecked
                    {
                        ++numAdded;
                    }
                    // A new entry stores the short name and the full path when the object is first
                    // seen. A later rename changes the hash but not these stored names.
                    trackedGameObject = new TrackedGameObject {nameOfObject = gameObject.name, fullNameOfObject = GetFullName(gameObject), previousHashCode = ComputeStateHash(gameObject)};
                    trackedGameObjects[instanceId] = trackedGameObject;
                }

                trackedGameObject.foundOnLastSearch = true;
            }

            // Remove the tracked objects that were not found in this search
            previouslyRemovedFullNames.Clear();
            // IDs are collected here and removed in a second loop, because removing from a
            // Dictionary while enumerating it throws InvalidOperationException.
            List<int> trackedInstanceIDsToRemove = new List<int>(trackedGameObjects.Count);
            foreach(KeyValuePair<int, TrackedGameObject> kv in trackedGameObjects)
            {
                TrackedGameObject tracked = kv.Value;
                if (!tracked.foundOnLastSearch)
                {
                    unchecked
                    {
                        ++numRemoved;
                    }
                    trackedInstanceIDsToRemove.Add(kv.Key);
                    previouslyRemovedFullNames.Add(tracked.fullNameOfObject);
                }
            }

            for(int i = 0; i < trackedInstanceIDsToRemove.Count; i++)
            {
                trackedGameObjects.Remove(trackedInstanceIDsToRemove[i]);
            }

            // Delta equals numAdded minus numRemoved. For example, a table of 100 that gains 5 and
            // loses 2 reports Last Count 100 and Delta 3.
            logger.Log("Report:");
            logger.Log("\tLast Count: " + prevCount);
            logger.Log("\tNum Added: " + numAdded);
            logger.Log("\tNum Removed: " + numRemoved);
            logger.Log("\tDelta: " + (trackedGameObjects.Count - prevCount));
        }

        [ScriptBinding("LogNew")]
        public static void LogNew()
        {
            if (!DebugBridge.TestToolsEnabled)
                return;

            logger.Log("New:");
            FindAndLog(x => x.numUpadtesInContainer == 0 && x.foundOnLastSearch);                
        }

        [ScriptBinding("LogItemsExistingItems")]
        public static void LogExisting(int numUpdatesInContainer = 1)
        {
            if (!DebugBridge.TestToolsEnabled)
                return;

            logger.Log("Not found:");
            // With the default of 1 this lists every object seen in at least two Updates. Passing
            // 0 lists the whole table.
            FindAndLog(x => x.numUpadtesInContainer >= numUpdatesInContainer);
        }

        [ScriptBinding("LogExistingAndNewOverlap")]
        public static void LogExistingAndNewNameOverlap()
        {
            if (!DebugBridge.TestToolsEnabled)
                return;

            // Compares short names only, not paths, so an older object with the same name anywhere
            // in the hierarchy makes a new object match.
            List<string> oldNames = new List<string>();

            foreach(KeyValuePair<int, TrackedGameObject> kv in trackedGameObjects)
            {
                TrackedGameObject tracked = kv.Value;
                if (tracked.numUpadtesInContainer != 0)
                {
                    oldNames.Add(tracked.nameOfObject);
                }
            }

            logger.Log("Overlap:");
            FindAndLog(x => oldNames.Contains(x.nameOfObject) && x.numUpadtesInContainer == 0);
        }

        [ScriptBinding("LogNewAndNotRemoved")]
        public static void LogNewAndNotRemoved()
        {
            if (!DebugBridge.TestToolsEnabled)
                return;

            logger.Log("Overlap:");
            // Lists new objects whose full path was not among those removed in the same Update.
            // This separates objects that are really new from ones that took the place of a
            // destroyed object at the same path.
            FindAndLog(x => !previouslyRemovedFullNames.Contains(x.fullNameOfObject) && x.numUpadtesInContainer == 0);
        }

        [ScriptBinding("LogHashChanged")]
        public static void LogHashChanged()
        {
            if (!DebugBridge.TestToolsEnabled)
                return;

            logger.Log("Changed:");
            FindAndLog(x => x.hashChanged && x.foundOnLastSearch);
        }

        [ScriptBinding("LogDestructionConstantsComponent")]
        public static void LogDestructionConstantsComponent()
        {
            // Not gated by TestToolsEnabled. FindObjectsOfType returns only active loaded objects,
            // and each match is logged as its dotted hierarchy path.
            DestructionConstants[] dcs = UnityEngine.Object.FindObjectsOfType<DestructionConstants>();
            if (dcs == null || dcs.Length == 0)
            {
                logger.Log("No Destruction Constants Found!");
                return;
            }

            for(int i = 0; i < dcs.Length; i++)
            {
                logger.Log(GetFullName(dcs[i].gameObject));
            }
        }

        /// <summary>
        /// Folds the name, activeSelf, the parent instance ID (0 at the root), local position,
        /// rotation and scale, and the component count into one int using the multiply-by-31
        /// pattern. unchecked lets the products wrap instead of throwing. Changes to anything else,
        /// such as component fields or children, leave the hash unchanged.
        /// </summary>
        private static int ComputeStateHash(GameObject gameObject)
        {
            unchecked
            {
                Transform t = gameObject.transform;
                int hash = gameObject.name.GetHashCode();
                hash = hash * 31 + gameObject.activeSelf.GetHashCode();
                hash = hash * 31 + (t.parent != null ? t.parent.GetInstanceID() : 0);
                hash = hash * 31 + t.localPosition.GetHashCode();
                hash = hash * 31 + t.localRotation.GetHashCode();
                hash = hash * 31 + t.localScale.GetHashCode();
                hash = hash * 31 + gameObject.GetComponents<Component>().Length;
                return hash;
            }
        }

        /// <summary>
        /// _GetFullName appends each ancestor from the root down, each followed by a dot, and the
        /// last dot is then trimmed. For a root World with a child Mech, the builder holds
        /// World.Mech. and the method returns World.Mech.
        /// </summary>
        private static string GetFullName(GameObject gameObject)
        {
            StringBuilder fullNameBuilder = new StringBuilder();
            _GetFullName(gameObject.transform, fullNameBuilder);
            fullNameBuilder.Length -= 1;
            return fullNameBuilder.ToString();
        }

        /// <summary>
        /// Recurses to the parent before appending, so the root's name comes first; the recursion
        /// depth equals the hierarchy depth.
        /// </summary>
        private static void _GetFullName(Transform transform, StringBuilder fullNameBuilder)
        {
            if (transform == null)
                return;

            _GetFullName(transform.parent, fullNameBuilder);
            fullNameBuilder.Append(transform.name);
            fullNameBuilder.Append(".");
        }

        private class TrackedGameObject
        {
            public int numUpadtesInContainer;
            public string nameOfObject = string.Empty;
            public string fullNameOfObject = string.Empty;
            public int previousHashCode;
            public bool hashChanged;
            public bool foundOnLastSearch;

            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("\t{0}\n", nameOfObject);
                sb.AppendFormat("\t\tFound in last search = {0}\n", foundOnLastSearch);
                sb.AppendFormat("\t\tNumber of times in search = {0}\n", numUpadtesInContainer);
                sb.AppendFormat("\t\tChanged on last search = {0}\n", hashChanged);
                sb.AppendFormat("\t\tFULL NAME = {0}\n", fullNameOfObject);

                return sb.ToString();
            }
        }

        /// <summary>
        /// Logs the ToString of each entry the condition accepts, in dictionary enumeration order.
        /// The message for no matches is the same whichever filter was used.
        /// </summary>
        private static void FindAndLog(System.Func<TrackedGameObject, bool> condition)
        {
            bool foundNew = false;
            foreach(KeyValuePair<int, TrackedGameObject> kv in trackedGameObjects)
            {
                TrackedGameObject tracked = kv.Value;
                if (condition(tracked))
                {
                    foundNew = true;
                    logger.Log(tracked.ToString());
                }
            }

            if (!foundNew)
            {
                logger.Log("No new GameObjects found!");
            }
        }
    }
}
