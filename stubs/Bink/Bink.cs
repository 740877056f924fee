// Stand-in for the video plug-in (namespace BinkPlugin): only the members that src calls. Nothing is decoded or drawn; every video opens and is at its end at once.
using System;

namespace BinkPlugin
{
    public static class Bink
    {
        public enum SoundTrackTypes { SndNone, SndSimple }

        public enum BufferingTypes { Stream, PreloadAll }

        public struct Info
        {
            public uint Width;
            public uint Height;
            public uint Frames;
            public uint FrameNum;
            public float FrameRate;
            public uint PlaybackState;
        }

        const uint AtEnd = 3;
        static long lastHandle;

        /// <summary>Gives a non-zero handle for any path, so the player raises its events and finishes.</summary>
        public static IntPtr Open(string name, SoundTrackTypes sndTrackType, int sndTrackStart, BufferingTypes bufferingType, ulong userData)
        {
            return new IntPtr(++lastHandle);
        }

        public static void GetInfo(IntPtr bink, ref Info info)
        {
            info.Width = 0;
            info.Height = 0;
            info.Frames = 0;
            info.FrameNum = 0;
            info.FrameRate = 30f;
            info.PlaybackState = AtEnd;
        }

        public static string GetError() { return string.Empty; }
        public static void Close(IntPtr bink) { }
        public static void Loop(IntPtr bink, uint loopCount) { }
        public static void Volume(IntPtr bink, float volume) { }
        public static void UseDirectSound() { }
        public static void AllScheduled() { }
        public static void ScheduleOverlay(IntPtr bink, float x0, float y0, float x1, float y1, int depth) { }
        public static void ScheduleToTexture(IntPtr bink, float x0, float y0, float x1, float y1, int depth, IntPtr texture, uint width, uint height) { }
        public static void SetOverlayRenderBuffer(IntPtr buffer, int width, int height) { }
        public static IntPtr GetUnityEventFunc() { return IntPtr.Zero; }

        /// <summary>No image is made: gives null.</summary>
        public static object CreateImage(string name, bool a, bool b) { return null; }
    }
}
