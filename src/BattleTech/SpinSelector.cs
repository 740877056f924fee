/*
 * Each frame, rotates the transform of each entry in RotatingObjects by the Euler angles at the
 * same index in angularVelocities.
 */
using UnityEngine;

namespace BattleTech
{
    public class SpinSelector : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] RotatingObjects;
        public Vector3[] angularVelocities;
        private Transform[] cachedRings;

        [SerializeField]
        private float minAngVelocity = 0.1f;
        [SerializeField]
        private float maxAngVelocity = 1f;

        private void Start()
        {
            cachedRings = new Transform[RotatingObjects.Length];
            for (int i = 0; i < RotatingObjects.Length; i++)
            {
                cachedRings[i] = RotatingObjects[i].transform;
            }
        }

        public void Update()
        {
            for (int i = 0; i < angularVelocities.Length; i++)
            {
                // The rotation is applied per frame and not scaled by frame time;
                // angularVelocities must not be longer than RotatingObjects.
                cachedRings[i].Rotate(angularVelocities[i]);
            }
        }
    }
}
