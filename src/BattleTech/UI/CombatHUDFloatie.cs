/*
 * Floating combat text that rises from a world point across the HUD, fading in and then out, and
 * reports its end through the onDeath callback. Init sets the text, style and parent and picks a
 * random velocity. LateUpdate projects the drifted world position to screen space each frame and
 * sets the alpha from the elapsed time.
 */
using UnityEngine;
using ZENVORIA;

namespace BattleTech.UI {
    public class CombatHUDFloatie : MonoBehaviour {
        private CombatHUD HUD;
        private OnDeath onDeath = null;

        public delegate void OnDeath(CombatHUDFloatie floatie);

        public BattleTech.UI.TMProWrapper.LocalizableText floatieText;

        const float defaultFontSize = 16.0f;
        const float lifetime = 1.0f;
        const float baseVelocity = 10.0f;
        const float minVelRand = -2.0f;
        const float maxVelRand = 2.0f;

        const float fadeInTime = 0.25f;
        const float fadeOutTime = 0.50f;

        /// <summary>
        /// Texts longer than five characters stay up for 1.5 seconds instead of 1.0.
        /// </summary>
        private float lifetimeAdjusted {
            get {
                if (floatieText.text.Length > 5)
                    return 1.5f;
                else
                    return lifetime;
            }
        }
        Vector3 velocity;
        float time;
        float fadeAlpha;
        Vector3 origWorldPos;

        public void Init(CombatHUD HUD, Localize.Text text, float fontSize, Color color, Transform parent, Vector3 worldPos, OnDeath onDeath = null) {
            this.HUD = HUD;
            this.floatieText.SetText(text);
            this.floatieText.fontSize = fontSize;
            this.floatieText.color = color;
            this.transform.SetParent(parent, false);

            // Rather than messing with world space coords everywhere, we'll cache the initial pos,
            // then update world space coords to proper spot every frame in LateUpdate.
            origWorldPos = worldPos;
            this.transform.position = HUD.GetInWorldScreenPos(worldPos);
            this.transform.localScale = Vector3.one;

            this.onDeath = onDeath;

            // x and z drift by -2 to 2, and y rises by 8 to 12 world units per second.
            this.velocity = new Vector3(Random.Range(minVelRand, maxVelRand), baseVelocity + Random.Range(minVelRand, maxVelRand), Random.Range(minVelRand, maxVelRand));

            // Texts longer than five characters move at three quarters speed.
            this.velocity *= (text.ToString().Length > 5 ? 0.75f : 1f);

            time = 0.0f;
        }

        void LateUpdate() {
            // Update position
            if (time >= lifetimeAdjusted) {
                if (onDeath != null)
                    onDeath(this);
            } else {
                transform.position = HUD.GetInWorldScreenPos(origWorldPos + velocity * time);
            }

            // Handle fade in/out
            if (time <= fadeInTime) {
                fadeAlpha = time / fadeInTime;
                Color c = floatieText.color;
                c.a = fadeAlpha;
                floatieText.color = c;
            }

            // Fades out from 0.5 seconds to the end of the lifetime: with a lifetime of 1.0, t =
            // 0.75 gives 0.5; with 1.5, t = 1.0 also gives 0.5.
            if (time >= fadeOutTime) {
                fadeAlpha = 1.0f - (time - fadeOutTime) / (lifetimeAdjusted - fadeOutTime);
                Color c = floatieText.color;
                c.a = fadeAlpha;
                floatieText.color = c;
            }

            // Time advances after it is used, so the first frame draws at the start point with
            // alpha 0.
            time += Time.deltaTime;
        }
    }
}
