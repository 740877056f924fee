/*
 * Plays the opening video before the main menu and announces when it is finished. One static state
 * is shared by all instances. Init moves it from Uninitalized to ShouldPlay unless cinematics are
 * disabled. Entering the hierarchy moves it to Playing, video completion moves it to HasPlayed,
 * and pooling moves HasPlayed to Complete and publishes a CinematicEndMessage. HoldForIntroVideo
 * lets other code wait while the state is ShouldPlay or Playing.
 */
using System;
using UnityEngine;

namespace BattleTech.UI {
    [PrefabNameAttr("IntroCinematicLauncher")]
    public class IntroCinematicLauncher : UIModule {
        /// <summary>
        /// Static, so it outlives pooling and new instances; since Init advances only from
        /// Uninitalized, the video is scheduled at most once while this state lasts.
        /// </summary>
        private static IntroPlayState state = IntroPlayState.Uninitalized;

        private SGVideoPlayer VideoPlayer;
        private MessageCenter _messageCenter;


        public static bool HoldForIntroVideo {
            get {
                return state == IntroPlayState.ShouldPlay || state == IntroPlayState.Playing;
            }
        }



        public override void Init() {
            base.Init();
            this._messageCenter = UnityGameInstance.BattleTechGame.MessageCenter;
            // Loads the UI interaction audio event def and registers it with AudioEventManager
            // from the load callback, then loads audio settings.
            Data.LoadRequest loadRequest = UnityGameInstance.BattleTechGame.DataManager.CreateLoadRequest(null, false);
            loadRequest.AddLoadRequest<AudioEventDef>(BattleTechResourceType.AudioEventDef, "audioeventdef_uiinteractions", delegate (string id, AudioEventDef def) {
                AudioEventManager.LoadAudioEventDef("audioeventdef_uiinteractions");
            }, false);
            loadRequest.ProcessRequests(10U);
            AudioEventManager.LoadAudioSettings();
            if (!DebugBridge.DisableCinematics && state == IntroPlayState.Uninitalized) {
                state = IntroPlayState.ShouldPlay;
            }
        }

        public override void OnAddedToHierarchy() {
            base.OnAddedToHierarchy();
            // Without Steam initialized, the module pools itself without playing and leaves the
            // state unchanged.
            if (!SteamManager.Initialized) {
                Pool(false);
                return;
            }
            // Any state other than ShouldPlay also ends in pooling without playing.
            if (state == IntroPlayState.ShouldPlay) {
                state = IntroPlayState.Playing;
                this.VideoPlayer = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGVideoPlayer>("", true);
                this.VideoPlayer.PlayVideo("0-opening.mp4", Localize.Strings.CurrentCulture, new Action<string>(this.OnVideoComplete));
                return;
            }
            Pool(false);
        }

        /// <summary>
        /// Releasing Escape stops the video only while its status is PLAYING.
        /// </summary>
        protected override void Update() {
            base.Update();
            if (Input.GetKeyUp(KeyCode.Escape) && VideoPlayer.Status == SGVideoPlayer.VideoStatus.PLAYING) {
                VideoPlayer.StopVideo();
            }
        }
        /// <summary>
        /// Sets HasPlayed before pooling, so OnPooled, when it runs, sees that state and publishes
        /// the end message.
        /// </summary>
        private void OnVideoComplete(string videoName) {
            state = IntroPlayState.HasPlayed;
            this.VideoPlayer.gameObject.SetActive(false);
            this.VideoPlayer.Pool(false);
            Pool(false);
        }

        /// <summary>
        /// Only HasPlayed publishes; moving straight to Complete keeps the message from going out
        /// twice. Main menu music starts here if music has not been started yet.
        /// </summary>
        override public void OnPooled() {
            if (state == IntroPlayState.HasPlayed) {
                state = IntroPlayState.Complete;
                CinematicEndMessage message = new CinematicEndMessage();
                this._messageCenter.PublishMessage(message);
            }
            base.OnPooled();
            if (!AudioEventManager.MusicInitialized) {
                AudioEventManager.PlayMainMenuMusic();
            }
        }


        private enum IntroPlayState {
            Uninitalized,
            ShouldPlay,
            Playing,
            HasPlayed,
            Complete
        }
    }
}
