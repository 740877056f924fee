/*
 * Keeps one curve-adjusted chance per integer key, passing each nominal chance through a fixed
 * curve before storing or adding it.
 */
using System.Collections.Generic;
using UnityEngine;

// Implement Valve's pseudorandom distribution for value 'chancing'
//   https://developer.valvesoftware.com/wiki/Random_Distribution_Of_Event_Occurrence

public class PseudoRandomDistribution
{
    private Dictionary<int, float> values = new Dictionary<int, float>();

    private static AnimationCurve curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.05f, 0.0038f),
            new Keyframe(0.1f, 0.01475f), new Keyframe(0.15f, 0.03222f), new Keyframe(0.7f, 0.57143f),
            new Keyframe(0.75f, 0.66667f), new Keyframe(0.8f, 0.75f), new Keyframe(1f, 1f));

    /// <summary>
    /// Add throws on a duplicate key. IncrementValue and Value throw on a missing key, while
    /// ResetValue adds or replaces.
    /// </summary>
    public void AddValue(int key, float value) => values.Add(key, curve.Evaluate(value));

    /// <summary>
    /// At a key time the curve returns that key's value, so an increment of 0.8 adds 0.75.
    /// </summary>
    public void IncrementValue(int key, float value) => values[key] += curve.Evaluate(value);

    public void ResetValue(int key, float value) => values[key] = curve.Evaluate(value);

    public float Value(int key) => values[key];
}
