/*
 * Unity component owning the services lifetime. Awake creates the server pool and initializes
 * BattleTechAPI, Update pumps its callbacks every frame while initialized, and OnDestroy shuts
 * down only for the instance the game instance points at.
 */
using System;
using BattleTech.Network.Services.Pipeline;
using ZENVORIA;
using ZENVORIA.Logging;
using UnityEngine;

namespace BattleTech.Network.Services
{
   [DisallowMultipleComponent]
   public class ZENVORIAServiceManager : MonoBehaviour
   {
       private static readonly ILog logger = Logger.GetLogger("BattleTech.Services");
      private static bool s_EverInitalized;
      private bool m_bInitialized;

      private static ZENVORIAServiceManager Instance
      {
            get { return LazySingletonBehavior<UnityGameInstance>.Instance.ServicesManager; }
      }

      public ServicesServerPool ServerPool { get; set; }
      public static bool Initialized { get { return Instance.m_bInitialized; } }
      
      void Awake()
      {
         // The flag is set only after a successful Init, so a failed attempt allows a retry, while
         // a second success throws.
         if (s_EverInitalized)
            throw new Exception("Tried to initialize the BattleTech services twice in one session!");

         DontDestroyOnLoad(gameObject);

         this.ServerPool = new ServicesServerPool();

         m_bInitialized = BattleTechAPI.Init(ServerPool);
         if(!m_bInitialized)
         {
            logger.LogError("BattleTechAPI_Init() failed.");
            return;
         }
         s_EverInitalized = true;
      }
      
      void OnDestroy()
      {
         // Stray copies that the game instance does not reference skip shutdown.
         if (Instance != this)
            return;

         if(!m_bInitialized)
         {
            return;
         }

         BattleTechAPI.Shutdown();
      }

      void Update()
      {
         if(!m_bInitialized)
         {
            return;
         }

         BattleTechAPI.RunCallbacks();
      }
   }
}
