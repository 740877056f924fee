/*
 * Lays out one line of a mission result list: a title with optional middle and right-hand texts,
 * plus background images that are switched on or off together.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;
using System.Collections.Generic;

namespace BattleTech.UI {
    [UIModule.PrefabNameAttr("uixPrfPanl_MR_ResultEntry")]
    public class MissionResultEntry : MonoBehaviour {
        [SerializeField]
        private TMProWrapper.LocalizableText entryName;

        [SerializeField]
        private Image entryBackground;

        [SerializeField]
        private TMProWrapper.LocalizableText middleText;

        [SerializeField]
        private TMProWrapper.LocalizableText endText;

        [SerializeField]
        private List<Image> backgrounds;

        public void Init(RectTransform parent, string title, string right = null, string middle = null) {
            this.entryName.SetText(title);

            // A null or empty right or middle string hides that text object, so calling Init again
            // without it hides text set by an earlier call.
            this.endText.gameObject.SetActive(!string.IsNullOrEmpty(right));
            if (this.endText.gameObject.activeSelf) {
                this.endText.SetText(right);
            }

            this.middleText.gameObject.SetActive(!string.IsNullOrEmpty(middle));
            if (this.middleText.gameObject.activeSelf) {
                this.middleText.SetText(middle);
            }
        }

        public void SetBackgroundActive(bool isActive = true) {
            // Sets every background image to the same state; with no argument they are all shown.
            for (int i = 0; i < backgrounds.Count; i++) {
                backgrounds[i].gameObject.SetActive(isActive);
            }
        }
    }
}
