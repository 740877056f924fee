/*
 * Spawns thruster particle systems at set positions and lights each one according to how much it
 * would help turn an object the way it is currently accelerating. Every frame, Update spins the
 * tracked transform by a sine-varying amount. It records the angular velocity into a short history
 * and feeds the rotation into AngularAcceleration, which keeps a sliding window of rotations and
 * times. During play, each thruster's start colour is set from the torque its axis would produce
 * about the tracked position, dotted with that acceleration. The class runs in edit mode too, so
 * the thruster setup and colouring are limited to play mode.
 */
using UnityEngine;

namespace BattleTech;

[ExecuteInEditMode]
public class ArgoRCS : MonoBehaviour {
    #region Thruster On/Off
    public GameObject thrusterPrototype;
    public Transform[] thrusterPositions;
    public float speed = 0.1f;

    public Transform transformTrack;

    private ParticleSystem[] thrusters;
    /// <summary>
    /// The five most recent angular velocities in radians per second, newest at index 0.
    /// SetVelocity shifts the entries down one slot, dropping index 4.
    /// </summary>
    private Vector3[] lastAngularVelocity = [Vector3.zero,Vector3.zero,Vector3.zero, Vector3.zero, Vector3.zero];
    private Vector3 angularAcceleration = Vector3.zero;
    private Quaternion lastRotation = Quaternion.identity;


    /// <summary>
    /// Runs only in play mode with a prototype assigned. It clones the prototype under each
    /// thruster position with a zeroed local pose, then gathers the particle systems for Update to
    /// recolour.
    /// </summary>
    private void OnEnable()
    {
        if(!Application.isPlaying)
        {
            return;
        }

        if (thrusterPrototype == null)
        {
            return;
        }

        foreach (Transform t in thrusterPositions)
        {
            GameObject nGO = Instantiate(thrusterPrototype);
            nGO.transform.parent = t;
            nGO.transform.localPosition = Vector3.zero;
            nGO.transform.localRotation = Quaternion.identity;
        }

        // The prototype is hidden before the children are collected. GetComponentsInChildren skips
        // inactive objects by default, so a prototype sitting under this object is not picked up
        // as a thruster.
        thrusterPrototype.gameObject.SetActive(false);

        thrusters = GetComponentsInChildren<ParticleSystem>();

        foreach(ParticleSystem t in thrusters)
        {
            var m = t.main;
            // Local simulation space makes the emitted particles travel with their thruster as the
            // ship rotates.
            m.simulationSpace = ParticleSystemSimulationSpace.Local;
        }
    }

    private void SetVelocity(Vector3 newVelocity)
    {
        lastAngularVelocity[4] = lastAngularVelocity[3];
        lastAngularVelocity[3] = lastAngularVelocity[2];
        lastAngularVelocity[2] = lastAngularVelocity[1];
        lastAngularVelocity[1] = lastAngularVelocity[0];
        lastAngularVelocity[0] = newVelocity;
    }

    /// <summary>
    /// Returns the middle value of three by comparisons alone. For p=3, m=1, r=2: p&lt;m is false,
    /// p&lt;r is false, m&gt;=r is false, so it falls through and returns r=2.
    /// </summary>
    private float Median(float p, float m, float r)
    {
        if(p < m)
        {
            if(p >= r)
            {
                return p;
            }
            if(m < r)
            {
                return m;
            }
        }
        else
        {
            if(p < r)
            {
                return p;
            }
            if (m >= r)
            {
                return m;
            }
        }
        return r;
    }

    private Vector3 Median(Vector3 a, Vector3 b, Vector3 c)
    {
        float x = Median(a.x, b.x, c.x);
        float y = Median(a.y, b.y, c.y);
        float z = Median(a.z, b.z, c.z);

        return new Vector3(x, y, z);
    }

