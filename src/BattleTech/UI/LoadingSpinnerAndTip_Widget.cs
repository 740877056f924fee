/*
 * Wraps the loading spinner and the tip text. The tip type chooses which category GameTipManager
 * draws from on each RefreshTip. AutoUpdateGameTip refreshes on a timer by restarting itself after
 * each interval for as long as its optional condition allows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using Harmony;
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using BattleTech.Data;
using BattleTech.Framework;
using ZENVORIA;
using ZENVORIA.Pooling;
using ZENVORIA.Extensions;
using BattleTech.Save;

namespace BattleTech.UI
{
    public class LoadingSpinnerAndTip_Widget : MonoBehaviour
    {
        [SerializeField]
        private UISpinner spinner;
        [SerializeField]
        private LocalizableText tipText;

        /// <summary>
        /// Starts as General, but Init sets it to Sim, so General only applies before Init runs or
        /// after SetTipType.
        /// </summary>
        private GameTipManager.GameTipType currentTipType = GameTipManager.GameTipType.General;

        #region Overrides
        #endregion

        #region Core Functionality
        public void Init()
        { 
            currentTipType = GameTipManager.GameTipType.Sim;
        }

        public void SetSpinnerState(UISpinner.SpinnerState state)
        {
            spinner.State = state;
        }

        public void SetTipType(GameTipManager.GameTipType tipType)
        {
            this.currentTipType = tipType;
        }

        public void RefreshTip()
        {
            tipText.SetText( GameTipManager.GetSingleton().GetGameTip(currentTipType) );
        }

        private IEnumerator updateRoutine;
        public void StopAutoUpdateGameTip()
        {
            if (updateRoutine != null)
                StopCoroutine(updateRoutine);
        }

        public void AutoUpdateGameTip(float updateInterval = 12, Func<bool> continueUpdating = null)
        {
            // Each call replaces updateRoutine, so StopAutoUpdateGameTip stops the latest link of
            // the chain.
            updateRoutine = TimedTipRefresh(updateInterval, continueUpdating);
            StartCoroutine(updateRoutine);
        }
        #endregion

        #region Cleanup
        #endregion

        #region Coroutines
        private IEnumerator TimedTipRefresh(float updateInterval, Func<bool> continueUpdating)
        {
            RefreshTip();
            yield return new WaitForSeconds(updateInterval);

            // A null condition keeps updating until stopped. With an interval of 12 and a
            // condition that turns false after 30 seconds, tips refresh at 0, 12 and 24 seconds,
            // and the check at 36 ends the chain.
            if (continueUpdating == null || continueUpdating())
                AutoUpdateGameTip(updateInterval, continueUpdating);
        }
        #endregion
    }
}
