
/*
 * Holds one static instance of each network service API, all built over the same server pool. Init
 * must run before Shutdown, because every property stays null until Init assigns it. Shutdown
 * disposes the six APIs, and RunCallbacks hands off to the shared dispatcher.
 */
using Newtonsoft.Json;

namespace BattleTech.Network.Services
{
    public class BattleTechAPI
    {
        public static BattleTechMatchmakingAPI Matchmaking { get; private set; }

        public static BattleTechClientAPI Client { get; private set; }

        public static BattleTechPlayByPostAPI PlayByPost { get; private set; }

        public static BattleTechAnalyticsAPI Analytics
        {
            get;
            private set;
        }

        public static BattleTechParadoxAPI Paradox
        {
            get;
            private set;
        }

        public static BattleTechSiftAPI SiftAPI
        {
            get;
            private set;
        }

        /// <summary>
        /// With the constructor private, the class is used only through its static members.
        /// </summary>
        private BattleTechAPI()
        {
        }

        public static bool Init(ServicesServerPool serverPool)
        {
            Matchmaking = new BattleTechMatchmakingAPI(serverPool);
            Client = new BattleTechClientAPI(serverPool);
            PlayByPost = new BattleTechPlayByPostAPI(serverPool);
            Analytics = new BattleTechAnalyticsAPI(serverPool);
            Paradox = new BattleTechParadoxAPI(serverPool);
            SiftAPI = new BattleTechSiftAPI(serverPool);

            // The pool is initialized only after all six APIs have been built around it, and Init
            // returns true in every case.
            serverPool.Init();
            return true;
        }

        internal static void Shutdown()
        {
            Matchmaking.Dispose();
            Client.Dispose();
            PlayByPost.Dispose();
            Analytics.Dispose();
            Paradox.Dispose();
            SiftAPI.Dispose();
        }

        internal static void RunCallbacks()
        {
            CallbackDispatcher.Run();
        }
    }
}