    private Vector3 CalulateAcceleration()
    {
        Vector3[] deltas = new Vector3[4];

        deltas[0] = lastAngularVelocity[0] - lastAngularVelocity[1];
        deltas[1] = lastAngularVelocity[1] - lastAngularVelocity[2];
        deltas[2] = lastAngularVelocity[2] - lastAngularVelocity[3];
        deltas[3] = lastAngularVelocity[3] - lastAngularVelocity[4];

        Vector3[] medianDeltas = new Vector3[4];

        medianDeltas[0] = Median(deltas[0], deltas[0], deltas[1]);
        medianDeltas[1] = Median(deltas[0], deltas[1], deltas[2]);
        medianDeltas[2] = Median(deltas[1], deltas[2], deltas[3]);
        medianDeltas[3] = Median(deltas[2], deltas[3], deltas[3]);

        Vector3 medien = (medianDeltas[0] + medianDeltas[1] + medianDeltas[2] + medianDeltas[3]) / (Time.deltaTime * 4f);

        Vector3 important = Median(lastAngularVelocity[0], lastAngularVelocity[1], lastAngularVelocity[2]);
        Vector3 expired = Median(lastAngularVelocity[2], lastAngularVelocity[3], lastAngularVelocity[4]);

        Vector3 deltaImportant = (important - expired) / Time.deltaTime;

        Debug.Log(Time.deltaTime);

        return deltaImportant;
    }

    /// <summary>
    /// Inverse(A)*B is the rotation that takes A to B, expressed in A's local frame.
    /// </summary>
    public static Quaternion SubtractRotation(Quaternion B, Quaternion A)
    {
        return Quaternion.Inverse(A) * B;
    }

    /// <summary>
    /// Converts the Euler angles of a rotation difference into degrees per second per axis. Unity
    /// reports angles in 0–360, so values above 180 are shifted to negative: an x of 350 over 0.1 s
    /// becomes -10/0.1 = -100 deg/s.
    /// </summary>
    private static Vector3 RotDiffToSpeedVec(Quaternion rotation, float deltaTime)
    {
        float x;
        if (rotation.eulerAngles.x <= 180) x = rotation.eulerAngles.x;
        else x = rotation.eulerAngles.x - 360;

        float y;
        if (rotation.eulerAngles.y <= 180) y = rotation.eulerAngles.y;
        else y = rotation.eulerAngles.y - 360;

        float z;
        if (rotation.eulerAngles.z <= 180) z = rotation.eulerAngles.z;
        else z = rotation.eulerAngles.z - 360;

        return new Vector3(x / deltaTime, y / deltaTime, z / deltaTime);
    }

    /// <summary>
    /// Each instance keeps its own history, sized by its first call's sample count.
    /// </summary>
    private Quaternion[] rotationRegister;
    private float[] rotTimeRegister;
    /// <summary>
    /// Counts every call, not capped at the register size. Results appear once it reaches the
    /// requested sample count.
    /// </summary>
    public int rotationSamplesTaken;

    /// <summary>
    /// Shifts the newest rotation and timestamp into the end of the register. Once enough samples
    /// exist, it derives a velocity for each adjacent pair, sums the change between consecutive
    /// velocities, averages that sum, and divides by the whole window's time span. With three
    /// samples at 0, 0.1 and 0.2 s and velocities of 10 then 20 deg/s, the sum is 10, averaged over
    /// one gives 10, and divided by 0.2 gives 50. It returns false, leaving vector at its default,
    /// while filling or when two samples share a timestamp.
    /// </summary>
    public bool AngularAcceleration(out Vector3 vector, Quaternion rotation, int samples)
    {
        vector = default;
        Vector3 sumVec = Vector3.zero;

        // Two velocities, and so one velocity change, need at least three rotations.
        if (samples < 3) samples = 3;

        if (rotationRegister == null)
        {
            rotationRegister = new Quaternion[samples];
            rotTimeRegister = new float[samples];
        }

        for (int i = 0; i < rotationRegister.Length - 1; i++)
        {
            rotationRegister[i] = rotationRegister[i + 1];
            rotTimeRegister[i] = rotTimeRegister[i + 1];
        }

        rotationRegister[rotationRegister.Length - 1] = rotation;
        rotTimeRegister[rotTimeRegister.Length - 1] = Time.time;

        rotationSamplesTaken++;

        if (rotationSamplesTaken >= samples)
        {
            for (int i = 0; i < rotationRegister.Length - 2; i++)
            {
                Quaternion diffRotation = SubtractRotation(rotationRegister[i + 1], rotationRegister[i]);
                float diffTime = rotTimeRegister[i + 1] - rotTimeRegister[i];
                // Equal timestamps, such as two calls in one frame, would divide by zero, so the
                // whole estimate is abandoned for this call.
                if (diffTime == 0) return false;
                Vector3 speedVector1 = RotDiffToSpeedVec(diffRotation, diffTime);

                diffRotation = SubtractRotation(rotationRegister[i + 2], rotationRegister[i + 1]);
                diffTime = rotTimeRegister[i + 2] - rotTimeRegister[i + 1];
                if (diffTime == 0) return false;
                Vector3 speedVector2 = RotDiffToSpeedVec(diffRotation, diffTime);

                sumVec += speedVector2 - speedVector1;
            }

            // Length-2 is the number of velocity changes summed; with the register of 60 used by
            // Update that is 58.
            sumVec /= rotationRegister.Length - 2;

            float totalTimeDiff = rotTimeRegister[rotTimeRegister.Length - 1] - rotTimeRegister[0];

            vector = sumVec / totalTimeDiff;

            return true;
        }
        return false;
    }

