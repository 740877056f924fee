/*
 * Shows a random pick of its child objects: Randomize keeps exactly one child active, chosen from
 * a seed, while RandomizeEach switches each child on or off by its own roll. Either way, each
 * child's SimGameTrackCamera, if present, is re-randomized too. The child list is built on Awake
 * or on first use.
 */
using System;
using UnityEngine;

namespace BattleTech {
    public class SimGameSpaceSelector : MonoBehaviour {

        public GameObject[] objectList;
        public int salt = 0;

        /// <summary>
        /// Collects only direct children, in hierarchy order.
        /// </summary>
        public void Populate() {
            objectList = new GameObject[this.transform.childCount];
            for (int i = 0; i < objectList.Length; i++) {
                objectList[i] = this.transform.GetChild(i).gameObject;
            }
        }
        public int maxOn = 1;
        public void Randomize(int random) {
            if (objectList == null) {
                this.Populate();
            }
            if (objectList.Length == 0) {
                return;
            }
            // Seed plus salt, wrapped to the child count: with 3 children, seed 7 and salt 1, (7 +
            // 1) % 3 = 2 and only the third child stays active. A negative sum gives a negative
            // remainder, which matches no child, so all are hidden.
            int index = (random + salt) % objectList.Length;
            for (int i = 0; i < objectList.Length; i++) {
                objectList[i].SetActive(index == i);
                SimGameTrackCamera trackCam = objectList[i].GetComponent<SimGameTrackCamera>();
                if (trackCam != null) {
                    trackCam.Randomize();
                }
            }
        }
        /// <summary>
        /// Each child is active when its roll exceeds max, so max 0.25 leaves about three quarters
        /// of them on.
        /// </summary>
        public void RandomizeEach(float max) {
            if (objectList == null) {
                this.Populate();
            }
            if (objectList.Length == 0) {
                return;
            }
            foreach (GameObject g in objectList) {
                float r = UnityEngine.Random.Range(0f, 1f);
                g.SetActive(r > max);
                SimGameTrackCamera trackCam = g.GetComponent<SimGameTrackCamera>();
                if (trackCam != null) {
                    trackCam.Randomize();
                }
            }
        }

        private void Awake() {
            // Populate object list on awake.
            this.Populate();
        }
    }
}
