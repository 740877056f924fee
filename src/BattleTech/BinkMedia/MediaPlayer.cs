/*
 * Plays a Bink video through the native BinkPlugin, either as an overlay on the screen or into a
 * RenderTexture shown on a RawImage, and raises MediaPlayerEvent callbacks and SRT subtitle
 * changes. Play opens the movie, caches its size, sets looping and loads subtitles, then joins a
 * shared end-of-frame coroutine. Each Update polls playback info, advances the current subtitle,
 * works out a normalized destination rectangle from the draw style, schedules the draw and fires
 * events. One coroutine serves every player through static fields and a reference count, and
 * flushes scheduled draws once per frame with plugin events. ClosePlayer releases the handle and
 * the texture, and the last player to close also stops the coroutine.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Event = BattleTech.BinkMedia.MediaPlayerEvent.EventType;
using Localize;
using BattleTech.Save;
using BinkPlugin;

namespace BattleTech.BinkMedia
{
    public class BinkMediaPlayer : MonoBehaviour
    {
        private RenderTexture mediaTexture;
        #region Private Data
        //Settings
        [SerializeField]
        Vector2 destinationUpperLeft = new Vector2(0f,0f);
        [SerializeField]
        Vector2 destinationLowerRight = new Vector2(1f,1f);
        [SerializeField]
        Bink.BufferingTypes ioBuffering;
        [SerializeField]
        Bink.SoundTrackTypes soundOutput = Bink.SoundTrackTypes.SndSimple;
        [SerializeField]
        int soundTrackOffset;

        /// <summary>
        /// Selects how Update derives the destination rectangle, and whether the movie is drawn as
        /// an overlay or into MediaTexture.
        /// </summary>
        enum DrawStyles
        {
            OverlayFillScreenWithAspectRatio,
            OverlayFillScreen,
            OverlayOriginalMovieSize,
            OverlaySpecificDestinationRectangle,
            RenderToTexture,
        }
        [SerializeField]
        DrawStyles drawStyle;

        /// <summary>
        /// Passed to Bink.Loop once the file opens.
        /// </summary>
        [SerializeField]
        int loopCount = 0;
        [SerializeField]
        int layerDepth = 0;
        [SerializeField]
        RawImage mediaImage;

        //Working Data
        IntPtr bink = IntPtr.Zero;
        /// <summary>
        /// Native pointer of MediaTexture, cached so GetNativeTexturePtr is not called every frame;
        /// Update clears it whenever it has to Create the texture.
        /// </summary>
        IntPtr our_cached_native_target_texture = IntPtr.Zero;

        /// <summary>
        /// Values compared against info.PlaybackState.
        /// </summary>
        static class State
        {
            public const uint Playing = 0;
            public const uint Paused = 1;
            public const uint GoToing = 2;
            public const uint AtEnd = 3;
        };
        #endregion

        #region Public Settings

        /// <summary>
        /// Overwritten by Play with the prefixed, extension-corrected path.
        /// </summary>
        [SerializeField] [Tooltip("Relative to StreamingAssets")] public string VideoPath;

        [SerializeField] [Tooltip("Relative to StreamingAssets")]
        public string SubtitlePath;


        [SerializeField]
        public RenderTexture MediaTexture
        {
            // Lazily builds a screen-sized ARGB32 texture, and rebuilds it when it is missing, not
            // created or a different size from the screen. For example, shrinking a 1920x1080
            // window to 1280x720 destroys the old texture on the next access, makes a 1280x720 one
            // and assigns it to mediaImage. mediaImage must therefore be set whenever a rebuild
            // can happen.
            get
            {
                int width = (int)viewport_size.x;
                int height = (int)viewport_size.y;
                if (mediaTexture == null || !mediaTexture.IsCreated() || mediaTexture.width != width || mediaTexture.height != height)
                {
                    DestroyImmediate(mediaTexture);

                    mediaTexture = new RenderTexture(width, height, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
                    mediaTexture.name = "Video Render Texture" + width + "x" + height;
                    mediaTexture.filterMode = FilterMode.Bilinear;
                    mediaTexture.wrapMode = TextureWrapMode.Clamp;
                    mediaTexture.anisoLevel = 0;
                    mediaTexture.useMipMap = false;
                    mediaTexture.hideFlags = HideFlags.DontSave;
                    mediaImage.texture = mediaTexture;
                }
                return mediaTexture;
            }
        }

        /// <summary>
        /// Creates the event object on first access so listeners can subscribe before any playback.
        /// </summary>
        public MediaPlayerEvent Events
        {
            get
            {
                if (events == null)
                {
                    events = new MediaPlayerEvent();
                }
                return events;
            }
        }
        #endregion

        #region Subtitles
        protected List<Subtitle> Subtitles;
        protected Subtitle CurrentSubtitle;

        #endregion

        #region  Event
        /// <summary>
        /// Command codes sent through GL.IssuePluginEvent; only Draw, ProcessNoWait and
        /// ProcessCloses are issued here.
        /// </summary>
        public enum UnityPluginCommands
        {
            Process = 411601024,
            ProcessNoWait = 411601025,
            ProcessCloses = 411601026,
            Draw = 411601029,
            DrawToTexturesOnly = 411601030,
            DrawOverlaysOnly = 411601031,
        };

        [SerializeField]
        MediaPlayerEvent events;

        /// <summary>
        /// One-shot latches, so each event fires once until UpdateEvents or ClosePlayer clears
        /// them.
        /// </summary>
        private bool EventFired_ReadyToPlay;
        private bool EventFired_Started;
        private bool EventFired_FinishedPlaying;
        private bool FinishedFrameOpenCheck = false;
        /// <summary>
        /// -1 means no subtitle was showing at the last SubtitleChange.
        /// </summary>
        private int previousSubtitleIndex = -1;

        #endregion

        private BinkPlugin.Bink.Info info;
        private float binkw;
        private float binkh;

        private const string BINK_EXTENSION = ".bk2";
        private const string SRT_EXTENSION = ".srt";
        private const string VIDEO_PATH_PREFIX = "Video/";
        private const string SUBTITLE_PATH_PREFIX = "Video/Subtitles/";



        public static Vector2 viewport_size
        {
            get
            {
                return new Vector2(Screen.width, Screen.height);
            }
        }

        public void Update()
        {
            // Runs before GetInfo below, so the subtitle search uses the time from the previous
            // frame's info.
            UpdateSubtitles();

            float x1 = destinationUpperLeft.x;
            float y1 = destinationUpperLeft.y;
            float x2 = destinationLowerRight.x;
            float y2 = destinationLowerRight.y;

            // Refreshes the frame number, frame rate and playback state that the time getters and
            // event checks read.
            Bink.GetInfo(bink, ref info);

            // Fits the movie to the screen while keeping its aspect ratio, then centres it. A
            // 1280x720 movie on a 1920x1200 screen gives 0.667 and 0.6; x is larger, so y becomes
            // 0.9 and x becomes 1, which yields the rectangle (0, 0.05)-(1, 0.95) with bars above
            // and below.
            if (drawStyle == DrawStyles.OverlayFillScreenWithAspectRatio)
            {
                Vector2 v = viewport_size;

                x2 = (binkw / v.x);
                y2 = (binkh / v.y);
                if (x2 > y2)
                {
                    y2 /= x2;
                    x2 = 1;
                }
                else
                {
                    x2 /= y2;
                    y2 = 1;
                }
                x1 = (1 - x2) / 2.0f;
                y1 = (1 - y2) / 2.0f;
                x2 = x2 + x1;
                y2 = y2 + y1;
            }
            else if (drawStyle == DrawStyles.OverlayOriginalMovieSize)
            {
                // Centres the movie at its pixel size. A 1280x720 movie on a 1920x1080 screen
                // gives x1 = 640/3840 ≈ 0.167, x2 ≈ 0.833, and the same for y.
                Vector2 v = viewport_size;

                x1 = (v.x - binkw) * 1.0f / (v.x * 2.0f);
                y1 = (v.y - binkh) * 1.0f / (v.y * 2.0f);
                x2 = ((binkw * 1.0f) / v.x) + x1;
                y2 = ((binkh * 1.0f) / v.y) + y1;
            }

            if (drawStyle == DrawStyles.RenderToTexture)
            {
                // Creating the texture gives it a new native resource, so the cached pointer is
                // dropped and fetched again below.
                if (!MediaTexture.IsCreated())
                {
                    MediaTexture.Create();
                    our_cached_native_target_texture = IntPtr.Zero;
                }
                if (our_cached_native_target_texture == IntPtr.Zero)
                {
                    our_cached_native_target_texture = MediaTexture.GetNativeTexturePtr();
                }
                // Only queues the draw; the plugin draws it when EndOfFrame issues the Draw
                // command.
                Bink.ScheduleToTexture(bink, x1, y1, x2, y2, layerDepth, our_cached_native_target_texture, (uint)MediaTexture.width, (uint)MediaTexture.height);

            }
            else
            {
                Bink.ScheduleOverlay(bink, x1, y1, x2, y2, layerDepth);
            }

            //FireEvents
            UpdateEvents();


        }

        public void Initialize()
        {
            Bink.UseDirectSound();
        }
        /// <summary>
        /// Opens Video/&lt;videoName&gt; from StreamingAssets and loads the matching subtitles when
        /// the settings enable them. Each call adds one to the shared player count, so each call
        /// must be paired with one ClosePlayer.
        /// </summary>
        public void Play(string videoName,Strings.Culture culture)
        {
            FinishedFrameOpenCheck = true;
            this.VideoPath = VIDEO_PATH_PREFIX + videoName;

            if (this.VideoPath.Length != 0)
            {
                // Replaces the last four characters with .bk2 when they are not .bk2, ignoring
                // case, so "intro.bik" becomes "intro.bk2". A name given without a four-character
                // extension loses its last four characters.
                if (VideoPath.Substring(VideoPath.Length - 4).ToLower().CompareTo(BINK_EXTENSION) != 0)
                {
                    this.VideoPath = VideoPath.Substring(0,VideoPath.Length - 4) + BINK_EXTENSION;
                }

                string path = Path.Combine(Application.streamingAssetsPath, VideoPath);

                //Open the bink file

                ulong ioExtra = 0;

                this.bink = Bink.Open(path,
                    soundOutput, soundTrackOffset,
                    ioBuffering, ioExtra);

                // On failure the handle stays Zero; CanFireEvent then fires nothing, but subtitles
                // and the coroutine are still set up below.
                if (this.bink == IntPtr.Zero)
                {
                    //Spit an error if it couldn't open

                    Debug.LogError(Bink.GetError() + " " + path);
                }
                else
                {
                    //Get the movie information
                    this.info = new Bink.Info();
                    Bink.GetInfo(this.bink, ref info);

                    // Cached for the aspect-ratio and original-size rectangles in Update.
                    binkw = info.Width;
                    binkh = info.Height;

                    // The serialized loopCount goes to the plugin, which then does the looping
                    // itself.
                    Bink.Loop(this.bink, (uint)loopCount);
                }
            }

            // Subtitles load only when the player's cloud settings turn them on.
            if (Save.ActiveOrDefaultSettings.CloudSettings.subtitles)
            {
                SubtitlePath = SUBTITLE_PATH_PREFIX + videoName;
                //load subtitle file timings
                if (SubtitlePath.Substring(SubtitlePath.Length - 4).ToLower().CompareTo(SRT_EXTENSION) != 0)
                {
                    // "intro.bk2" becomes "Video/Subtitles/intro-<English culture name>.srt", with
                    // the culture name taken from Strings.GetCultureNameEnglish.
                    SubtitlePath = SubtitlePath.Substring(0,SubtitlePath.Length - 4) + "-" + Strings.GetCultureNameEnglish(culture) + SRT_EXTENSION;
                }
                if (SubtitlePath.Length != 0)
                {
                    string path = Path.Combine(Application.streamingAssetsPath,SubtitlePath);
                    string data = string.Empty;
                    // A missing file leaves the data empty, and LoadSubtitlesSRT then clears any
                    // subtitles.
                    if (File.Exists(path))
                    {
                        data = File.ReadAllText(path);
                    }
                    LoadSubtitlesSRT(data);
                }
            }
            else
            {
                previousSubtitleIndex = -1;
                LoadSubtitlesSRT(string.Empty);
            }

            // Only the first open player starts the coroutine and owns it; cr_num counts open
            // players so CleanupPlayer knows when the last one closes.
            if (cr == null)
            {
                cr = StartCoroutine("EndOfFrame"); 
                crOwner = this;
            }
            cr_num ++;
        }
        #region  메서드/Method 
        /// <summary>
        /// Finished-state latches are cleared before ReadyToPlay and Started are checked, so a loop
        /// or resume can raise them again in the same call.
        /// </summary>
        public void UpdateEvents()
        {
            if (events != null)
            {
                FinishedFrameOpenCheck = false;
                if (FireEventIfPossible(Event.FinishedPlaying, EventFired_FinishedPlaying))
                {
                    EventFired_FinishedPlaying = !FinishedFrameOpenCheck;
                }
                // Clears the Started latch once playback leaves Playing and GoToing, so Started
                // fires again when playing resumes.
                if (EventFired_Started && info.PlaybackState != State.Playing && info.PlaybackState != State.GoToing)
                {
                    EventFired_Started = false; //Started event may incorrecrlyt be true at runtime if the video has passed through one or more run loops and is no longer going to restart.
                }
                // Clears the finished latch while more than one frame of time remains, so a
                // looping movie raises FinishedPlaying on each pass. At 30 fps a frame lasts about
                // 33.3 ms; 9500 ms still to go is more than that, so the latch is cleared.
                if (EventFired_FinishedPlaying && 
                    info.PlaybackState == State.Playing && info.PlaybackState != State.AtEnd)
                {
                    bool restartLoop = true;
                    restartLoop = false;

                    float frameDuration = 1000.0f / info.FrameRate;
                    if (GetDurrationMs() - GetCurrentTimeMs() > frameDuration)
                    {
                        restartLoop = true;
                    }
                    if (restartLoop)
                    {
                        EventFired_FinishedPlaying = false; //FinishedPlaying event may incorrecrlyt be true at runtime if the video has passed through one or more run loops and is going to restart.
                    }
                }

                EventFired_ReadyToPlay = FireEventIfPossible(Event.ReadyToPlay, EventFired_ReadyToPlay);
                EventFired_Started = FireEventIfPossible(Event.Started, EventFired_Started);

                // Not latched: it fires whenever the current subtitle index differs from the one
                // last recorded, and the new index is then stored.
                if (FireEventIfPossible(Event.SubtitleChange, false))
                {
                    previousSubtitleIndex = GetSubtitleIndex();
                }

            }
        }
        public void SetVolume(float volume)
        {
            Bink.Volume(this.bink, volume);
        }

        /// <summary>
        /// Frame 45 at 30 fps gives 1500 ms. If FrameRate is 0, float division yields NaN or
        /// infinity instead of throwing.
        /// </summary>
        public float GetCurrentTimeMs()
        {
            return ((float)info.FrameNum / (float)info.FrameRate) * 1000.0f;    //cast to float for precision
        }

        /// <summary>
        /// 300 frames at 30 fps gives 10000 ms; CanFireEvent treats the movie as finished once the
        /// current time reaches this.
        /// </summary>
        public float GetDurrationMs()
        {
            return ((float)info.Frames) * (1000f / (float)info.FrameRate);
        }
        /// <summary>
        /// Returns the new latch value for the caller to store, because the bool is passed by
        /// value.
        /// </summary>
        bool FireEventIfPossible(Event eventType, bool hasFired)
        {
            if (CanFireEvent(eventType, hasFired))
            {
                hasFired = true;
                events.Invoke(this, eventType, ErrorCode.ErrorCode_NoError);
            }
            return hasFired;
        }
        bool CanFireEvent(Event eventType, bool hasFired)
        {
            bool ret = false;
            // Needs listeners, an open handle and an unfired latch; otherwise it returns false
            // whatever the event type.
            if ((events != null) && (bink != IntPtr.Zero) && !hasFired)
            {
                switch (eventType)
                {
                case Event.FinishedPlaying: 
                        ret = this.GetCurrentTimeMs() >= this.GetDurrationMs();
                        break;
                    // Reading MediaTexture can create the texture as a side effect. UpdateEvents
                    // never asks for this event.
                    case Event.FirstFrameReady: 
                        ret = MediaTexture != null;
                        break;
                    // ReadyToPlay and Started share one test, so the first Playing frame fires
                    // both, ReadyToPlay first.
                    case Event.ReadyToPlay: 
                        ret = info.PlaybackState == State.Playing;
                        break;
                    case Event.Started: 
                        ret = info.PlaybackState == State.Playing;
                        break;
                    case Event.SubtitleChange:
                        ret = previousSubtitleIndex != GetSubtitleIndex();
                        break;
                    default: 
                        Debug.LogWarning("[BinkMediaPlayer] Unhandled event type"); 
                        break;
                }
            }
            return ret;
        }
        #region Subtitles

        /// <summary>
        /// Clears the subtitles on null or empty data, otherwise parses them with Helper. It always
        /// resets CurrentSubtitle so the next search starts over, and returns whether a list now
        /// exists.
        /// </summary>
        public bool LoadSubtitlesSRT(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                this.Subtitles = null;
                this.CurrentSubtitle = null;
            }
            else
            {
                this.Subtitles = Helper.LoadSubtitlesSRT(data);
                this.CurrentSubtitle = null;
            }

            return (this.Subtitles != null);
        }

        /// <summary>
        /// Keeps the current subtitle while its time window still holds. Once playback passes its
        /// end, the search resumes at the next position. After a backward jump it restarts from 0.
        /// The skip-ahead assumes each subtitle's index equals its position in the list and that
        /// the list is ordered by time.
        /// </summary>
        public virtual void UpdateSubtitles()
        {
            if (this.Subtitles != null)
            {
                float time = GetCurrentTimeMs();

                int startIndex = 0;

                if (this.CurrentSubtitle != null)
                {
                    if (!this.CurrentSubtitle.IsTime(time))
                    {
                        if (time > this.CurrentSubtitle.timeEndMs)
                        {
                            startIndex = this.CurrentSubtitle.index + 1; //Optimisation
                        }
                        this.CurrentSubtitle = null;
                    }
                }

                //Search active subtitle since last
                if (this.CurrentSubtitle == null)
                {
                    // Linear scan that takes the first cue covering the time; in a gap between
                    // cues CurrentSubtitle stays null.
                    for (int i = startIndex; i < this.Subtitles.Count; i++)
                    {
                        if (this.Subtitles[i].IsTime(time))
                        {
                            this.CurrentSubtitle = this.Subtitles[i];
                            break;
                        }
                    }
                }
            }
        }

        public int GetSubtitleIndex()
        {
            int index = -1;

            if ((CurrentSubtitle != null))
            {
                index = CurrentSubtitle.index;
            }

            return index;
        }
        public string GetSubtitleText()
        {
            string text = string.Empty;

            if ((CurrentSubtitle != null))
            {
                text = CurrentSubtitle.text;
            }

            return text;
        }
        #endregion
        #region coroutine
        private static Coroutine cr = null;
        private static int cr_num = 0;
        private static BinkMediaPlayer crOwner = null;
        /// <summary>
        /// Runs after all rendering each frame: it flushes the draws that players scheduled, aims
        /// overlays at the main display's back buffer, and issues Draw and then ProcessNoWait on
        /// the render thread.
        /// </summary>
        private IEnumerator EndOfFrame()
        {
            while (true)
            {
                yield return new WaitForEndOfFrame(); //Needed for capturing frame buffer correctly without glitches

                //See: https://docs.unity3d.com/ScriptReference/Display-main.html
                //See: https://docs.unity3d.com/ScriptReference/Display-colorBuffer.html

                Bink.AllScheduled();
                Bink.SetOverlayRenderBuffer(Display.main.colorBuffer.GetNativeRenderBufferPtr(),Display.main.renderingWidth,Display.main.renderingHeight);

                // Unbinds any active render texture while the plugin events go out, and restores
                // it afterwards so other rendering keeps its target.
                RenderTexture restoreRT = RenderTexture.active; 
                RenderTexture.active = null;

                GL.IssuePluginEvent(Bink.GetUnityEventFunc(), (int)UnityPluginCommands.Draw);
                GL.IssuePluginEvent(Bink.GetUnityEventFunc(), (int)UnityPluginCommands.ProcessNoWait);
                
                RenderTexture.active = restoreRT;
            }
        }

        #endregion
        /// <summary>
        /// Resetting the latches after cleanup lets the next Play raise ReadyToPlay, Started and
        /// FinishedPlaying again.
        /// </summary>
        public void ClosePlayer()
        {
            CleanupPlayer();
            EventFired_FinishedPlaying = false;
            EventFired_ReadyToPlay = false;
            EventFired_Started = false;
        }

        /// <summary>
        /// Only the player that brings the count to 0 stops the coroutine, through whichever player
        /// started it, and sends ProcessCloses. An unpaired ClosePlayer drives the count below 0.
        /// </summary>
        void CleanupPlayer()
        {
            cr_num --;
            if (cr_num == 0)
            {
                if (crOwner != null)
                {
                    crOwner.StopCoroutine("EndOfFrame");
                }
                crOwner = null;
                cr = null;
                GL.IssuePluginEvent(Bink.GetUnityEventFunc(), (int)UnityPluginCommands.ProcessCloses);
            }
            if(mediaTexture != null)
            {
                DestroyImmediate(mediaTexture);
                mediaTexture = null;
            }
            Bink.Close(this.bink);
            this.bink = IntPtr.Zero;
        }
        #endregion
    }

    /// <summary>
    /// One SRT cue; times are in milliseconds, with the start inclusive and the end exclusive.
    /// </summary>
    public class Subtitle
    {
        public int index;
        public string text;

        public int timeStartMs;
        public int timeEndMs;

        /// <summary>
        /// True when the time is past both the start and the end, so the cue lies wholly before it;
        /// at exactly the end time it returns false.
        /// </summary>
        public bool IsBefore(float time)
        {
            return (time > timeStartMs) && (time > timeEndMs);
        }
        /// <summary>
        /// A cue from 1000 to 2000 covers time 1000 but not time 2000.
        /// </summary>
        public bool IsTime(float time)
        {
            return (time >= timeStartMs) && (time < timeEndMs);
        }
    }


    /// <summary>
    /// UnityEvent carrying the player, the event type and an error code; being serializable, its
    /// listeners can be set in the inspector.
    /// </summary>
    [Serializable]
    public class MediaPlayerEvent : UnityEngine.Events.UnityEvent<BinkMediaPlayer, MediaPlayerEvent.EventType, ErrorCode>
    {
        /// <summary>
        /// BinkMediaPlayer raises only ReadyToPlay, Started, FinishedPlaying and SubtitleChange;
        /// CanFireEvent logs a warning for any other type it is asked about, except
        /// FirstFrameReady.
        /// </summary>
        public enum EventType
        {
            MetaDataReady,
            ReadyToPlay,
            Started,
            FirstFrameReady,
            FinishedPlaying,
            Closing,
            Error,
            SubtitleChange,
            Stalled,
            Unstalled,
            ResolutionChanged,
            StartedSeeking,
            FinishedSeeking,
            StartedBuffering,
            FinishedBuffering,
        };
    }
}
