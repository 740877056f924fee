/*
 * An integer picker whose options are the values 0 through maxValue, with no scroll tween; a
 * maxValue of 3 gives four options. ClearOptions leaves a single option, 0.
 */
using UnityEngine;
using UnityEngine.UI;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    public class HorizontalScrollSelectorInt : HorizontalScrollSelector
    {
        public GameObject optionPrototype;

        public int maxValue { get; set; }
       
        public override void ClearOptions()
        {
            maxValue = 0;
        }

        #region Unity

        void Awake()
        {
            scrollText = false;
        }

        #endregion

        protected override int GetOptionCount()
        {
            return maxValue + 1;
        }
    }
}
