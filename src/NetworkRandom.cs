/*
 * A seeded random source whose position is tracked as a call count. Every draw and every label
 * passes through RecordRandomCall, which raises the count and, while RecordHistory is on, appends
 * to history. Int and Float are the only draws from the generator, and Fudge, the vector, rotation
 * and sphere helpers and the caches are built from them after adding a label of their own.
 * Synchronize uses the count to bring the generator to a given position, and
 * GetLastValuesDictionary turns history into an index-keyed dictionary and then empties it.
 */
using ZENVORIA.Logging;
using System;
using System.Collections.Generic;
using UnityEngine;
using fastJSON;


public class NetworkRandom {

    [NonSerialized]
    [JsonIgnore]
    public static readonly ILog loggerValues = ZENVORIA.Logging.Logger.GetLogger("NetworkRandomValues", LogLevel.Error);
    [NonSerialized]
    public static readonly ILog loggerCallStacks = ZENVORIA.Logging.Logger.GetLogger("NetworkRandomCallstacks", LogLevel.Error);

    private bool _recordHistory = false;
    public bool RecordHistory {
        get {
            return _recordHistory;
        }
        set {
            _recordHistory = value;
            // Turning recording off throws away everything recorded so far.
            if (!_recordHistory) {
                this.ClearHistory();
            }
        }
    }

    ZENVORIA.Math.XorShiftRandom random = new ZENVORIA.Math.XorShiftRandom();

    private int _seed = 0;
    private int _randomCalls = 0;

    List<object> history = new List<object>();
    /// <summary>
    /// Six faces, two each of -1, 0 and +1.
    /// </summary>
    int[] fudgeDieValues = new int[] { -1, -1, 0, 0, 1, 1 };

    public NetworkRandom() {
        this.seed = 0;

    }

    public int seed {
        get {
            return this._seed;
        }
        // Every seed change makes a new generator and sets the count to zero, and it leaves a "Set
        // Seed" entry when history is on.
        set {
            if (this.RecordHistory) {
                this.history.Add(string.Format("Set Seed: {0}", value));
            }
            this._seed = value;
            this.random = new ZENVORIA.Math.XorShiftRandom(this._seed);
            this._randomCalls = 0;

            loggerValues.LogDebug("Seed : " + this._seed);
            loggerCallStacks.LogDebug("Seed : " + this._seed);
        }
    }

    public int randomCalls {
        get {
            return this._randomCalls;
        }
    }

    LastRandomValueSet lastRandomValues = new LastRandomValueSet();

    public Dictionary<string, string> GetLastValuesDictionary() {
        this.lastRandomValues.SetData(this);
        this.history.Clear();
        return this.lastRandomValues.GetDictionary();
    }

    public List<object> GetHistory() {
        return this.history;
    }

    public void ClearHistory() {
        this.history.Clear();
    }

    /// <summary>
    /// Sets _seed directly, so no seed entry or log line is made. Each Float adds two to the count,
    /// one for its label and one for its value, so the loop runs until the count reaches or passes
    /// newRandomCalls: a target of 6 means three draws.
    /// </summary>
    public void Synchronize(int newSeed, int newRandomCalls) {
        this._seed = 0;
        float localJunkFloat = this.Float();
        this._seed = newSeed;
        this.random = new ZENVORIA.Math.XorShiftRandom(this._seed);

        this._randomCalls = 0;
        while (this._randomCalls < newRandomCalls) {
            localJunkFloat = this.Float();
        }
    }

    //========== RANDOM INT ===============
    public int Int(int min = 0, int max = 100) {

        // Each Int adds two to the count, its label and then its result.
        int result = random.Next(min, max);

        this.RecordRandomCall("int");
        this.RecordRandomCall(result);

        return result;
    }

    public int Fudge() {
        this.RecordRandomCall("fudge");
        // With the label, one Fudge adds three to the count.
        int randomFactoryIndex = this.Int(0, fudgeDieValues.Length);
        return this.fudgeDieValues[randomFactoryIndex];
    }

