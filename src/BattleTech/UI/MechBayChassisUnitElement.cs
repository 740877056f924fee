using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// A chassis card in the mech storage list: the chassis card plus how many parts of it are
    /// held toward a full mech, and how many complete mechs of it are owned.
    /// </summary>
    public class MechBayChassisUnitElement : MechBayMechUnitElement
    {
        [SerializeField]
        private LocalizableText partsText;
        [SerializeField]
        private LocalizableText mechCountText;
        [SerializeField]
        private GameObject mechCountObj;

        public int PartsCount { get; private set; }

        public int PartsMax { get; private set; }

        public int MechCount { get; private set; }

        /// <summary>
        /// The card can be dragged when a complete chassis is stored, or once all parts are held (a mech can be built
        /// from them).
        /// </summary>
        public void SetData(IMechLabDropTarget dropParent, ChassisDef chassisDef, DataManager dataManager, int partsCount, int partsMax, int mechCount)
        {
            PartsCount = partsCount;
            PartsMax = partsMax;
            MechCount = mechCount;
            SetData(dropParent, dataManager, -1, chassisDef, false, mechCount > 0 || partsMax > 0 && partsCount >= partsMax);
            if (partsText != null)
            {
                partsText.SetText("{0} / {1}", partsCount, partsMax);
            }
            if (mechCountText != null)
            {
                mechCountText.SetText("{0}", mechCount);
            }
            if (mechCountObj != null)
            {
                mechCountObj.SetActive(mechCount > 0);
            }
        }
    }
}
