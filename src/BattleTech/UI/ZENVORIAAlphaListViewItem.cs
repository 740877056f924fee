/*
 * List view item that caches its required CanvasGroup in Awake, after the base setup, so callers
 * can read it.
 */
using UnityEngine;

namespace BattleTech.UI {

    [RequireComponent(typeof(CanvasGroup))]
    public class ZENVORIAAlphaListViewItem : ZENVORIAListViewItem {

        public CanvasGroup CanvasGroup { get; protected set; }

        protected override void Awake() {
            base.Awake();

            CanvasGroup = GetComponent<CanvasGroup>();
        }

    }

}
