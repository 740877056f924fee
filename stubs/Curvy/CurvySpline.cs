// Stand-in for the spline plug-in's FluffyUnderware.Curvy.CurvySpline: control points are child objects; positions (world space) are interpolated along them.
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public enum CurvyInterpolation { Linear, CatmullRom, Bezier }

    public enum CurvyClamping { Clamp, Loop, PingPong }

    public enum CurvyBezierModeEnum { None }

    /// <summary>
    /// A spline through its control points. TF (0..1) runs evenly over the segments: segment i covers
    /// TF i/Count to (i+1)/Count. Distances are arc lengths measured from sampled points.
    /// </summary>
    public class CurvySpline : MonoBehaviour
    {
        private const int Samples = 32;
        private const float AutoHandleDistance = 0.39f;

        private readonly List<CurvySplineSegment> controlPoints = new List<CurvySplineSegment>();
        private CurvyInterpolation interpolation = CurvyInterpolation.CatmullRom;
        private bool closed;
        private bool dirty = true;

        // Built by Refresh: positions and handles (world space), and per segment the arc length at each sample.
        private Vector3[] points = new Vector3[0];
        private Vector3[] handleIn = new Vector3[0];
        private Vector3[] handleOut = new Vector3[0];
        private float[][] sampleDistances = new float[0][];
        private float[] segmentStart = new float[0];
        private float length;

        public CurvyInterpolation Interpolation { get { return interpolation; } set { interpolation = value; dirty = true; } }

        public bool Closed { get { return closed; } set { closed = value; dirty = true; } }

        public List<CurvySplineSegment> ControlPoints { get { return controlPoints; } }

        public int ControlPointCount { get { return controlPoints.Count; } }

        /// <summary>Number of segments.</summary>
        public int Count { get { Build(); return SegmentCount; } }

        /// <summary>Segment <paramref name="index"/>, which is the control point it starts at.</summary>
        public CurvySplineSegment this[int index] { get { return controlPoints[index]; } }

        public float Length { get { Build(); return length; } }

        private int SegmentCount { get { int n = points.Length; return n < 2 ? 0 : (closed ? n : n - 1); } }

        /// <summary>Adds control points at these world positions, as child objects, in order.</summary>
        public CurvySplineSegment[] Add(params Vector3[] positions)
        {
            var added = new CurvySplineSegment[positions.Length];
            for (int i = 0; i < positions.Length; i++)
            {
                var go = new GameObject("CP" + controlPoints.Count.ToString("0000"));
                go.transform.parent = transform;
                go.transform.position = positions[i];
                CurvySplineSegment cp = go.AddComponent<CurvySplineSegment>();
                cp.Spline = this;
                controlPoints.Add(cp);
                added[i] = cp;
            }
            dirty = true;
            return added;
        }

        /// <summary>Removes and destroys all control points.</summary>
        public void Clear()
        {
            foreach (CurvySplineSegment cp in controlPoints)
            {
                if (cp == null) continue;
                cp.transform.parent = null;
                Destroy(cp.gameObject);
            }
            controlPoints.Clear();
            dirty = true;
        }

        /// <summary>Re-reads the control points' positions and handles. A spline without control points takes its child ones.</summary>
        public void Refresh()
        {
            if (controlPoints.Count == 0)
            {
                foreach (CurvySplineSegment cp in GetComponentsInChildren<CurvySplineSegment>())
                {
                    cp.Spline = this;
                    controlPoints.Add(cp);
                }
            }
            dirty = true;
            Build();
        }

        internal void SetDirty() { dirty = true; }

        private void Build()
        {
            if (!dirty) return;
            dirty = false;
            controlPoints.RemoveAll(cp => cp == null);
            int n = controlPoints.Count;
            points = new Vector3[n];
            handleIn = new Vector3[n];
            handleOut = new Vector3[n];
            for (int i = 0; i < n; i++) points[i] = controlPoints[i].transform.position;
            for (int i = 0; i < n; i++)
            {
                CurvySplineSegment cp = controlPoints[i];
                if (!cp.AutoHandles) { handleIn[i] = cp.HandleIn; handleOut[i] = cp.HandleOut; continue; }
                bool hasPrev = closed || i > 0, hasNext = closed || i < n - 1;
                Vector3 prev = hasPrev ? points[(i - 1 + n) % n] : points[i];
                Vector3 next = hasNext ? points[(i + 1) % n] : points[i];
                Vector3 dir = (next - prev).normalized;
                handleIn[i] = -dir * (Vector3.Distance(points[i], prev) * AutoHandleDistance);
                handleOut[i] = dir * (Vector3.Distance(points[i], next) * AutoHandleDistance);
            }
            int segments = SegmentCount;
            sampleDistances = new float[segments][];
            segmentStart = new float[segments];
            length = 0f;
            for (int s = 0; s < segments; s++)
            {
                var d = new float[Samples + 1];
                Vector3 last = Evaluate(s, 0f);
                for (int k = 1; k <= Samples; k++)
                {
                    Vector3 p = Evaluate(s, (float)k / Samples);
                    d[k] = d[k - 1] + Vector3.Distance(last, p);
                    last = p;
                }
                sampleDistances[s] = d;
                segmentStart[s] = length;
                length += d[Samples];
            }
        }

        private Vector3 Evaluate(int segment, float t)
        {
            int n = points.Length;
            int i = segment, j = (segment + 1) % n;
            Vector3 p1 = points[i], p2 = points[j];
            switch (interpolation)
            {
                case CurvyInterpolation.Bezier:
                {
                    Vector3 c1 = p1 + handleOut[i], c2 = p2 + handleIn[j];
                    float u = 1f - t;
                    return u * u * u * p1 + 3f * u * u * t * c1 + 3f * u * t * t * c2 + t * t * t * p2;
                }
                case CurvyInterpolation.CatmullRom:
                {
                    Vector3 p0 = closed || i > 0 ? points[(i - 1 + n) % n] : p1;
                    Vector3 p3 = closed || j < n - 1 ? points[(j + 1) % n] : p2;
                    float t2 = t * t, t3 = t2 * t;
                    return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
                }
                default:
                    return Vector3.LerpUnclamped(p1, p2, t);
            }
        }

        /// <summary>Splits a TF into a segment and the fraction within it.</summary>
        private int Locate(float tf, out float local)
        {
            int segments = SegmentCount;
            tf = closed ? tf - Mathf.Floor(tf) : Mathf.Clamp01(tf);
            float f = tf * segments;
            int s = Mathf.Min((int)f, segments - 1);
            local = f - s;
            return s;
        }

        /// <summary>Position (world space) at this TF.</summary>
        public Vector3 Interpolate(float tf)
        {
            Build();
            if (SegmentCount == 0) return points.Length == 1 ? points[0] : Vector3.zero;
            float local;
            int s = Locate(tf, out local);
            return Evaluate(s, local);
        }

        public Vector3 InterpolateByDistance(float distance)
        {
            return Interpolate(DistanceToTF(distance, CurvyClamping.Clamp));
        }

        /// <summary>Unit direction of travel at this TF.</summary>
        public Vector3 GetTangent(float tf)
        {
            Build();
            if (SegmentCount == 0) return Vector3.forward;
            float local;
            int s = Locate(tf, out local);
            const float step = 0.001f;
            Vector3 d = Evaluate(s, Mathf.Min(local + step, 1f)) - Evaluate(s, Mathf.Max(local - step, 0f));
            if (d.sqrMagnitude < 1e-12f) d = points[(s + 1) % points.Length] - points[s];
            return d.normalized;
        }

        /// <summary>Rotation looking along the tangent (up is world up), or against it when inverse.</summary>
        public Quaternion GetOrientationFast(float tf, bool inverse)
        {
            Vector3 tangent = GetTangent(tf);
            if (tangent.sqrMagnitude < 1e-12f) return Quaternion.identity;
            // Up is always world up in this stub, whereas Curvy takes the up vector from the
            // spline's orientation settings.
            return Quaternion.LookRotation(inverse ? -tangent : tangent, Vector3.up);
        }

        /// <summary>TF at this arc distance from the start; a distance outside 0..Length is clamped, wrapped or mirrored.</summary>
        public float DistanceToTF(float distance, CurvyClamping clamping)
        {
            Build();
            int segments = SegmentCount;
            if (segments == 0 || length <= 0f) return 0f;
            switch (clamping)
            {
                case CurvyClamping.Loop: distance = Mathf.Repeat(distance, length); break;
                case CurvyClamping.PingPong: distance = Mathf.PingPong(distance, length); break;
                default: distance = Mathf.Clamp(distance, 0f, length); break;
            }
            int s = segments - 1;
            while (s > 0 && segmentStart[s] > distance) s--;
            float[] d = sampleDistances[s];
            float within = distance - segmentStart[s];
            int k = 1;
            while (k < Samples && d[k] < within) k++;
            float span = d[k] - d[k - 1];
            float local = (k - 1 + (span > 0f ? Mathf.Clamp01((within - d[k - 1]) / span) : 0f)) / Samples;
            return (s + local) / segments;
        }

        /// <summary>TF of the point of the spline nearest to this position.</summary>
        public float GetNearestPointTF(Vector3 position)
        {
            Build();
            int segments = SegmentCount;
            if (segments == 0) return 0f;
            int total = segments * Samples;
            int best = 0;
            float bestDist = float.MaxValue;
            for (int k = 0; k <= total; k++)
            {
                float dist = (Interpolate((float)k / total) - position).sqrMagnitude;
                if (dist < bestDist) { bestDist = dist; best = k; }
            }
            float lo = Mathf.Max(best - 1, 0) / (float)total, hi = Mathf.Min(best + 1, total) / (float)total;
            for (int it = 0; it < 20; it++)
            {
                float a = lo + (hi - lo) / 3f, b = hi - (hi - lo) / 3f;
                if ((Interpolate(a) - position).sqrMagnitude < (Interpolate(b) - position).sqrMagnitude) hi = b; else lo = a;
            }
            return (lo + hi) * 0.5f;
        }

        internal float TFOf(CurvySplineSegment cp)
        {
            Build();
            int segments = SegmentCount;
            int i = controlPoints.IndexOf(cp);
            return segments == 0 || i < 0 ? 0f : Mathf.Min((float)i / segments, 1f);
        }

        internal float SegmentLength(CurvySplineSegment cp)
        {
            Build();
            int i = controlPoints.IndexOf(cp);
            return i >= 0 && i < SegmentCount ? sampleDistances[i][Samples] : 0f;
        }
    }

    /// <summary>A control point of a spline, and the segment that starts at it.</summary>
    public class CurvySplineSegment : MonoBehaviour
    {
        private bool autoHandles = true;

        public CurvySpline Spline { get; internal set; }

        /// <summary>Handles as offsets from the control point (world space), used by Bezier splines.</summary>
        public Vector3 HandleIn { get; private set; }
        public Vector3 HandleOut { get; private set; }

        /// <summary>When set, the spline works out the handles from the neighbouring control points.</summary>
        public bool AutoHandles { get { return autoHandles; } set { autoHandles = value; Changed(); } }

        public Vector3 position { get { return transform.position; } }

        public float TF { get { return Spline != null ? Spline.TFOf(this) : 0f; } }

        public float Length { get { return Spline != null ? Spline.SegmentLength(this) : 0f; } }

        /// <summary>
        /// The mode argument is ignored here, as in SetBezierHandleOut, so setting one handle never
        /// changes the other; in Curvy the mode keeps linked handles in step.
        /// </summary>
        public void SetBezierHandleIn(Vector3 position, Space space, CurvyBezierModeEnum mode)
        {
            HandleIn = space == Space.World ? position - transform.position : position;
            Changed();
        }

        public void SetBezierHandleOut(Vector3 position, Space space, CurvyBezierModeEnum mode)
        {
            HandleOut = space == Space.World ? position - transform.position : position;
            Changed();
        }

        private void Changed()
        {
            if (Spline != null) Spline.SetDirty();
        }
    }
}
