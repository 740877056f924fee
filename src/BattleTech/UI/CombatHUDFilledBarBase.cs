/*
 * Base for a HUD bar that eases a fill image toward a target level and can preview a predicted
 * level against a danger threshold. Init(CombatGameState, CombatHUD) caches the game references
 * and the bar's width; assigning DisplayedActor with a Mech re-runs Init(float) with the
 * subclass's DangerLevel to place the danger marker. Each frame Update eases Fill toward
 * TargetLevel. After RefreshPredictedInfo asks the subclass for GetPredictedLevel, Update also
 * animates the low and high preview bars and shows DangerFlash when the prediction passes the
 * danger level.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public abstract class CombatHUDFilledBarBase : MonoBehaviour
    {
        protected AbstractActor displayedActor;
        public SVGImporter.SVGImage Fill;
        public GameObject DangerFlash;
        public GameObject DangerIndicator;
        /// <summary>
        /// The marker's offset from its anchor, with x forced to 0 so the marker sits exactly on
        /// the anchor.
        /// </summary>
        private Vector3 DangerIndicatorOriginalPos;

        /// <summary>
        /// Set by RefreshPredictedInfo; decides whether Update draws the preview bars or hides
        /// them.
        /// </summary>
        protected bool showingPredictedInfo = false;
        public SVGImporter.SVGImage PredictiveBarLow;
        public SVGImporter.SVGImage PredictiveBarLowFlash;
        public SVGImporter.SVGImage PredictiveBarHighFlash;

        public CombatGameState Combat { get; private set; }
        public CombatHUD HUD { get; private set; }
        public AbstractActor DisplayedActor {
            get{ return this.displayedActor; }
            set
            {
                this.displayedActor = value;
                // For a non-mech, displayedMech is null, so no re-init happens and
                // RefreshPredictedInfo does nothing.
                this.displayedMech = this.displayedActor as Mech;
                if(this.displayedMech != null) {
                    this.Init(DangerLevel);
                }
            }
        }
        protected Mech displayedMech { get; set; }
        public bool DisplayingBars { get; set; }
        public float DisplayedDangerLevel { get; set; }
        public float TargetLevel { get; set; }
        public float PredictedTargetLevel { get; set; }
        protected RectTransform rectTransform { get; set; }
        protected float origWidth { get; set; }

        /// <summary>
        /// Share of the remaining gap closed each frame: a fill of 0.2 with target 0.6 becomes
        /// 0.32, then 0.404.
        /// </summary>
        public float lerpFactor = 0.3f;

        protected abstract float DangerLevel { get; }

        public virtual void Init(CombatGameState Combat, CombatHUD HUD)
        {
            this.Combat = Combat;
            this.HUD = HUD;
            this.rectTransform = this.transform as RectTransform;
            // The component must sit on a RectTransform for this width to be read.
            this.origWidth = this.rectTransform.sizeDelta.x;
        }

        public virtual void Init(float dangerLevel)
        {
            this.DisplayedDangerLevel = dangerLevel;
            if(this.DangerIndicator != null) {
                RectTransform dangerIndicatorRect = this.DangerIndicator.transform as RectTransform;
                this.DangerIndicatorOriginalPos = dangerIndicatorRect.anchoredPosition3D;
                DangerIndicatorOriginalPos.x = 0;

                // Both anchors sit at x = dangerLevel of the parent's width, so 0.7 places the
                // marker 70% along; the y and z offsets are kept.
                dangerIndicatorRect.anchorMin = new Vector2(dangerLevel, 1f);
                dangerIndicatorRect.anchorMax = new Vector2(dangerLevel, 1f);
                dangerIndicatorRect.anchoredPosition3D = DangerIndicatorOriginalPos;
            }
        }

        protected virtual void Update()
        {
            this.UpdateBar();
            if (showingPredictedInfo)
            {
                // Rising or falling is judged from the animated preview fill when that image
                // exists, else from the predicted value, with a 0.01 dead band: target 0.5 with
                // prediction 0.7 counts as higher, 0.505 counts as neither.
                bool isGainingHigher = ((PredictiveBarHighFlash == null) ? PredictedTargetLevel > TargetLevel + 0.01f : PredictiveBarHighFlash.fillAmount > TargetLevel + 0.01f);
                bool isGainingLow = ((PredictiveBarLow == null) ? PredictedTargetLevel < TargetLevel - 0.01f : PredictiveBarLow.fillAmount < TargetLevel - 0.01f);

                if (DisplayingBars)
                {
                    if(PredictiveBarLow != null)
                    {
                        PredictiveBarLow.fillAmount = Mathf.Lerp(PredictiveBarLow.fillAmount, this.PredictedTargetLevel, lerpFactor);

                        if (PredictiveBarLow.gameObject.activeSelf != isGainingLow)
                        {
                            PredictiveBarLow.gameObject.SetActive(isGainingLow);
                        }
                    }

                    if (PredictiveBarLowFlash != null)
                    {
                        // The low flash mirrors the current Fill rather than the prediction.
                        PredictiveBarLowFlash.fillAmount = Fill.fillAmount;

                        if (PredictiveBarLowFlash.gameObject.activeSelf != isGainingLow)
                        {
                            PredictiveBarLowFlash.gameObject.SetActive(isGainingLow);
                        }
                    }

                    if (PredictiveBarHighFlash != null)
                    {
                        PredictiveBarHighFlash.fillAmount = Mathf.Lerp(PredictiveBarHighFlash.fillAmount, this.PredictedTargetLevel, lerpFactor);

                        if (PredictiveBarHighFlash.gameObject.activeSelf != isGainingHigher)
                        {
                            PredictiveBarHighFlash.gameObject.SetActive(isGainingHigher);
                        }
                    }

                    
                }
                // The danger flash follows the predicted level even when DisplayingBars is false.
                UpdateDangerFlash(this.PredictedTargetLevel);
            }
            else
            {
                // Passing 0 hides DangerFlash for any danger level of 0 or more.
                this.UpdateDangerFlash(0f);
                if(PredictiveBarLow != null)
                {
                    // activeSelf is checked first so SetActive is only called on a real change.
                    if (PredictiveBarLow.gameObject.activeSelf == true)
                    {
                        PredictiveBarLow.gameObject.SetActive(false);
                    }
                }
                if(PredictiveBarLowFlash != null)
                {
                    if (PredictiveBarLowFlash.gameObject.activeSelf == true)
                    {
                        PredictiveBarLowFlash.gameObject.SetActive(false);
                    }
                }

                if(PredictiveBarHighFlash != null)
                {
                    if (PredictiveBarHighFlash.gameObject.activeSelf == true)
                    {
                        PredictiveBarHighFlash.gameObject.SetActive(false);
                    }
                }
            }
        }

        public void RefreshPredictedInfo()
        {
            if (this.displayedMech != null)
            {
                this.showingPredictedInfo = true;
                this.PredictedTargetLevel = GetPredictedLevel();
            }
        }

        protected abstract float GetPredictedLevel();

        protected void UpdateBar()
        {
            if (this.Fill != null)
            {
                this.Fill.fillAmount = Mathf.Lerp(this.Fill.fillAmount, this.TargetLevel, this.lerpFactor);
            }
        }

        protected void UpdateDangerFlash(float level)
        {
            // Strictly greater: a level equal to the danger level shows no flash.
            bool danger = level > this.DisplayedDangerLevel;
            if (this.DangerFlash != null && this.DangerFlash.activeSelf != danger)
            {
                this.DangerFlash.SetActive(danger);
            }
        }
    }
}
