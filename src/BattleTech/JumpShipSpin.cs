/*
 * Turns this object about its local Y axis by spinRate degrees per second, whatever the frame
 * rate.
 */
using UnityEngine;

namespace BattleTech
{
    public class JumpShipSpin : MonoBehaviour
    {
        private void Update()
        {
            this.transform.Rotate(0, this.spinRate * Time.deltaTime, 0);
        }

        public float spinRate;
    }
}
