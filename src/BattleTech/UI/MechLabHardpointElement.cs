using BattleTech.UI.TMProWrapper;
using SVGImporter;
using UnityEngine;

namespace BattleTech.UI
{
    public class MechLabHardpointElement : MonoBehaviour
    {
        [SerializeField]
        private LocalizableText hardpointText;

        [SerializeField]
        private SVGImage hardpointIcon;

        private CanvasGroup thisCanvasGroup;

        private WeaponCategoryValue currentWeaponCategoryValue;

        private void Awake()
        {
            // SetData uses this group, so Awake must have run first.
            if(thisCanvasGroup == null)
            {
                thisCanvasGroup = gameObject.GetComponent<CanvasGroup>();
            }
        }

        public void SetData(WeaponCategoryValue weaponCategoryValue, string text)
        {
            // An empty slot shows "0" and is nearly transparent. The text argument is ignored, and
            // the icon and stored category stay as they were.
            if (weaponCategoryValue == null || weaponCategoryValue.Is_NotSet)
            {
                // set up UI
                hardpointText.SetText("0");

                // we are just going to turn this to a ghost unless it is set when all weapons are removed
                thisCanvasGroup.alpha = 0.05f;
            }
            else
            {
                // set up UI
                thisCanvasGroup.alpha = 1f;

                // dont reprocess this
                if (!weaponCategoryValue.Equals(currentWeaponCategoryValue))
                {
                    // The icon is loaded only when the category differs from the one shown.
                    hardpointIcon.vectorGraphics = weaponCategoryValue.GetIcon();
                }
                currentWeaponCategoryValue = weaponCategoryValue;
                hardpointText.SetText(text);
            }
        }
    }
}
