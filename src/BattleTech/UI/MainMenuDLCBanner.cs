/*
 * Fills the main menu DLC banner with one status row for each of three content packs. InitWidget
 * runs the three checks in turn. Each check asks the data manager's content pack index whether a
 * fixed pack id is owned, then shows a gold "Installed" or a white "Available Now" label.
 * Ownership is read again on every call, so calling InitWidget again refreshes all three rows.
 */
using BattleTech;
using BattleTech.Data;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    public class MainMenuDLCBanner : UnityEngine.MonoBehaviour
    {
        [UnityEngine.SerializeField]
        private HBSDOTweenButton SeasonPassButton;

        [UnityEngine.SerializeField]
        private UIColorRefTracker DLC1StatusColor;

        [UnityEngine.SerializeField]
        private LocalizableText DLC1StatusText;

        [UnityEngine.SerializeField]
        private UIColorRefTracker DLC2StatusColor;

        [UnityEngine.SerializeField]
        private LocalizableText DLC2StatusText;

        [UnityEngine.SerializeField]
        private UIColorRefTracker DLC3StatusColor;

        [UnityEngine.SerializeField]
        private LocalizableText DLC3StatusText;

        public void InitWidget()
        {
            InitDLC1();
            InitDLC2();
            InitDLC3();
        }

        private void InitDLC1() {
            // The pack id "flashpoint" drives only the first row; the second and third rows use
            // "urbanwarfare" and "heavymetal" in the same pattern.
            if (UnityGameInstance.BattleTechGame.DataManager.ContentPackIndex.IsContentPackOwned("flashpoint", true))
            {
                DLC1StatusColor.SetUIColor(UIColor.Gold);
                DLC1StatusText.SetText("Installed");
            }
            else
            {
                DLC1StatusColor.SetUIColor(UIColor.White);
                DLC1StatusText.SetText("Available Now");
            }
        }
        private void InitDLC2() {
            if (UnityGameInstance.BattleTechGame.DataManager.ContentPackIndex.IsContentPackOwned("urbanwarfare", true))
            {
                DLC2StatusColor.SetUIColor(UIColor.Gold);
                DLC2StatusText.SetText("Installed");
            }
            else
            {
                DLC2StatusColor.SetUIColor(UIColor.White);
                DLC2StatusText.SetText("Available Now");
            }
        }
        private void InitDLC3() {
            if (UnityGameInstance.BattleTechGame.DataManager.ContentPackIndex.IsContentPackOwned("heavymetal", true))
            {
                DLC3StatusColor.SetUIColor(UIColor.Gold);
                DLC3StatusText.SetText("Installed");
            }
            else
            {
                DLC3StatusColor.SetUIColor(UIColor.White);
                DLC3StatusText.SetText("Available Now");
            }
        }

    }
}
