/*
 * Keeps three parallel lists (GUIDs, numeric IDs and event names) in a serializable manifest, and
 * lets callers map a GUID to its ID, map an ID back to its name, or build lookup sets and
 * dictionaries. Entries are matched by list index, so the three lists must stay aligned; SetData
 * replaces all contents at once. The attribute classes have no members and can only be applied to
 * enums.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DynamicAudioEventManifest {
    public List<string> guids;
    public List<uint> ids;
    public List<string> eventNames;

    /// <summary>
    /// Reuses existing lists by clearing them. Each int is cast to uint, so a negative ID wraps,
    /// for example -1 becomes 4294967295.
    /// </summary>
    public void SetData(List<string> guids, List<int> ids, List<string> eventNames) {
        if (this.ids == null) {
            this.ids = new List<uint>();
        } else {
            this.ids.Clear();
        }

        if (this.guids == null) {
            this.guids = new List<string>();
        } else {
            this.guids.Clear();
        }

        if (this.eventNames == null) {
            this.eventNames = new List<string>();
        } else {
            this.eventNames.Clear();
        }



        this.guids.AddRange(guids);
        this.eventNames.AddRange(eventNames);
        for (int i = 0; i < ids.Count; i++) {
            this.ids.Add((uint) ids[i]);
        }
    }

    /// <summary>
    /// A result of 0 means the GUID was not found. If a GUID appears twice, the ID at its first
    /// index is returned.
    /// </summary>
    public uint GetID(string guid) {
        var idx = this.guids.IndexOf(guid);
        if (idx < 0) {
            return 0;
        } else {
            return this.ids[idx];
        }
    }

    /// <summary>
    /// If the name list is shorter than the ID list, this returns a fixed message instead of
    /// throwing.
    /// </summary>
    public string GetEventName(uint id) {
        var idx = this.ids.IndexOf(id);
        if (idx < 0) {
            return "UNKNOWN EVENT NAME";
        } else if(idx >= this.eventNames.Count) {
            return "EVENT NAME DATABASE INVALID";
        }
        return this.eventNames[idx];
    }

    /// <summary>
    /// For a duplicate GUID, the first ID is kept and each later one is logged as an error.
    /// </summary>
    public Dictionary<string, uint> ToDictionary() {
        var dict = new Dictionary<string, uint>();
        for (int i = 0; i < this.guids.Count; i++) {
            if (!dict.ContainsKey(this.guids[i])) {
                dict.Add(this.guids[i], this.ids[i]);
            }
            else {
                Debug.LogError("Audio Bank has duplicate GUID: " + this.guids[i]);
            }
        }
        return dict;
    }

    public HashSet<uint> ToIdHashSet() {
        var hashSet = new HashSet<uint>();
        for (int i = 0; i < this.ids.Count; i++) {
            hashSet.Add(this.ids[i]);
        }
        return hashSet;
    }
}

[AttributeUsage(AttributeTargets.Enum)]
public sealed class WwiseManagedEnum : Attribute {}

[AttributeUsage(AttributeTargets.Enum)]
public sealed class WwiseEventList : Attribute { }

[AttributeUsage(AttributeTargets.Enum)]
public sealed class WwiseSwitchList : Attribute { }

[AttributeUsage(AttributeTargets.Enum)]
public sealed class WwiseStateList : Attribute { }

[AttributeUsage(AttributeTargets.Enum)]
public sealed class WwiseRTPCList : Attribute { }

[AttributeUsage(AttributeTargets.Enum)]
public sealed class WwiseTriggerList : Attribute { }
