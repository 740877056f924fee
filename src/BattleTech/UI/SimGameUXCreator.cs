/*
 * Builds the simulation game's UI once the simulation is initialized, spreading the work over
 * several frames: cameras and space scene, then starmap and dialog and title overlays, then
 * summary overlay and character creation, then battle-sim and debug event widgets. Awake
 * subscribes to the initialized message and also starts a build at once. Start waits a quarter
 * second, then until no build is active, and only then tells the simulation this creator has
 * loaded.
 */
using System.Collections;
using UnityEngine;
using ZENVORIA;
using BattleTech;

namespace BattleTech.UI
{
    public class SimGameUXCreator : MonoBehaviour
    {
        private SimGameState sim;

        /// <summary>
        /// Non-null while a build routine runs; Start polls it, and a build sets it back to null
        /// when it finishes or is skipped.
        /// </summary>
        private UnityEngine.Coroutine activeRoutine;

        private void Awake()
        {
            sim = UnityGameInstance.BattleTechGame.Simulation;
            sim.MessageCenter.AddSubscriber(MessageCenterMessageType.OnSimGameInitialized, new ReceiveMessageCenterMessage(OnSimGameInitializeComplete));
            OnSimGameInitializeComplete(null);
        }

        public void OnSimGameInitializeComplete(MessageCenterMessage message)
        {
            activeRoutine = StartCoroutine(InitializeUXRoutine());
        }

        public IEnumerator InitializeUXRoutine()
        {
            // When the room manager reports failure, the build is skipped and marked finished so
            // Start is not left waiting.
            if (!sim.RoomManager.OnSimGameInitialize())
            {
                Debug.LogError("[SimGameUXCreator.OnSimGameInitializeComplete skipped!");
                activeRoutine = null;
                yield break;
            }

            SimGameCameraController camController = FindObjectOfType<SimGameCameraController>();
            camController.Init(sim);
            FindObjectOfType<SimGameSpaceController>().Init(sim);
            yield return null;

            // The starmap is attached to the camera controller's object and registered with the
            // simulation before PopulateMap is called through sim.Starmap.
            Starmap starmap = camController.gameObject.AddComponent<Starmap>();
            sim.SetStarmap(starmap);
            sim.Starmap.PopulateMap(sim);
            LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGDialogWidget>("", true).Init(sim);
            LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<UITitleScreenOverlay>("", true).Init(sim);
            yield return null;

            LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<UISummaryScreenOverlay>("", true).Init(sim);
            SGCharacterCreationWidget characterCreationWidget = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SGCharacterCreationWidget>("", true);
            sim.SetCharacterCreationWidget(characterCreationWidget);
            yield return null;

            SGSimBattleWidget battleSimPanel = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SGSimBattleWidget>("", true);
            sim.SetBattleSimPanel(battleSimPanel);
            LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SGDebugEventWidget>("", true).Init(sim);
            activeRoutine = null;
        }

        private IEnumerator Start()
        {
            yield return new WaitForSeconds(0.25f);
            while (activeRoutine != null)
            {
                yield return null;
            }
            sim.SimGameUXCreatorLoaded();
        }
    }
}
