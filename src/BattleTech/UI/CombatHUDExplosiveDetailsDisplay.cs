/*
 * Shows one icon each for the stability, heat and direct damage that an exploding building would
 * deal, for whichever building is set as DisplayedBuilding. Assigning a different building
 * triggers RefreshInfo, which turns each icon on only when the building's explode settings give
 * that damage type a value above zero.
 */
using ZENVORIA;
using Localize;
using UnityEngine;
using BattleTech.Save;

namespace BattleTech.UI
{
    public class CombatHUDExplosiveDetailsDisplay : MonoBehaviour
    {
        private CombatHUD HUD { get; set; }

        [SerializeField]
        public TMProWrapper.LocalizableText ExplosiveWarningText;

        public GameObject stabilityDamageObj;
        public GameObject heatDamageObj;
        public GameObject damageDamageObj;

        private ExplodeBuildingSettings explodeSettings;
        private Building displayedBuilding;
        public Building DisplayedBuilding
        {
            get { return displayedBuilding; }
            set
            {
                // Assigning the building already shown does not refresh; call RefreshInfo directly
                // to redraw it.
                if (displayedBuilding != value)
                {
                    displayedBuilding = value;
                    RefreshInfo();
                }
            }
        }

        public void Init(CombatHUD HUD)
        {
            // Stores the HUD reference.
            this.HUD = HUD;
        }

        public void RefreshInfo()
        {
            if (displayedBuilding != null)
            {
                if (displayedBuilding.IsExplodingBuilding())
                {
                    explodeSettings = displayedBuilding.GetExplodeBuildingSettings();
                    if (explodeSettings != null)
                    {
                        // Each icon is set on its own: damage 30, heat 0 and stability 10 show the
                        // damage and stability icons only.
                        if (explodeSettings.stabilityDamage > 0)
                        {
                            stabilityDamageObj.SetActive(true);
                        }
                        else
                        {
                            stabilityDamageObj.SetActive(false);
                        }

                        if (explodeSettings.damage > 0)
                        {
                            damageDamageObj.SetActive(true);
                        }
                        else
                        {
                            damageDamageObj.SetActive(false);
                        }

                        if (explodeSettings.heatDamage > 0)
                        {
                            heatDamageObj.SetActive(true);
                        }
                        else
                        {
                            heatDamageObj.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                // With no building, all three icons are hidden.
                heatDamageObj.SetActive(false);
                damageDamageObj.SetActive(false);
                stabilityDamageObj.SetActive(false);
            }
        }
    }
}
