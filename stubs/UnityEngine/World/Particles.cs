// Stand-in for the engine's ParticleSystem, its modules and renderer: play state and module settings are kept; no particle is ever emitted or drawn.
using System;

namespace UnityEngine
{
    public enum ParticleSystemShapeType { Sphere = 0, Hemisphere = 2, Cone = 4, Box = 5, Mesh = 6, Circle = 10, Edge = 12, MeshRenderer = 13, SkinnedMeshRenderer = 14 }
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }

    public struct MinMaxCurve
    {
        public float constantMin, constantMax;
        public float constant { get => constantMax; set { constantMin = constantMax = value; } }
        public MinMaxCurve(float constant) { constantMin = constantMax = constant; }
        public MinMaxCurve(float min, float max) { constantMin = min; constantMax = max; }
        public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
    }

    public struct MinMaxGradient
    {
        public Color colorMin, colorMax;
        public Color color { get => colorMax; set { colorMin = colorMax = value; } }
        public MinMaxGradient(Color color) { colorMin = colorMax = color; }
        public MinMaxGradient(Color min, Color max) { colorMin = min; colorMax = max; }
        public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
    }

    public class ParticleSystemRenderer : Renderer
    {
        public float lengthScale { get; set; } = 2f;
        public Mesh mesh { get; set; }
    }

    public sealed class ParticleSystem : Component
    {
        // Settings the modules write through to, as in the engine (the modules are handles).
        internal sealed class Settings
        {
            public float duration = 5f, simulationSpeed = 1f;
            public bool loop = true, playOnAwake = true;
            public MinMaxCurve startDelayC = 0f, startLifetimeC = 5f, startSpeedC = 5f, startSizeC = 1f;
            public MinMaxGradient startColor = Color.white;
            public ParticleSystemSimulationSpace simulationSpace;
            public bool emissionEnabled = true;
            public MinMaxCurve rateOverTime = 10f, rateOverDistance = 0f;
            public Burst[] bursts = new Burst[0];
            public bool shapeEnabled = true;
            public ParticleSystemShapeType shapeType = ParticleSystemShapeType.Cone;
            public Mesh shapeMesh;
            public float shapeRadius = 1f;
        }
        Settings settings = new Settings();
        bool playing, paused;
        float playStart;

        public struct Burst
        {
            public float time;
            public short minCount, maxCount;
            public int cycleCount;
            public float repeatInterval;
            public Burst(float time, short count) { this.time = time; minCount = maxCount = count; cycleCount = 1; repeatInterval = 0.01f; }
            public Burst(float time, short minCount, short maxCount) { this.time = time; this.minCount = minCount; this.maxCount = maxCount; cycleCount = 1; repeatInterval = 0.01f; }
        }

        public struct MainModule
        {
            readonly Settings settings;
            internal MainModule(Settings s) { settings = s; }
            public float duration { get => settings.duration; set => settings.duration = value; }
            public bool loop { get => settings.loop; set => settings.loop = value; }
            public bool playOnAwake { get => settings.playOnAwake; set => settings.playOnAwake = value; }
            public float simulationSpeed { get => settings.simulationSpeed; set => settings.simulationSpeed = value; }
            public MinMaxCurve startDelay { get => settings.startDelayC; set => settings.startDelayC = value; }
            public MinMaxCurve startLifetime { get => settings.startLifetimeC; set => settings.startLifetimeC = value; }
            public MinMaxCurve startSpeed { get => settings.startSpeedC; set => settings.startSpeedC = value; }
            public MinMaxCurve startSize { get => settings.startSizeC; set => settings.startSizeC = value; }
            public MinMaxGradient startColor { get => settings.startColor; set => settings.startColor = value; }
            public ParticleSystemSimulationSpace simulationSpace { get => settings.simulationSpace; set => settings.simulationSpace = value; }
        }

        public struct EmissionModule
        {
            readonly Settings settings;
            internal EmissionModule(Settings s) { settings = s; }
            public bool enabled { get => settings.emissionEnabled; set => settings.emissionEnabled = value; }
            public float rateOverTimeMultiplier { get => settings.rateOverTime.constantMax; set => settings.rateOverTime.constantMax = value; }
            public float rateOverDistanceMultiplier { get => settings.rateOverDistance.constantMax; set => settings.rateOverDistance.constantMax = value; }
            public int burstCount { get => settings.bursts.Length; set => Array.Resize(ref settings.bursts, Math.Max(0, value)); }
            public int GetBursts(Burst[] bursts) { int n = Math.Min(bursts.Length, settings.bursts.Length); Array.Copy(settings.bursts, bursts, n); return n; }
            public void SetBursts(Burst[] bursts) { settings.bursts = (Burst[])(bursts ?? new Burst[0]).Clone(); }
            public void SetBursts(Burst[] bursts, int size) { settings.bursts = new Burst[size]; Array.Copy(bursts, settings.bursts, size); }
        }

        public struct ShapeModule
        {
            readonly Settings settings;
            internal ShapeModule(Settings s) { settings = s; }
            public bool enabled { get => settings.shapeEnabled; set => settings.shapeEnabled = value; }
            public ParticleSystemShapeType shapeType { get => settings.shapeType; set => settings.shapeType = value; }
            public Mesh mesh { get => settings.shapeMesh; set => settings.shapeMesh = value; }
            public float radius { get => settings.shapeRadius; set => settings.shapeRadius = value; }
        }

        public MainModule main => new MainModule(settings);
        public EmissionModule emission => new EmissionModule(settings);
        public ShapeModule shape => new ShapeModule(settings);

        // A system that does not loop stops by itself once its duration has passed.
        bool Running { get { if (playing && !paused && !settings.loop && Time.time - playStart >= settings.duration + settings.startDelayC.constantMax) playing = false; return playing; } }
        public bool isPlaying => Running && !paused;
        public bool isPaused => playing && paused;
        public bool isStopped => !Running && !paused;
        /// <summary>
        /// Always 0, because no particles are simulated.
        /// </summary>
        public int particleCount => 0;
        public float time { get => playing ? Time.time - playStart : 0f; set => playStart = Time.time - value; }
        public float duration => settings.duration;

        ParticleSystem[] Targets(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        public void Play() => Play(true);
        public void Play(bool withChildren) { foreach (var p in Targets(withChildren)) { if (!p.paused || !p.playing) p.playStart = Time.time; p.playing = true; p.paused = false; } }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);
        /// <summary>
        /// stopBehavior is ignored and the system stops at once, while with StopEmitting Unity
        /// keeps it alive until its particles have died.
        /// </summary>
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { foreach (var p in Targets(withChildren)) { p.playing = false; p.paused = false; } }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { foreach (var p in Targets(withChildren)) if (p.playing) p.paused = true; }
        public void Clear() => Clear(true);
        public void Clear(bool withChildren) { }
        public void Simulate(float t) => Simulate(t, true, true);
        public void Simulate(float t, bool withChildren) => Simulate(t, withChildren, true);
        public void Simulate(float t, bool withChildren, bool restart) => Simulate(t, withChildren, restart, true);
        public void Simulate(float t, bool withChildren, bool restart, bool fixedTimeStep)
        {
            // Only the play clock is moved back by t and the system left paused. No particles are
            // advanced, and fixedTimeStep is ignored.
            foreach (var p in Targets(withChildren)) { if (restart) p.playStart = Time.time; p.playStart -= t; p.playing = true; p.paused = true; }
        }
        public bool IsAlive() => IsAlive(true);
        /// <summary>
        /// Only timing counts here: a non-looping system is dead once its duration plus the largest
        /// start delay has passed, while Unity also keeps it alive while emitted particles live on.
        /// </summary>
        public bool IsAlive(bool withChildren) { foreach (var p in Targets(withChildren)) if (p.Running) return true; return false; }
    }
}
