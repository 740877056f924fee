// Stand-in for the store platform's client API (namespace Steamworks): only the members that src calls.
// It answers as a client that is not running and owns nothing: RestartAppIfNecessary asks for a relaunch
// through the platform, Init fails, no DLC is installed, remote storage holds nothing, stats and lobby calls fail.
// A simulated client's cloud files, achievements and stats are those that earlier runs left on disk.
// SteamAPI.SimulateRunningClient(params uint[] ownedAppIds) is a test hook: ONLY tests call it, never src or host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Steamworks
{
    public static class SteamAPI
    {
        internal static bool Running;
        internal static bool Initialized;
        internal static uint GameAppId;
        internal static readonly HashSet<uint> Owned = new HashSet<uint>();

        /// <summary>TEST HOOK, for tests only (never src or host): from now on acts as a running client that owns the given
        /// app ids. Init succeeds only if the id passed to RestartAppIfNecessary (the game) is among them; DLC ids make
        /// BIsDlcInstalled true. The cloud files are those on disk (SteamRemoteStorage).</summary>
        public static void SimulateRunningClient(params uint[] ownedAppIds)
        {
            Running = true;
            Initialized = false;
            Owned.Clear();
            foreach (var id in ownedAppIds ?? new uint[0]) Owned.Add(id);
            SteamUserStats.Clear();
            CallResults.Clear();
        }

        /// <summary>True (relaunch through the platform) unless a running client owns the app.</summary>
        public static bool RestartAppIfNecessary(AppId_t appId)
        {
            GameAppId = appId.m_AppId;
            return !(Running && Owned.Contains(appId.m_AppId));
        }

        public static bool Init()
        {
            Initialized = Running && Owned.Contains(GameAppId);
            return Initialized;
        }

        public static void Shutdown() { Initialized = false; }

        public static void RunCallbacks() { CallResults.Dispatch(); }

        internal static bool Ready => Running && Initialized;
    }

    public delegate void SteamAPIWarningMessageHook_t(int nSeverity, StringBuilder pchDebugText);

    public static class SteamClient
    {
        public static void SetWarningMessageHook(SteamAPIWarningMessageHook_t pFunction) { }
    }

    public static class Packsize
    {
        public static bool Test() { return true; }
    }

    public static class DllCheck
    {
        public static bool Test() { return true; }
    }

    public static class SteamUser
    {
        /// <summary>Nil unless a running client is initialized; then a made-up individual account id.</summary>
        public static CSteamID GetSteamID() { return SteamAPI.Ready ? new CSteamID(0x0110000100000001UL) : CSteamID.Nil; }
    }

    public static class SteamApps
    {
        public static bool BIsDlcInstalled(AppId_t appID) { return SteamAPI.Ready && SteamAPI.Owned.Contains(appID.m_AppId); }
    }

    /// <summary>Achievements and stats: nothing is set or read while no client runs. A running client keeps what it is told,
    /// and StoreStats sends what was set since the last store to the platform's record (Achieved, Stats). The record is
    /// kept on disk, as the platform keeps it, in the file "userstats" under the persistent data folder (a line "NAME VALUE"
    /// for each stat, "NAME" for each achievement), so it outlasts the process; RequestCurrentStats reads it back.</summary>
    public static class SteamUserStats
    {
        internal static readonly HashSet<string> Achieved = new HashSet<string>();
        internal static readonly Dictionary<string, int> Stats = new Dictionary<string, int>();
        static readonly HashSet<string> achievedUnstored = new HashSet<string>();
        static readonly Dictionary<string, int> statsUnstored = new Dictionary<string, int>();

        static string RecordPath => Path.Combine(UnityEngine.Application.persistentDataPath, "userstats");

        public static bool ResetAllStats(bool bAchievementsToo) { return false; }

        /// <summary>The platform's record, as the last StoreStats left it on disk, read into Achieved and Stats.</summary>
        public static bool RequestCurrentStats()
        {
            if (!SteamAPI.Ready) return false;
            Achieved.Clear();
            Stats.Clear();
            if (File.Exists(RecordPath))
            {
                foreach (var fields in File.ReadAllLines(RecordPath).Select(line => line.Split(' ')))
                {
                    if (fields.Length == 2) Stats[fields[0]] = int.Parse(fields[1]);
                    else if (fields[0].Length > 0) Achieved.Add(fields[0]);
                }
            }
            return true;
        }

        public static bool GetStat(string pchName, out int pData)
        {
            pData = 0;
            return SteamAPI.Ready && pchName != null && (statsUnstored.TryGetValue(pchName, out pData) || Stats.TryGetValue(pchName, out pData));
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = false;
            if (!SteamAPI.Ready || string.IsNullOrEmpty(pchName)) return false;
            pbAchieved = achievedUnstored.Contains(pchName) || Achieved.Contains(pchName);
            return true;
        }

        public static bool SetAchievement(string pchName)
        {
            if (!SteamAPI.Ready || string.IsNullOrEmpty(pchName)) return false;
            achievedUnstored.Add(pchName);
            return true;
        }

        public static bool SetStat(string pchName, int nData)
        {
            if (!SteamAPI.Ready || string.IsNullOrEmpty(pchName)) return false;
            statsUnstored[pchName] = nData;
            return true;
        }

        /// <summary>What was set since the last store added to the record on disk, and the record read back.</summary>
        public static bool StoreStats()
        {
            if (!RequestCurrentStats()) return false;
            Achieved.UnionWith(achievedUnstored);
            foreach (var stat in statsUnstored) Stats[stat.Key] = stat.Value;
            achievedUnstored.Clear();
            statsUnstored.Clear();
            Directory.CreateDirectory(Path.GetDirectoryName(RecordPath));
            File.WriteAllLines(RecordPath, Stats.Select(stat => stat.Key + " " + stat.Value).Concat(Achieved));
            return true;
        }

        internal static void Clear()
        {
            achievedUnstored.Clear();
            statsUnstored.Clear();
            Achieved.Clear();
            Stats.Clear();
        }
    }

    public static class SteamMatchmaking
    {
        static readonly Dictionary<ulong, Dictionary<string, string>> lobbies = new Dictionary<ulong, Dictionary<string, string>>();
        static ulong nextLobby = 0x0186000000000001UL;

        public static SteamAPICall_t CreateLobby(ELobbyType eLobbyType, int cMaxMembers)
        {
            if (!SteamAPI.Ready) return SteamAPICall_t.Invalid;
            var id = nextLobby++;
            lobbies[id] = new Dictionary<string, string>();
            return CallResults.Queue(new LobbyCreated_t { m_eResult = EResult.k_EResultOK, m_ulSteamIDLobby = id });
        }

        static bool Has(CSteamID lobby) { return SteamAPI.Ready && lobbies.ContainsKey(lobby.m_SteamID); }

        public static bool SetLobbyJoinable(CSteamID steamIDLobby, bool bLobbyJoinable) { return Has(steamIDLobby); }
        public static bool SetLobbyType(CSteamID steamIDLobby, ELobbyType eLobbyType) { return Has(steamIDLobby); }
        public static bool SetLobbyMemberLimit(CSteamID steamIDLobby, int cMaxMembers) { return Has(steamIDLobby); }
        public static CSteamID GetLobbyOwner(CSteamID steamIDLobby) { return Has(steamIDLobby) ? SteamUser.GetSteamID() : CSteamID.Nil; }

        public static bool SetLobbyData(CSteamID steamIDLobby, string pchKey, string pchValue)
        {
            if (!Has(steamIDLobby)) return false;
            lobbies[steamIDLobby.m_SteamID][pchKey] = pchValue;
            return true;
        }

        public static void LeaveLobby(CSteamID steamIDLobby) { lobbies.Remove(steamIDLobby.m_SteamID); }

        public static SteamAPICall_t JoinLobby(CSteamID steamIDLobby) { return SteamAPICall_t.Invalid; }
    }

    /// <summary>
    /// Cloud files: none while no client runs. A running client keeps them on disk, as the platform does, in the folder
    /// "remote" under the persistent data folder (a file's name is its path there), so they outlast the process.
    /// </summary>
    public static class SteamRemoteStorage
    {
        static readonly object sync = new object();
        static readonly Dictionary<ulong, byte[]> pendingReads = new Dictionary<ulong, byte[]>();

        static string Folder => Path.Combine(UnityEngine.Application.persistentDataPath, "remote");

        static string PathOf(string file) => Path.Combine(Folder, file);

        /// <summary>Every file's name, in ordinal order.</summary>
        static string[] Names()
        {
            if (!Directory.Exists(Folder)) return new string[0];
            return Directory.GetFiles(Folder, "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(Folder.Length + 1).Replace(Path.DirectorySeparatorChar, '/')).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        public static bool FileExists(string pchFile) { lock (sync) return SteamAPI.Ready && File.Exists(PathOf(pchFile)); }

        public static int GetFileSize(string pchFile) { lock (sync) return FileExists(pchFile) ? (int)new FileInfo(PathOf(pchFile)).Length : 0; }

        public static int GetFileCount() { lock (sync) return SteamAPI.Ready ? Names().Length : 0; }

        public static string GetFileNameAndSize(int iFile, out int pnFileSizeInBytes)
        {
            lock (sync)
            {
                pnFileSizeInBytes = 0;
                var names = SteamAPI.Ready ? Names() : new string[0];
                if (iFile < 0 || iFile >= names.Length) return string.Empty;
                pnFileSizeInBytes = GetFileSize(names[iFile]);
                return names[iFile];
            }
        }

        public static bool FileDelete(string pchFile)
        {
            lock (sync)
            {
                if (!FileExists(pchFile)) return false;
                File.Delete(PathOf(pchFile));
                return true;
            }
        }

        public static SteamAPICall_t FileWriteAsync(string pchFile, byte[] pvData, uint cubData)
        {
            if (!SteamAPI.Ready || pvData == null || cubData > pvData.Length) return SteamAPICall_t.Invalid;
            var copy = new byte[cubData];
            Array.Copy(pvData, copy, cubData);
            lock (sync)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(PathOf(pchFile)));
                File.WriteAllBytes(PathOf(pchFile), copy);
            }
            return CallResults.Queue(new RemoteStorageFileWriteAsyncComplete_t { m_eResult = EResult.k_EResultOK });
        }

        public static SteamAPICall_t FileReadAsync(string pchFile, uint nOffset, uint cubToRead)
        {
            byte[] data;
            lock (sync)
            {
                if (!FileExists(pchFile)) return SteamAPICall_t.Invalid;
                data = File.ReadAllBytes(PathOf(pchFile));
            }
            if (nOffset > data.Length) return SteamAPICall_t.Invalid;
            var count = Math.Min(cubToRead, (uint)data.Length - nOffset);
            var part = new byte[count];
            Array.Copy(data, nOffset, part, 0, count);
            var handle = CallResults.NextHandle();
            lock (sync) pendingReads[handle.m_SteamAPICall] = part;
            CallResults.Queue(handle, new RemoteStorageFileReadAsyncComplete_t { m_hFileReadAsync = handle, m_eResult = EResult.k_EResultOK, m_nOffset = nOffset, m_cubRead = count });
            return handle;
        }

        public static bool FileReadAsyncComplete(SteamAPICall_t hReadCall, byte[] pvBuffer, uint cubToRead)
        {
            byte[] part;
            lock (sync)
            {
                if (!pendingReads.TryGetValue(hReadCall.m_SteamAPICall, out part) || pvBuffer == null) return false;
                pendingReads.Remove(hReadCall.m_SteamAPICall);
            }
            Array.Copy(part, pvBuffer, Math.Min(Math.Min(cubToRead, (uint)part.Length), (uint)pvBuffer.Length));
            return true;
        }
    }
}
