/*
 * Plays full-screen video through a Bink media player behind a fading curtain and reports
 * completion to a caller. PlayVideo starts playback and stores the callback, and player events
 * move Status through OPENING to PLAYING. The video ending, a Closing event, Escape during
 * playback or StopVideo start FadeToBlack. Its completion closes the player, restores the cursor
 * and UI post-processing, marks the video FINISHED and runs the callback. Update hides the cursor
 * during playback until the mouse moves, and two coroutines fade game audio out and back in.
 */
using BattleTech.BinkMedia;
using BattleTech.Rendering;
using BattleTech.UI.TMProWrapper;
using DG.Tweening;
using ZENVORIA;
using ZENVORIA.Logging;
using ZENVORIA.Scripting.Attributes;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
	[ScriptBinding(Name="SGVideoPlayer")]
	[UIModule.PrefabNameAttr("SGVideoPlayer")]
	public class SGVideoPlayer : UIModule
	{
		public SGVideoPlayer.VideoStatus Status { get; private set; }

		private void Initialize()
		{
			// Guards against adding the event listener more than once across repeated plays.
			if (this.initialized)
			{
				return;
			}
			this.initialized = true;
			this.BinkMediaPlayer.Initialize();
			this.BinkMediaPlayer.Events.AddListener(new UnityAction<BinkMediaPlayer, MediaPlayerEvent.EventType, ErrorCode>(this.OnVideoEvent));
		}

		protected override void Update()
		{
			if (this.Status == SGVideoPlayer.VideoStatus.PLAYING)
			{
				// Moving the mouse shows the cursor for three seconds; once mouseTimer runs down
				// without movement the cursor is hidden again.
				if (InputManagerExtended.MouseAxis_X(BTInput.Instance).HasChanged || InputManagerExtended.MouseAxis_Y(BTInput.Instance).HasChanged)
				{
					this.ShowCursor();
				}
				else if (this.mouseTimer <= 0f)
				{
					this.HideCursor();
				}
				this.mouseTimer -= Time.deltaTime;
			}
			this.BinkMediaPlayer.Update();
		}

		public void PlayVideo(string video, Localize.Strings.Culture culture, Action<string> onComplete = null)
		{
			// With cinematics disabled nothing plays and the callback runs at once with the
			// requested name, not the player's video path used after normal playback.
			if (DebugBridge.DisableCinematics)
			{
				if (onComplete != null)
				{
					onComplete(video);
				}
				return;
			}
			this.Initialize();
			this.HideCursor();
			this.BinkMediaPlayer.Play(video, culture);
			this.SetVolumeLevels();
			BTPostProcess.SetUIPostprocessing(false);
			// The callback is stored after Play, so it replaces any callback still pending from an
			// earlier video.
			this.OnPlayerComplete = onComplete;
		}

		private void SetVolumeLevels()
		{
			// Product of master and cinematic volume scaled by 0.0001: 50 and 80 give 0.4.
			float volume = AudioEventManager.MasterVolume * AudioEventManager.CinematicVolume * 0.0001f;
			ZENVORIA.Logging.Logger.GetLogger("UI").Log("Setting Media Player volume to " + volume);
			this.BinkMediaPlayer.SetVolume(volume);
		}

		private void OnFadeToBlackComplete()
		{
			this.BinkMediaPlayer.ClosePlayer();
			this.subtitleText.SetText(string.Empty, new object[0]);
			this.ShowCursor();
			BTPostProcess.SetUIPostprocessing(true);
			this.Status = SGVideoPlayer.VideoStatus.FINISHED;
			if (this.OnPlayerComplete != null)
			{
				// Clearing the field before invoking lets the callback start another video without
				// losing that video's new callback, and keeps this one from running twice.
				Action<string> onPlayerComplete = this.OnPlayerComplete;
				this.OnPlayerComplete = null;
				onPlayerComplete(this.BinkMediaPlayer.VideoPath);
			}
		}

		public void StopVideo()
		{
			if (this.Status != SGVideoPlayer.VideoStatus.CLOSING)
			{
				this.FadeToBlack();
			}
		}

		private void LoadSubtitle(string video, string language)
		{
			// Splits at the first dot only: "intro.bk2" with language "en" gives
			// "Video/Subtitles/intro-en.srt", checked under the streaming assets folder; a missing
			// file only logs a warning.
			string[] array = video.Split(new char[]
			{
				'.'
			}, 2);
			string path = string.Format("{0}-{1}.srt", array[0], language);
			string text = SGVideoPlayer.SUBTITLE_PATH_PREFIX + path;
			if (!System.IO.File.Exists(Application.streamingAssetsPath + "/" + text))
			{
				SGVideoPlayer.avpLogger.LogWarning("BattleTech.AVPVideoPlayer Subtitles not found at: \n" + text);
			}
		}

		public void OnVideoEvent(BinkMediaPlayer mediaPlayer, MediaPlayerEvent.EventType eventType, ErrorCode code)
		{
			switch (eventType)
			{
			case MediaPlayerEvent.EventType.ReadyToPlay:
				this.Status = SGVideoPlayer.VideoStatus.OPENING;
				this.FadeFromBlack();
				break;
			case MediaPlayerEvent.EventType.FinishedPlaying:
				if (this.Status != SGVideoPlayer.VideoStatus.CLOSING)
				{
					this.FadeToBlack();
				}
				break;
			case MediaPlayerEvent.EventType.Closing:
				this.StopVideo();
				// StopVideo fades only when not already closing; Status is then set to CLOSING
				// either way.
				this.Status = SGVideoPlayer.VideoStatus.CLOSING;
				break;
			case MediaPlayerEvent.EventType.Started:
				this.Status = SGVideoPlayer.VideoStatus.PLAYING;
				break;
			}
		}

		public override void OnPooled()
		{
			base.OnPooled();
		}

		public override bool HandleEscapeKeypress()
		{
			// Escape is always consumed, but stops the video only while PLAYING, not while it is
			// still opening.
			if (this.Status == SGVideoPlayer.VideoStatus.PLAYING)
			{
				this.StopVideo();
			}
			return true;
		}

		private void OnApplicationFocus(bool focus)
		{
			if (focus)
			{
				float volume = AudioEventManager.MasterVolume * AudioEventManager.CinematicVolume * 0.0001f;
				this.BinkMediaPlayer.SetVolume(volume);
				return;
			}
			// Losing focus mutes the video; regaining it reapplies the same volume formula as
			// SetVolumeLevels.
			this.BinkMediaPlayer.SetVolume(0f);
		}

		private void FadeFromBlack()
		{
			this.CurtainAnimation.endValueFloat = 0f;
			this.CurtainAnimation.hasOnComplete = true;
			// Old listeners are dropped and a fresh event created so only the handler added here
			// runs; CreateTween rebuilds the tween with the new end value.
			if (this.CurtainAnimation.onComplete != null)
			{
				this.CurtainAnimation.onComplete.RemoveAllListeners();
			}
			this.CurtainAnimation.onComplete = new UnityEvent();
			this.CurtainAnimation.onComplete.AddListener(delegate()
			{
				this.SetVolumeLevels();
			});
			this.CurtainAnimation.CreateTween();
			this.CurtainAnimation.tween.Play<Tween>();
		}

		private void FadeToBlack()
		{
			this.Status = SGVideoPlayer.VideoStatus.CLOSING;
			this.CurtainAnimation.endValueFloat = 1f;
			this.CurtainAnimation.hasOnComplete = true;
			if (this.CurtainAnimation.onComplete != null)
			{
				this.CurtainAnimation.onComplete.RemoveAllListeners();
			}
			this.CurtainAnimation.onComplete = new UnityEvent();
			this.CurtainAnimation.onComplete.AddListener(delegate()
			{
				this.OnFadeToBlackComplete();
			});
			this.CurtainAnimation.CreateTween();
			this.CurtainAnimation.tween.Play<Tween>();
		}

		private void HideCursor()
		{
			Cursor.visible = false;
			this.mouseTimer = 0f;
		}

		private void ShowCursor()
		{
			Cursor.visible = true;
			this.mouseTimer = 3f;
		}

		public IEnumerator PauseGameAudio(float fadeDuration)
		{
			this.originalMasterVolume = AudioEventManager.MasterVolume;
			float progress = 0f;
			// A zero or negative duration becomes one second; a 0.5 second fade gives a rate of 2,
			// reaching silence after about 30 frames at 60 per second, before music is suspended.
			if (fadeDuration <= 0f)
			{
				fadeDuration = 1f;
			}
			float rate = 1f / fadeDuration;
			while (progress < 1f)
			{
				WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.bt_volume_master, this.originalMasterVolume * (1f - progress), null);
				progress += rate * Time.deltaTime;
				yield return null;
			}
			WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.bt_volume_master, 0f, null);
			AudioEventManager.SuspendMusic(true);
		}

		public IEnumerator ResumeGameAudio(float fadeDuration)
		{
			float progress = 0f;
			if (fadeDuration <= 0f)
			{
				fadeDuration = 1f;
			}
			float rate = 1f / fadeDuration;
			// Must follow PauseGameAudio, which captures originalMasterVolume; music is restored
			// first and the volume then ramps back up to that captured value.
			AudioEventManager.RestoreMusicState();
			while (progress < 1f)
			{
				WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.bt_volume_master, this.originalMasterVolume * progress, null);
				progress += rate * Time.deltaTime;
				yield return null;
			}
			WwiseManager.SetRTPC<AudioRTPCList>(AudioRTPCList.bt_volume_master, this.originalMasterVolume, null);
		}

		[SerializeField]
		private BinkMediaPlayer BinkMediaPlayer;

		[SerializeField]
		private Image LoadingCurtain;

		[SerializeField]
		private LocalizableText subtitleText;

		[SerializeField]
		private DOTweenAnimation CurtainAnimation;

		public static readonly ILog avpLogger = ZENVORIA.Logging.Logger.GetLogger("VideoPlayer", LogLevel.Log);

		private const string VIDEO_PATH_PREFIX = "Video/";

		private const string SUBTITLE_PATH_PREFIX = "Video/Subtitles/";

		private const string BINK_EXTENSION = ".bk2";

		private const float MOUSE_DELAY = 3f;

		private float mouseTimer;

		private float originalMasterVolume;

		private Action<string> OnPlayerComplete;

		private bool initialized;

		public enum VideoStatus
		{
			NOT_STARTED,
			OPENING,
			PLAYING,
			PAUSED,
			FINISHED,
			CLOSING
		}
	}
}
