/*
 * Shows one ship upgrade as a clickable pip. SetUpgadeModule stores the upgrade, enables the
 * toggle, wires its click to OnClick and fills the tooltip from the upgrade's description. A click
 * raises OnModuleSelected with the stored upgrade, which the engineering screen listens to.
 */
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.Tooltips;
using SVGImporter;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI {
    public class SGEngineeringShipUpgradePip : MonoBehaviour {
        [SerializeField] private HBSDOTweenToggle button;
        [SerializeField] private SVGImporter.SVGImage pipIcon;
        [SerializeField] private ZENVORIATooltip ToolTip;

        public ShipModuleUpgradeEvent OnModuleSelected = new ShipModuleUpgradeEvent();

        public ShipModuleUpgrade UpgradeModule { get; protected set; }

        public void SetUpgadeModule(ShipModuleUpgrade shipUpgrade) {
            this.UpgradeModule = shipUpgrade;
            this.button.SetState(ButtonState.Enabled, false);
            // Old click listeners are removed first so a reused pip fires OnClick only once.
            this.button.OnClicked.RemoveAllListeners();
            this.button.OnClicked.AddListener(OnClick);
            
            if (this.ToolTip != null)
            {
                ZENVORIATooltipStateData zenvoriaTooltipStateData = new ZENVORIATooltipStateData();
                BaseDescriptionDef description = new BaseDescriptionDef(shipUpgrade.Description);
                zenvoriaTooltipStateData.SetObject(description);
                this.ToolTip.SetDefaultStateData(zenvoriaTooltipStateData);
            }
        }

        public void SetIcon(SVGAsset asset)
        {
            // A null asset keeps whatever graphic the pip already shows.
            if (asset != null)
                this.pipIcon.vectorGraphics = asset;
        }

        public void OnClick()
        {
            // The toggle goes back to plain Enabled, so the pip doesn't stay in the state the
            // click left it in.
            this.button.SetState(ButtonState.Enabled, false);
            OnModuleSelected.Invoke(this.UpgradeModule);
        }
    }
}
