// Stand-in for the engine's UnityEngine.Video (VideoPlayer, VideoClip and enums): no video is decoded; Play finishes at once and raises the end event.
using System;

namespace UnityEngine.Video
{
    public enum VideoRenderMode { CameraFarPlane = 0, CameraNearPlane = 1, RenderTexture = 2, MaterialOverride = 3, APIOnly = 4 }
    public enum VideoAspectRatio { NoScaling = 0, FitVertically = 1, FitHorizontally = 2, FitInside = 3, FitOutside = 4, Stretch = 5 }
    public enum VideoAudioOutputMode { None = 0, AudioSource = 1, Direct = 2 }
    public enum VideoSource { VideoClip = 0, Url = 1 }

    public sealed class VideoClip : Object
    {
        public double length { get; set; }
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler started;
        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;

        public VideoClip clip { get; set; }
        public VideoRenderMode renderMode { get; set; }
        public VideoAspectRatio aspectRatio { get; set; } = VideoAspectRatio.FitHorizontally;
        public Camera targetCamera { get; set; }
        public bool isLooping { get; set; }
        public bool skipOnDrop { get; set; } = true;
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public double time { get; set; }
        public long frame { get; set; } = -1;
        public double length => clip != null ? clip.length : 0.0;
        /// <summary>
        /// Always null, where the engine returns the texture that holds the current frame.
        /// </summary>
        public Texture texture => null;

        /// <summary>
        /// prepareCompleted fires inside this call, before it returns, while the engine raises it
        /// later, once preparation finishes in the background.
        /// </summary>
        public void Prepare() { isPrepared = true; prepareCompleted?.Invoke(this); }
        // Playback ends at once: started, then the end of the video; a looping video keeps playing.
        public void Play()
        {
            if (!isPrepared) Prepare();
            isPlaying = true; isPaused = false;
            started?.Invoke(this);
            time = length;
            if (!isLooping) { isPlaying = false; time = 0; }
            loopPointReached?.Invoke(this);
        }
        public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
        public void Stop() { isPlaying = false; isPaused = false; isPrepared = false; time = 0; frame = -1; }
    }
}
