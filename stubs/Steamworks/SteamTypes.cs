// Stand-in for the store platform's client API value types, result structs and call results: only what src uses.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public enum EResult
    {
        k_EResultOK = 1,
        k_EResultFail = 2,
        k_EResultNoConnection = 3,
    }

    public enum ELobbyType
    {
        k_ELobbyTypePrivate = 0,
        k_ELobbyTypeFriendsOnly = 1,
        k_ELobbyTypePublic = 2,
        k_ELobbyTypeInvisible = 3,
    }

    public struct CSteamID : IEquatable<CSteamID>
    {
        public static readonly CSteamID Nil = new CSteamID();
        public ulong m_SteamID;

        public CSteamID(ulong ulSteamID) { m_SteamID = ulSteamID; }

        public static explicit operator CSteamID(ulong value) { return new CSteamID(value); }
        public static explicit operator ulong(CSteamID that) { return that.m_SteamID; }
        public static bool operator ==(CSteamID x, CSteamID y) { return x.m_SteamID == y.m_SteamID; }
        public static bool operator !=(CSteamID x, CSteamID y) { return !(x == y); }
        public bool Equals(CSteamID other) { return m_SteamID == other.m_SteamID; }
        public override bool Equals(object other) { return other is CSteamID && Equals((CSteamID)other); }
        public override int GetHashCode() { return m_SteamID.GetHashCode(); }
        public override string ToString() { return m_SteamID.ToString(); }
    }

    public struct AppId_t : IEquatable<AppId_t>
    {
        public uint m_AppId;

        public AppId_t(uint value) { m_AppId = value; }

        public static explicit operator AppId_t(uint value) { return new AppId_t(value); }
        public static explicit operator uint(AppId_t that) { return that.m_AppId; }
        public bool Equals(AppId_t other) { return m_AppId == other.m_AppId; }
        public override bool Equals(object other) { return other is AppId_t && Equals((AppId_t)other); }
        public override int GetHashCode() { return m_AppId.GetHashCode(); }
        public override string ToString() { return m_AppId.ToString(); }
    }

    public struct SteamAPICall_t : IEquatable<SteamAPICall_t>
    {
        public static readonly SteamAPICall_t Invalid = new SteamAPICall_t(0);
        public ulong m_SteamAPICall;

        public SteamAPICall_t(ulong value) { m_SteamAPICall = value; }

        public static bool operator ==(SteamAPICall_t x, SteamAPICall_t y) { return x.m_SteamAPICall == y.m_SteamAPICall; }
        public static bool operator !=(SteamAPICall_t x, SteamAPICall_t y) { return !(x == y); }
        public bool Equals(SteamAPICall_t other) { return m_SteamAPICall == other.m_SteamAPICall; }
        public override bool Equals(object other) { return other is SteamAPICall_t && Equals((SteamAPICall_t)other); }
        public override int GetHashCode() { return m_SteamAPICall.GetHashCode(); }
        public override string ToString() { return m_SteamAPICall.ToString(); }
    }

    public struct LobbyCreated_t
    {
        /// <summary>
        /// A fixed 1 in this stub, not the platform's callback id for a created lobby.
        /// </summary>
        public const int k_iCallback = 1;
        public EResult m_eResult;
        public ulong m_ulSteamIDLobby;
    }

    public struct RemoteStorageFileWriteAsyncComplete_t
    {
        public EResult m_eResult;
    }

    public struct RemoteStorageFileReadAsyncComplete_t
    {
        public SteamAPICall_t m_hFileReadAsync;
        public EResult m_eResult;
        public uint m_nOffset;
        public uint m_cubRead;
    }

    /// <summary>Results of asynchronous calls, handed to their CallResult during SteamAPI.RunCallbacks.</summary>
    internal static class CallResults
    {
        static ulong next = 1;
        static readonly List<KeyValuePair<ulong, object>> done = new List<KeyValuePair<ulong, object>>();
        internal static readonly Dictionary<ulong, Action<object>> Waiting = new Dictionary<ulong, Action<object>>();

        // The save thread queues results and sets call results while the main thread dispatches them: all hold Waiting's lock.
        internal static SteamAPICall_t NextHandle() { lock (Waiting) return new SteamAPICall_t(next++); }

        internal static SteamAPICall_t Queue(object result) { var h = NextHandle(); Queue(h, result); return h; }

        internal static void Queue(SteamAPICall_t handle, object result) { lock (Waiting) done.Add(new KeyValuePair<ulong, object>(handle.m_SteamAPICall, result)); }

        internal static void Clear() { lock (Waiting) { done.Clear(); Waiting.Clear(); } }

        /// <summary>Calls each result's handler, outside the lock, once its call result is set.</summary>
        internal static void Dispatch()
        {
            for (;;)
            {
                Action<object> handler;
                object result;
                lock (Waiting)
                {
                    int i = done.FindIndex(d => Waiting.ContainsKey(d.Key));
                    if (i < 0) return;
                    handler = Waiting[done[i].Key];
                    result = done[i].Value;
                    Waiting.Remove(done[i].Key);
                    done.RemoveAt(i);
                }
                handler(result);
            }
        }
    }

    public sealed class CallResult<T> : IDisposable
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);

        APIDispatchDelegate func;
        SteamAPICall_t handle = SteamAPICall_t.Invalid;

        public CallResult(APIDispatchDelegate func = null) { this.func = func; }

        public static CallResult<T> Create(APIDispatchDelegate func = null) { return new CallResult<T>(func); }

        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
        {
            // With no delegate given here or to the constructor, Set still registers the handle,
            // and the result is later dropped. Steamworks.NET instead throws from Set when it has
            // no delegate.
            if (func != null) this.func = func;
            Cancel();
            handle = hAPICall;
            if (hAPICall == SteamAPICall_t.Invalid) return;
            lock (CallResults.Waiting) CallResults.Waiting[hAPICall.m_SteamAPICall] = result =>
            {
                handle = SteamAPICall_t.Invalid;
                // The I/O failure flag is always false in this stub, so a handler's failure branch
                // never runs, unlike the platform, which sets it when the call fails.
                if (this.func != null) this.func((T)result, false);
            };
        }

        public void Cancel()
        {
            lock (CallResults.Waiting) if (handle != SteamAPICall_t.Invalid) CallResults.Waiting.Remove(handle.m_SteamAPICall);
            handle = SteamAPICall_t.Invalid;
        }

        public void Dispose() { Cancel(); func = null; }
    }
}
