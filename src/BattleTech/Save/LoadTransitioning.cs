/*
 * Moves the game between states behind the loading curtain: loading a save, restarting a combat
 * contract, or returning to the main menu. Each flow installs a CurtainConditional as
 * currentCurtainConditional, shows the curtain until that conditional says to close, and does its
 * scene and game-instance work in ExecuteWhenVisible callbacks once the curtain covers the screen.
 * Loading a save runs LoadFromDisc, then SaveStructureLoadCompleteListener, FileReadComplete,
 * CheckAndHandleCombatRestart, ProcessLoadedFile and LoadDesiredSave, and falls back to
 * GoToMainMenu(true) if the game instance reports a failed load start. Update polls the
 * conditional and destroys the component once none is pending. Callers learn of progress through
 * OnLoadingCurtainOpened and OnLoadResult, which fire once and then reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Assertions;

using BattleTech;
using BattleTech.UI;
using BattleTech.Save;
using BattleTech.Save.Core;
using BattleTech.Save.SaveGameStructure;
using BattleTech.Save.SaveGameStructure.Messages;

using ZENVORIA.Collections;
using ZENVORIA.Data;
using ZENVORIA.Logging;
using ZENVORIA;

namespace BattleTech.Save
{
    /// <summary>
    /// A lazily created singleton component that stays alive only while a transition has a pending
    /// conditional; after that, Update calls Close, which destroys its own GameObject.
    /// </summary>
    public class LoadTransitioning : ZENVORIA.LazySingletonBehavior<LoadTransitioning>
    {
        /// <summary>
        /// These no-op methods are the starting and reset values of every event, so the events are
        /// never null and are invoked without null checks.
        /// </summary>
        private static void DummyListener() { }
        private static void DummyBoolBoolListener(bool dummy, bool dumb) { }
        public delegate void DH_Close();
        /// <summary>
        /// The DE_ hooks are reset only by ClearDebugHooks in OnDestroy, so unlike OnLoadResult and
        /// OnLoadingCurtainOpened they can fire more than once during one transition.
        /// </summary>
        public event DH_Close DE_OnClose = DummyListener;

        public delegate void DH_Failure(GenericPopup popup, string reason);
        public event DH_Failure DE_OnFailure = DH_DummyPopupStringListener;

        public delegate void DH_CombatSaveUpgrade(GenericPopup popup);
        public event DH_CombatSaveUpgrade DE_OnCombatSaveUpgrade = DH_DummyPopupListener;

        public delegate void LoadingCurtainOpened();
        public event LoadingCurtainOpened OnLoadingCurtainOpened = DummyListener;

        public delegate void LoadResult(bool success, bool canMaintainState);
        /// <summary>
        /// canMaintainState is true on the failure paths, which are reported before any game
        /// instance is cleared, and false on the success path, which is reported after
        /// ClearGameInstance(BOTH).
        /// </summary>
        public event LoadResult OnLoadResult = DummyBoolBoolListener;

        private static void DH_DummyPopupListener(GenericPopup p) { }
        private static void DH_DummyPopupStringListener(GenericPopup p, string s) { }

        /// <summary>
        /// All scene changes here go through this transitioner; it is ticked from Update and reset
        /// in OnDestroy.
        /// </summary>
        private SceneTransitioner sceneTransitioner = new SceneTransitioner();

        /// <summary>
        /// The condition the visible curtain waits on, and the component's lifetime signal: while
        /// it is null, Update closes the component.
        /// </summary>
        private CurtainConditional currentCurtainConditional = null;
        private GameInstance gameInstance;

        /// <summary>
        /// Passes the save from ProcessLoadedFile to LoadDesiredSave across the nested scene-load
        /// callbacks; it is cleared once gameInstance.Load has it.
        /// </summary>
        private GameInstanceSave desiredSaveToPlay;
        private readonly Localize.Text saveStructureLoadErrorHeader = new Localize.Text("Failed to Load");
        private readonly Localize.Text saveStructureLoadErrorMessage = new Localize.Text("Failed to load save file.");

        /// <summary>
        /// The running delay coroutine; while it is non-null, DelayUntilEndOfFrame rejects another
        /// request.
        /// </summary>
        private IEnumerator delayUntilEndOfFrame = null;

        private MessageCenter messageCenter;

        protected override void Awake()
        {
            base.Awake();

            // The message center is cached only when SingletonInit(true) returns true;
            // LoadFromDisc subscribes through it.
            if (SingletonInit(true))
            {
                this.messageCenter = UnityGameInstance.BattleTechGame.MessageCenter;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            sceneTransitioner.Reset();

            // Events are reset and the conditional is force-closed, so a curtain still waiting on
            // it is released rather than left on a destroyed owner.
            ClearDebugHooks();
            ClearOnLoadResult();
            ClearOnLoadingCurtainOpened();
            ForceCloseCurrentConditional();

            desiredSaveToPlay = null;
            gameInstance = null;

            // Stops a pending delayed action, such as a deferred ProcessLoadedFile, from running
            // after the component is gone.
            if (delayUntilEndOfFrame != null)
            {
                StopCoroutine(delayUntilEndOfFrame);
            }
            delayUntilEndOfFrame = null;
        }

        protected void Update()
        {
            sceneTransitioner.Update();

            // A finished conditional is cleared on one frame. The Close branch runs on a later
            // frame only if nothing has installed a new conditional in the meantime, so a caller
            // must set one before the first Update after it gets the instance.
            if (currentCurtainConditional != null && currentCurtainConditional.CurtainShouldClose())
            {
                Debug.Log("Conditional " + currentCurtainConditional.GetType().Name + " is complete. Clearing!");
                currentCurtainConditional = null;
            }
            else if (currentCurtainConditional == null)
            {
                Debug.Log("No more conditionals. Closing!");
                Close();
            }
        }


        /// <summary>
        /// Restarts the contract's combat while keeping campaign data; see BeginCombatRestart.
        /// </summary>
        public void ReloadCombatMission(Contract contract)
        {
            BeginCombatRestart(contract);
        }

        public void Load(SaveGameStructure.SlotModel save)
        {
            this.Load(save.FileID);
        }

        public void Load(string fileID)
        {
            // A second call while a conditional is pending only logs an error and the load still
            // proceeds.
            if (currentCurtainConditional != null)
            {
                Debug.LogError("Load Transitional already active!");
            }

            // Captured for the curtain callback in LoadFromDisc; LoadDesiredSave later compares it
            // with the live instance.
            this.gameInstance = UnityGameInstance.BattleTechGame;
            LoadFromDisc(fileID);
        }

        public void GoToMainMenu()
        {
            if (currentCurtainConditional != null)
            {
                Debug.LogError("Load Transitional already active!");
            }

            GoToMainMenu(false);
        }

        private void LoadFromDisc(string fileID)
        {
            // Subscribing before the read is requested ensures the completion message cannot
            // arrive before a listener exists.
            messageCenter.AddFiniteSubscriber(MessageCenterMessageType.SaveGameStructure_StructureLoadComplete, SaveStructureLoadCompleteListener);

            // The disc read starts only once the curtain is fully visible.
            LoadingCurtain.ExecuteWhenVisible(() => // callback
            {
                CallOnLoadingCurtainOpened();
                gameInstance.SaveManager.GameInstanceSaves.Load(fileID);

            });
            this.currentCurtainConditional = new ReadFromDiscCurtainConditional();
            // A popup curtain stays up until the read conditional reports done or is force-closed
            // by a later step.
            LoadingCurtain.ShowPopupUntil(currentCurtainConditional.CurtainShouldClose, "Loading Save File");
        }

        //##: the message receiver, invoked after the app finished reading the save game file
        private bool SaveStructureLoadCompleteListener(MessageCenterMessage message)
        {
            var response = message as StructureLoadComplete;

            var save = response.GameInstanceSave;
            var success = response.Success;
            // On failure the result is reported first, then the error popup is rendered and passed
            // to DE_OnFailure. Any exception from the hook is logged, so the listener still
            // returns true, as it does on both branches.
            if (success)
            {
                FileReadComplete(success, save);
            }
            else
            {
                FileReadComplete(false, null);
                var popup = GenericPopupBuilder.Create(saveStructureLoadErrorHeader.ToString(true), saveStructureLoadErrorMessage.ToString(true)).IsNestedPopupWithBuiltInFader().AddButton("Continue").Render();

                try { DE_OnFailure(popup, "failed during load from disc process"); }
                catch (Exception e) { Debug.LogError(e); }
            }
            return true;
        }
        /// <summary>
        /// A failure force-closes the read conditional and reports (false, true). A success
        /// continues to the combat-restart check.
        /// </summary>
        private void FileReadComplete(bool success, GameInstanceSave save)
        {
            if (!success)
            {
                ForceCloseCurrentConditional();
                CallOnLoadResult(success, true);
                return;
            }

            CheckAndHandleCombatRestart(save);
        }

        //##: check if this completed save is flagged for Combat Restarts, and process the loaded file
        private void CheckAndHandleCombatRestart(GameInstanceSave save)
        {
            // For a flagged save the curtain conditional stays pending until the player chooses.
            // CANCEL force-closes it and reports (false, true). RESTART defers ProcessLoadedFile
            // through DelayUntilEndOfFrame, so it runs on a later frame, outside the popup's
            // button callback.
            if (save.FlaggedForCombatRestart)
            {
                var popup = GenericPopupBuilder.Create("MISSION SAVE OUT OF DATE", "THIS MISSION HAS CHANGED SINCE THE SAVE WAS CREATED AND NEEDS TO BE RESTARTED.")
                .AddButton("CANCEL", () =>
                {
                    ForceCloseCurrentConditional();
                    CallOnLoadResult(false, true);
                }, true)
                .AddButton("RESTART", () =>
                {
                    DelayUntilEndOfFrame(() => ProcessLoadedFile(save));
                })
                    .IsNestedPopupWithBuiltInFader()
                    .SetAlwaysOnTop()
                    .Render();

                // The hook receives the rendered popup; its exceptions are logged and do not stop
                // the flow.
                try { DE_OnCombatSaveUpgrade(popup); }
                catch (Exception e) { Debug.LogError(e); }
            }
            else
            {
                ProcessLoadedFile(save);
            }
        }

        //##: this calls the GameInstance.Load, ClearGameInstance, and LoadDesiredSave
        private void ProcessLoadedFile(GameInstanceSave save)
        {
            // Stored for LoadDesiredSave, which runs two callbacks later.
            desiredSaveToPlay = save;

            // The first conditional keeps the curtain up until the empty scene has loaded.
            var sceneLoadConditional = new SceneLoadedCurtainConditional();
            AddNextConditional(sceneLoadConditional);

            LoadingCurtain.ExecuteWhenVisible(() => // callback
            {
                CallOnLoadingCurtainOpened();
                var uiManager = LazySingletonBehavior<UIManager>.Instance;
                uiManager.HideAndDisableAllModules();

                AudioEventManager.PlayLoadingMusic();
                uiManager.PoolAllModules();

                //##: This is always called
                StartLoadingEmptyScene(() =>
                {
                    // The scene-loaded flag is set before the next conditional replaces this one.
                    sceneLoadConditional.OnSceneLoaded();
                    //##: clear out any previous Sim or Combat Game instances, the data was already loaded successfully
                    ClearGameInstance(GameInstanceStates.BOTH);
                    // HasCombatData picks whether the curtain now waits on the combat or the sim
                    // game conditional.
                    if (save.HasCombatData)
                    {
                        AddNextConditional(new CombatCurtainConditional());
                    }
                    else
                    {
                        AddNextConditional(new SimGameCurtainConditional());
                    }
                    // The method group binds to the object that is current when this line runs, so
                    // this curtain waits on the newly added conditional.
                    LoadingCurtain.ShowUntil(currentCurtainConditional.CurtainShouldClose, false, GameTipManager.GameTipType.General);
                    // Success is reported before LoadDesiredSave with canMaintainState false,
                    // because both game instances are already cleared. A later failed load start
                    // goes to GoToMainMenu(true) instead of this event.
                    CallOnLoadResult(true, false);
                    LoadDesiredSave();
                });
            });
            // This binds to whichever conditional is current when the line runs.
            LoadingCurtain.ShowUntil(currentCurtainConditional.CurtainShouldClose, false, GameTipManager.GameTipType.General);
        }

        //##: Load the desired save from the GameInstance
        private void LoadDesiredSave()
        {
            // After the scene change and the clearing, BattleTechGame may be a new object. The
            // field and the message center are refreshed so the subscription and the Load call use
            // the same live instance.
            if (!ReferenceEquals(gameInstance, UnityGameInstance.BattleTechGame))
            {
                Debug.Log("New BattleTechGame detected.");
                gameInstance = UnityGameInstance.BattleTechGame;
                messageCenter = gameInstance.MessageCenter;
            }
            // The subscription comes before Load so the GameInstanceLoadStart message is caught.
            messageCenter.AddFiniteSubscriber(MessageCenterMessageType.GameInstanceLoadStart, GameInstanceLoadStartListener);

            gameInstance.Load(desiredSaveToPlay);
            desiredSaveToPlay = null;
        }

        private bool GameInstanceLoadStartListener(MessageCenterMessage message)
        {
            GameInstanceLoadStart gameInstanceLoadStart = message as GameInstanceLoadStart;
            // A successful start needs nothing more. A failed one returns to the main menu and
            // shows the load-failure popup there.
            if (gameInstanceLoadStart.Success)
            {
                return true;
            }

            GoToMainMenu(true);
            return true;
        }

        private void OnGameInstanceLoadStartFailure()
        {
            GenericPopupBuilder
                .Create("Failed to Load", "Failed to load save file.")
                .AddButton("Continue")
                .IsNestedPopupWithBuiltInFader()
                .Render();
        }

        /// <summary>
        /// The combat restart waits on its own conditional. It loads the Empty scene with no
        /// interstitial, clears only the combat instance, then resets and relaunches the same
        /// contract.
        /// </summary>
        private void BeginCombatRestart(Contract contract)
        {
            CombatRestartCurtainConditional conditional = new CombatRestartCurtainConditional();
            AddNextConditional(conditional);

            LoadingCurtain.ExecuteWhenVisible(() => // callback
            {
                // This local shadows the field and reads the live instance when the callback runs.
                GameInstance gameInstance = UnityGameInstance.BattleTechGame;

                CallOnLoadingCurtainOpened();
                LazySingletonBehavior<UIManager>.Instance.PoolAllModules();
                sceneTransitioner.LoadLevel("Empty", null, () =>
                {
                    // clear just the combat data, but leave the campaign data intact
                    ClearGameInstance(GameInstanceStates.COMBAT);

                    // Set only after ClearGameInstance(COMBAT) has returned.
                    conditional.CombatCleared = true;
                    gameInstance.DataManager.Clear(false, false, true, false, true);
                    // The contract's state is reset after the data manager is cleared and before
                    // LaunchContract uses it.
                    contract.ResetStateForRestart();
                    gameInstance.LaunchContract(contract);
                });
            });
            LoadingCurtain.ShowUntil(conditional.CurtainShouldClose, false, GameTipManager.GameTipType.General);
        }

        /// <summary>
        /// UI modules are hidden and pooled right away, before the curtain is visible. In
        /// ProcessLoadedFile this happens inside the curtain callback.
        /// </summary>
        private void GoToMainMenu(bool showError)
        {
            SceneLoadedCurtainConditional conditional = new SceneLoadedCurtainConditional();
            AddNextConditional(conditional);

            LazySingletonBehavior<UIManager>.Instance.HideAndDisableAllModules();
            LazySingletonBehavior<UIManager>.Instance.PoolAllModules();

            LoadingCurtain.ExecuteWhenVisible(() => // callback
            {
                CallOnLoadingCurtainOpened();
                sceneTransitioner.LoadLevel("MainMenu", "Insterstitial_Cleanup", () =>
                {
                    // MainMenu and ProfileBreadcrumb are marked Persistent only while
                    // ClearGameInstance(BOTH) runs, then set back to false.
                    var mainMenu = LazySingletonBehavior<UIManager>.Instance.GetFirstModule<MainMenu>();
                    mainMenu.Persistent = true;
                    var breadcrumb = LazySingletonBehavior<UIManager>.Instance.GetFirstModule<ProfileBreadcrumb>();
                    breadcrumb.Persistent = true;

                    // clear both gameinstances
                    ClearGameInstance(GameInstanceStates.BOTH);

                    mainMenu.Persistent = false;
                    breadcrumb.Persistent = false;

                    // The error popup appears after clearing, in the freshly loaded main menu.
                    if (showError)
                    {
                        OnGameInstanceLoadStartFailure();
                    }

                    // The scene-loaded signal is given last, after clearing and any popup, so the
                    // curtain stays up through them.
                    conditional.OnSceneLoaded();
                    LoadingCurtain.HACK_ClearClosingConditionals();
                });
            });
            LoadingCurtain.ShowUntil(conditional.CurtainShouldClose, false, GameTipManager.GameTipType.General);
        }

        private void StartLoadingEmptyScene(Action emptySceneLoaded)
        {
            // When the level loader can load and its target is already MainMenu, the callback runs
            // synchronously inside this call and no scene change occurs. Otherwise the Empty scene
            // is loaded through the interstitial first.
            if (LevelLoader.CanLoadScene() && LevelLoader.LoaderTarget == "MainMenu")
            {
                emptySceneLoaded();
            }
            else
            {
                sceneTransitioner.LoadLevel("Empty", "Insterstitial_Cleanup", emptySceneLoaded);
            }
        }

        private void AddNextConditional(CurtainConditional conditional)
        {
            // The old conditional gets ForceClose before it is replaced, so a curtain still
            // waiting on it is released.
            ForceCloseCurrentConditional();
            this.currentCurtainConditional = conditional;
        }

        private void ForceCloseCurrentConditional()
        {
            if (currentCurtainConditional != null)
            {
                currentCurtainConditional.ForceClose = true;
            }
            currentCurtainConditional = null;
        }

        private void CallOnLoadResult(bool success, bool canMaintainState)
        {
            // One-shot: after the invocation the event is reset to the no-op, so each subscriber
            // hears at most one result. A throwing subscriber is logged and the reset still
            // happens.
            try { OnLoadResult(success, canMaintainState); }
            catch (Exception e) { Debug.LogError("Event OnLoadResult threw an exception:\n" + e); }
            ClearOnLoadResult();
        }

        private void CallOnLoadingCurtainOpened()
        {
            // Same one-shot pattern: subscribers hear only the first curtain opening.
            try { OnLoadingCurtainOpened(); }
            catch (Exception e) { Debug.LogError("Event OnLoadingCurtainOpened threw an exception:\n" + e); }
            ClearOnLoadingCurtainOpened();
        }

        private void ClearOnLoadingCurtainOpened() { OnLoadingCurtainOpened = DummyListener; }
        private void ClearOnLoadResult() { OnLoadResult = DummyBoolBoolListener; }
        private void ClearDebugHooks()
        {
            DE_OnClose = DummyListener;
            DE_OnFailure = DH_DummyPopupStringListener;
            DE_OnCombatSaveUpgrade = DH_DummyPopupListener;
        }

        /// <summary>
        /// Only one delayed action can exist at a time; a second request while the field is set
        /// throws InvalidOperationException.
        /// </summary>
        private void DelayUntilEndOfFrame(Action action)
        {
            if (delayUntilEndOfFrame != null)
            {
                throw new InvalidOperationException("delayOneFrameAction already active");
            }
            delayUntilEndOfFrame = DelayUntilEndOfFrameMethod(action);
            this.StartCoroutine(delayUntilEndOfFrame);
        }

        private IEnumerator DelayUntilEndOfFrameMethod(Action action)
        {
            // yield return null resumes the coroutine on the next frame. Exceptions from the
            // action are logged rather than ending the coroutine with an error.
            yield return null;
            try { action(); }
            catch (Exception e) { Debug.LogError(e); }
        }


        /// <summary>
        /// Bit flags: BOTH is SIM | COMBAT, which is 1 | 2 = 3.
        /// </summary>
        public enum GameInstanceStates
        {
            SIM = 1,
            COMBAT = 2,
            BOTH = 3
        }

        /// <summary>
        /// Clears all data from the current SimGameInstance and the current CombatGameInstance if there is one.
        /// </summary>
        public void ClearGameInstance(GameInstanceStates clearFlags)
        {
            GameInstance gameInstance = UnityGameInstance.BattleTechGame;
            // With no game instance there is nothing to clear and the flags are ignored.
            if (gameInstance == null)
            {
                return;
            }

            // Combat is cleared before the simulation. For COMBAT (2): 2 & 2 is non-zero, so
            // combat is shut down with true, since 2 & 1 is 0, and the sim check fails. For BOTH
            // (3): the shutdown gets false and then ClearSimulation runs.
            if ((clearFlags & GameInstanceStates.COMBAT) != 0)
            {
                CombatGameState.ShutdownCombatState((clearFlags & GameInstanceStates.SIM) == 0);
                gameInstance.ClearCombat();
            }

            if ((clearFlags & GameInstanceStates.SIM) != 0)
            {
                gameInstance.ClearSimulation();
            }
        }

        public void Close()
        {
            // The close hook fires before destruction; destroying the component triggers
            // OnDestroy, which resets the remaining state.
            try { DE_OnClose(); }
            catch (Exception e) { Debug.LogError(e); }

            Destroy(this);
            Destroy(this.gameObject);
        }
    }
}
