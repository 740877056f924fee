// Stand-in for the audio engine plug-in (global Ak* types): only the members that src calls.
// A device, so a plain stand-in: every call succeeds and nothing plays; an event asked for its end-of-event
// callback raises it on the next frame, so code waiting on a sound goes on.
using System.Collections.Generic;
using UnityEngine;

public enum AKRESULT
{
    AK_NotImplemented = 0,
    AK_Success = 1,
    AK_Fail = 2,
    AK_PartialSuccess = 3,
}

[System.Flags]
public enum AkCallbackType : uint
{
    AK_EndOfEvent = 0x1,
}

public static class AkSoundEngine
{
    static uint lastPlayingId;

    public static bool IsInitialized() { return true; }

    /// <summary>Nothing plays; with AK_EndOfEvent in the flags, the callback is raised on the next frame. Gives a new playing id.</summary>
    public static uint PostEvent(uint in_eventID, GameObject in_gameObjectID, uint in_uFlags, AkCallbackManager.EventCallback in_pfnCallback, object in_pCookie)
    {
        if (in_pfnCallback != null && (in_uFlags & (uint)AkCallbackType.AK_EndOfEvent) != 0)
            AkCallbackManager.Enqueue(in_pfnCallback, in_pCookie);
        return ++lastPlayingId;
    }

    public static AKRESULT PostTrigger(uint in_triggerId, GameObject in_gameObjectID) { return AKRESULT.AK_Success; }
    public static AKRESULT SetSwitch(uint in_switchGroup, uint in_switchState, GameObject in_gameObjectID) { return AKRESULT.AK_Success; }
    public static AKRESULT SetState(uint in_stateGroup, uint in_state) { return AKRESULT.AK_Success; }
    public static AKRESULT SetRTPCValue(uint in_rtpcID, float in_value) { return AKRESULT.AK_Success; }
    public static AKRESULT SetRTPCValue(uint in_rtpcID, float in_value, GameObject in_gameObjectID) { return AKRESULT.AK_Success; }
    public static void StopAll() { }
    public static void StopAll(GameObject in_gameObjectID) { }
    public static AKRESULT UnregisterGameObj(GameObject gameObject) { return AKRESULT.AK_Success; }
    public static bool GetIsGameObjectActive(GameObject in_GameObjId) { return in_GameObjId != null; }
    public static AKRESULT Suspend(bool in_bRenderAnyway = false) { return AKRESULT.AK_Success; }
    public static AKRESULT WakeupFromSuspend() { return AKRESULT.AK_Success; }
    public static AKRESULT RenderAudio() { return AKRESULT.AK_Success; }
}

public static class AkCallbackManager
{
    public delegate void EventCallback(object in_cookie, AkCallbackType in_type, object in_info);

    struct Pending
    {
        public EventCallback Callback;
        public object Cookie;
    }

    static List<Pending> pending = new List<Pending>();
    static AkCallbackPump pump;

    internal static void Enqueue(EventCallback callback, object cookie)
    {
        pending.Add(new Pending { Callback = callback, Cookie = cookie });
        if (pump == null)
        {
            var go = new GameObject("AkCallbackPump");
            go.hideFlags = HideFlags.HideAndDontSave;
            Object.DontDestroyOnLoad(go);
            pump = go.AddComponent<AkCallbackPump>();
        }
    }

    /// <summary>Drops the callbacks not raised yet.</summary>
    public static void FlushCallbacks() { pending.Clear(); }

    /// <summary>Raises the end-of-event callbacks queued before this call.</summary>
    internal static void PostCallbacks()
    {
        if (pending.Count == 0) return;
        var due = pending;
        pending = new List<Pending>();
        foreach (var p in due) p.Callback(p.Cookie, AkCallbackType.AK_EndOfEvent, null);
    }
}

/// <summary>Hidden behaviour that raises queued callbacks once a frame.</summary>
internal class AkCallbackPump : MonoBehaviour
{
    void LateUpdate() { AkCallbackManager.PostCallbacks(); }
}

public class AkGameObj : MonoBehaviour
{
    public bool isEnvironmentAware = true;
    public int listenerMask = 1;
}

/// <summary>The stand-in engine needs no start-up, so it is ready at once.</summary>
public class AkInitializer : MonoBehaviour
{
    public static bool HasInstance => true;
}

public class AkTerminator : MonoBehaviour
{
}
