/*
 * Creates one UI module named by spawnType through UIManager and then destroys its own GameObject.
 * If spawnImmediately is set, the Start coroutine waits frame by frame until a UIManager exists
 * and then launches. Otherwise Awake subscribes to spawnOnMessage, and the first such message
 * unsubscribes and launches. nodeTarget chooses a UI, debug or popup module, and prefabOverride is
 * passed through to the creation call.
 */
namespace BattleTech.UI
{
    using BattleTech;
    using System;
    using System.Collections;
    using UnityEngine;

    public class ModuleAutoLauncher : MonoBehaviour
    {
        [SerializeField, HideInInspector]
        private string spawnType;
        [SerializeField, HideInInspector]
        private string prefabOverride;
        [SerializeField]
        private UINodeTarget nodeTarget;
        [SerializeField]
        private bool spawnImmediately;
        [SerializeField, HideInInspector]
        private MessageCenterMessageType spawnOnMessage;

        private void Awake()
        {
            if (!this.spawnImmediately)
            {
                // spawnOnMessage matters only in this path; with spawnImmediately set, no
                // subscription is made.
                UnityGameInstance.BattleTechGame.MessageCenter.AddSubscriber(this.spawnOnMessage, new ReceiveMessageCenterMessage(this.LaunchOnMessage));
            }
        }

        private void Launch()
        {
            Type[] typesByAssemblyUnqualifiedName = Utilities.GetTypesByAssemblyUnqualifiedName(this.spawnType);
            // Exactly one match is required. A name matched by types in two namespaces gives a
            // length of 2 and throws, and so does no match at all.
            if (typesByAssemblyUnqualifiedName.Length != 1)
            {
                throw new TypeLoadException($"Inappropriate number of Matching Types found for {this.spawnType}: {typesByAssemblyUnqualifiedName.Length}");
            }
            Type type = typesByAssemblyUnqualifiedName[0];
            if (type == null)
            {
                throw new NullReferenceException("Could not locate type " + this.spawnType);
            }
            UIManager instance = ZENVORIA.LazySingletonBehavior<UIManager>.Instance;
            // Each enum member maps to the UIManager creation call of the same kind.
            switch (this.nodeTarget)
            {
                case UINodeTarget.UI:
                    instance.CreateUIModule(type, this.prefabOverride, true);
                    break;

                case UINodeTarget.Debug:
                    instance.CreateDebugModule(type, this.prefabOverride, true);
                    break;

                case UINodeTarget.Popup:
                    instance.CreatePopupModule(type, this.prefabOverride, true);
                    break;
            }
            // This runs only after creation returns, so a thrown exception above leaves the
            // launcher object in place.
            UnityEngine.Object.Destroy(base.gameObject);
        }

        private void LaunchOnMessage(MessageCenterMessage message)
        {
            // Unsubscribing before Launch means a repeated message does not try to launch again.
            UnityGameInstance.BattleTechGame.MessageCenter.RemoveSubscriber(this.spawnOnMessage, new ReceiveMessageCenterMessage(this.LaunchOnMessage));
            this.Launch();
        }

        private IEnumerator Start()
        {
            if (!this.spawnImmediately)
            {
                yield break;
            }
            // Start returns IEnumerator, so Unity runs it as a coroutine and each null yield waits
            // one frame.
            while (!ZENVORIA.LazySingletonBehavior<UIManager>.HasInstance)
            {
                yield return null;
            }
            this.Launch();
        }

        private enum UINodeTarget
        {
            UI,
            Debug,
            Popup
        }
    }
}
