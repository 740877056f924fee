/*
 * Runs the application's shutdown sequence once, whether it starts from an explicit Shutdown call,
 * OnDestroy or OnApplicationQuit. OnQuit hands off to UnityGameInstance.ShutdownGame when that
 * singleton exists and otherwise runs TryTriggerQuit directly. The hasQuit flag makes the sequence
 * run only once: publish AppShutdownMessage, shut down the save manager, then broadcast a quit
 * message to and destroy the GameObjects holding each listed component type.
 */
using System;
using BestHTTP;
using ZENVORIA;
using UnityEngine;
using ZENVORIA.Logging;
using ZENVORIA.Threading;
using InControl;

namespace BattleTech
{
    public class OnGameShutdown : MonoBehaviour
    {
        /// <summary>
        /// Processed in array order by QuitSystems, so objects of earlier types are torn down
        /// first.
        /// </summary>
        private readonly Type[] bindTypes;

        private OnGameShutdown()
        {
            bindTypes = new Type[]
            {
                typeof(InControlManager),
                typeof(AkTerminator), // harmless
                typeof(WwiseManager), // dangerous - somehow references rogue null objects - but we want to maintain the ability to disable it by commandline flag
                typeof(DebugBridge), // not a big deal because it's DEBUG only, but exiting the game through Unity and killing processes causes issues with start/shutdown between runs
                typeof(HTTPUpdateDelegator),
                typeof(ThreadPoolManager)
            };
        }

        [NonSerialized, fastJSON.JsonIgnore]
        private static readonly ILog logger = Logger.GetLogger("OnGameShutdown");

        private MessageCenter messageCenter;
        /// <summary>
        /// Set before any shutdown work, so a handler of AppShutdownMessage that calls Shutdown
        /// again returns immediately.
        /// </summary>
        private bool hasQuit = false;

        /// <summary>
        /// Optional; without it, TryTriggerQuit falls back to the game instance's message center.
        /// </summary>
        public void Init(MessageCenter messageCenter)
        {
            this.messageCenter = messageCenter;
        }

        public void Shutdown()
        {
            TryTriggerQuit();
        }

        private void OnDestroy()
        {
            OnQuit();
        }

        private void OnApplicationQuit()
        {
            OnQuit();
        }
        private void OnQuit()
        {
            if (LazySingletonBehavior<UnityGameInstance>.Instance != null)
            {
                LazySingletonBehavior<UnityGameInstance>.Instance.ShutdownGame();
            }
            else
            {
                TryTriggerQuit();
            }
        }

        private void TryTriggerQuit()
        {
            if (hasQuit)
            {
                return;
            }

            logger.Log("attempting to quit");

            hasQuit = true;

            // Covers the case where Init was never called.
            if (messageCenter == null && UnityGameInstance.BattleTechGame != null)
            {
                messageCenter = UnityGameInstance.BattleTechGame.MessageCenter;
            }

            //while we transition away from the prior system, we'll just send an appshutdown message here in parallel to quitting all our systems
            if (messageCenter != null)
            {
                AppShutdownMessage message = new AppShutdownMessage();

                logger.Log("invoking appshutdown message");
                messageCenter.PublishMessage(message);
            }

            // File IO stops after the shutdown message and before any systems are destroyed; it is
            // skipped when the game instance or save manager is null.
            ShutdownFileIO();

            QuitSystems();
        }

        private void ShutdownFileIO()
        {
            GameInstance gameInstance = UnityGameInstance.BattleTechGame;
            if (gameInstance == null)
            {
                return;
            }

            Save.SaveManager saveManager = gameInstance.SaveManager;
            if (saveManager == null)
            {
                return;
            }

            saveManager.Shutdown();
        }

        /// <summary>
        /// Each type gets its own try block, so an exception for one type is logged and the
        /// remaining types are still processed. The whole GameObject is destroyed, taking any other
        /// components on it as well. It returns true in every case.
        /// </summary>
        private bool QuitSystems()
        {
            logger.Log("quit systems");

            foreach (Type type in bindTypes)
            {
                try
                {
                    UnityEngine.Object[] allObjects = GameObject.FindObjectsOfType(type);
                    foreach (UnityEngine.Object unityObject in allObjects)
                    {
                        // Unity's overloaded null check also skips objects that were already
                        // destroyed.
                        if (unityObject != null)
                        {
                            Component component = (Component)unityObject;
                            // Each object receives OnZENVORIAApplicationQuit before its GameObject is
                            // deactivated and destroyed.
                            component.gameObject.BroadcastMessage("OnZENVORIAApplicationQuit");
                            component.gameObject.SetActive(false);
                            GameObject.Destroy(component.gameObject);
                        }
                    }
                }
                catch (Exception exception)
                {
                    logger.LogError(string.Format("Could not quit {0}\n--------------------\n{1}", type.Name, exception.Message));
                }
            }

            logger.Log("quit systems complete");
            return true;
        }
    }
}