    //========== RANDOM FLOAT ===============
    public float Float(float min = 0.0f, float max = 1.0f) {
        // When min equals max the result is min.
        if (min > max) {
            throw new ArgumentException("minValue must be less than maxValue");
        }

        // Maps the generator's float onto the range: with Float(-1, 1) and a draw of 0.25, the
        // result is 2 × 0.25 − 1 = −0.5.
        float result = ((max - min) * (random.NextFloat()) + min);

        this.RecordRandomCall("float");
        this.RecordRandomCall(result);

        return result;
    }

    //===========   VECTOR ===============
    public Vector3 Vector() {
        this.RecordRandomCall("vector");
        float x = this.Float(-1.0f, 1.0f);
        float y = this.Float(-1.0f, 1.0f);
        float z = this.Float(-1.0f, 1.0f);

        // Draws from the cube and normalizes, using seven counts per call; Unity returns a zero
        // vector when the draw is too short to normalize.
        return new Vector3(x, y, z).normalized;
    }

    //===========   ROTATION ===============
    public Quaternion Rotation() {
        this.RecordRandomCall("rotation");
        float x = this.Float(0.0f, 360.0f);
        float y = this.Float(0.0f, 360.0f);
        float z = this.Float(0.0f, 360.0f);
        return Quaternion.Euler(x, y, z);
    }

    public Vector2 Circle(float radius = 1.0f) {
        this.RecordRandomCall("circle");
        // The point is drawn from the square spanning -radius to radius on each axis.
        float x = this.Float(-radius, radius);
        float y = this.Float(-radius, radius);
        return new Vector2(x, y);
    }

    public Vector3 Sphere(float radius = 1.0f) {
        this.RecordRandomCall("sphere");
        float x = this.Float(-radius, radius);
        float y = this.Float(-radius, radius);
        float z = this.Float(-radius, radius);
        return new Vector3(x, y, z);
    }

    public Vector3 SphereOffset(Vector3 pos, float radius) {
        this.RecordRandomCall("sphere_offset");
        // Adds Sphere's offset to pos, for eight counts in all.
        Vector3 offsetAmount = this.Sphere(radius);
        return new Vector3(pos.x + offsetAmount.x, pos.y + offsetAmount.y, pos.z + offsetAmount.z);
    }

    private void RecordRandomCall(object val) {
        // Labels count the same as values, so callers that replay positions must repeat the exact
        // same sequence of calls.
        this._randomCalls++;
        if (this.RecordHistory) {
            this.history.Add(val);
        }

        if (NetworkRandom.loggerValues.IsDebugEnabled) {
            NetworkRandom.loggerValues.LogDebug(string.Format("Random Call Amount = {0}, Value = {1}", this._randomCalls, val.ToString()));
        }

        if (NetworkRandom.loggerCallStacks.IsDebugEnabled) {
            // The stack trace is captured only when its logger has debug enabled.
            string stackTrace = Environment.StackTrace;
            NetworkRandom.loggerCallStacks.LogDebug(string.Format("Random Call Amount = {0}\n{1}", this._randomCalls, stackTrace));
        }
    }

    public float[] GetRandomCache(int size) {
        // One label plus two counts per element: a size of 4 adds 9.
        this.RecordRandomCall(string.Format("random cache size {0}", size));

        float[] result = new float[size];
        for (int i = 0; i < size; i++) {
            result[i] = this.Float();
        }

        return result;
    }

    /// <summary>
    /// One label plus three counts per Fudge: a size of 4 adds 13.
    /// </summary>
    public int[] GetFudgeCache(int size) {
        this.RecordRandomCall(string.Format("fudge cache size {0}", size));

        int[] result = new int[size];
        for (int i = 0; i < size; i++) {
            result[i] = this.Fudge();
        }

        return result;
    }

    private class LastRandomValueSet {
        BattleTech.StatsGatherer statsGatherer = new BattleTech.StatsGatherer();

        public LastRandomValueSet() { }

        /// <summary>
        /// Keys each history entry by its position, "0", "1" and so on, after clearing earlier
        /// data.
        /// </summary>
        public void SetData(NetworkRandom networkRandom) {
            this.statsGatherer.Clear();

            List<object> loggedValues = networkRandom.history;
            for (int i = 0; i < loggedValues.Count; i++) {
                object v = loggedValues[i];
                this.statsGatherer.Add(i.ToString(), v);
            }
        }

        public Dictionary<string, string> GetDictionary() {
            return this.statsGatherer.GetDictionary();
        }
    }
}