    /// <summary>
    /// Skips paused frames, where deltaTime is 0, because the velocity below divides by it. The
    /// history and acceleration are updated in both edit and play mode; only the thruster colouring
    /// is limited to play mode.
    /// </summary>
    private void Update()
    {
        if (Time.deltaTime == 0f) return;
        // Rotate takes degrees, so the track turns by sin(time*speed) degrees each frame, swinging
        // between -1 and 1 degree per frame.
        transformTrack.Rotate(transformTrack.up, Mathf.Sin(Time.time * speed));

        var differenceRotation = transformTrack.rotation * Quaternion.Inverse(lastRotation);
        // DeltaAngle(0, a) wraps each Euler angle into -180..180, so 359° reads as -1°. The result
        // is then converted to radians and divided by the frame time; -1° over 0.02 s gives about
        // -0.87 rad/s.
        Vector3 angularVelocity = new Vector3(Mathf.DeltaAngle(0, differenceRotation.eulerAngles.x), Mathf.DeltaAngle(0, differenceRotation.eulerAngles.y), Mathf.DeltaAngle(0, differenceRotation.eulerAngles.z)) * Mathf.Deg2Rad / Time.deltaTime;

        SetVelocity(angularVelocity);

        AngularAcceleration(out angularAcceleration, transformTrack.rotation, 60);

        lastRotation = transformTrack.rotation;

        if (!Application.isPlaying)
        {
            return;
        }

        Vector3 position = transformTrack.position;

        if (thrusters == null) return;

        foreach (ParticleSystem t in thrusters)
        {
            Vector3 rocketAxis = t.transform.forward;
            Vector3 axisFromMass = t.transform.position - position;

            // Cross(axis, lever) is the torque direction this thruster would produce about the
            // tracked position. Its dot with the angular acceleration grows when firing would aid
            // that acceleration. A value of 0.6 gives grey 0.6, anything at or below 0.15 gives
            // black, and anything above 1 clamps to white.
            float app = Vector3.Dot(Vector3.Cross(rocketAxis, axisFromMass), angularAcceleration);
            var thrust = t.main;
            float clamp = Mathf.Clamp01(app);
            thrust.startColor = app > 0.15f ? new Color(clamp, clamp, clamp) : Color.black;
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.white;
        Gizmos.DrawRay(transformTrack.position, transformTrack.forward);

        Gizmos.color = Color.red;

        // The red ray starts at the tip of the white forward ray and points along the cross of
        // forward with the current angular acceleration.
        Vector3 axis = Vector3.Cross(transformTrack.forward, angularAcceleration);

        Gizmos.DrawRay(transformTrack.position + transformTrack.forward, axis);

        Gizmos.color = Color.green;
    }
    #endregion
}
