/*
 * Shows a team's logo in one of two ways. If this object has a RawImage, it gets the team's
 * heraldry texture, or the HUD default when there is none. Otherwise the SVG image gets one of two
 * logos from the look-and-color constants, chosen by team GUID. Init must run first: it stores the
 * HUD, looks up the RawImage and hides both images. Setting DisplayedTeam to a different team
 * triggers RefreshInfo.
 */
using BattleTech.Rendering;
using SVGImporter;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class CombatHUDTeamLogoDisplay : MonoBehaviour
    {
        public SVGImage TeamLogo;

        private CombatHUD HUD { get; set; }
        private RawImage TeamLogoImage;

        private Team displayedTeam;

        public Team DisplayedTeam
        {
            get { return displayedTeam; }
            set
            {
                // Setting the same team again does nothing, so changes inside the team need a
                // direct call to RefreshInfo.
                if(displayedTeam == value)
                {
                   return;
                }
                displayedTeam = value;
                RefreshInfo();
            }
        }

        public void Init(CombatHUD HUD)
        {
            this.HUD = HUD;
            TeamLogoImage = GetComponent<RawImage>();
            DisableImages();
        }

        private void DisableImages()
        {
            if (TeamLogoImage != null)
            {
                TeamLogoImage.enabled = false;
            }

            if (TeamLogo != null)
            {
                TeamLogo.enabled = false;
            }
        }

        public void RefreshInfo()
        {
            // A null team or blank heraldry hides both images. A null HeraldryDef does not count
            // as blank and still shows the default texture.
            if (displayedTeam == null || (displayedTeam.HeraldryDef != null && displayedTeam.HeraldryDef.IsHeraldryDefBlank))
            {
                DisableImages();
                return;
            }

            if (TeamLogoImage != null)
            {
                TeamLogoImage.enabled = true;
                if (displayedTeam.HeraldryDef != null && displayedTeam.HeraldryDef.TextureLogo != null)
                {
                    TeamLogoImage.texture = displayedTeam.HeraldryDef.TextureLogo;
                }
                else
                {
                    TeamLogoImage.texture = HUD.defaultHeraldry;
                }
            }
            else
            {
                TeamLogo.enabled = true;
                // Two fixed team GUIDs get Player1Logo; every other team gets Player2Logo.
                if(displayedTeam.GUID == "bf40fd39-ccf9-47c4-94a6-061809681140" || displayedTeam.GUID == "9ed02e70-beff-4131-952e-49d366e2f7cc")
                {
                    TeamLogo.vectorGraphics = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.Player1Logo;
                }
                else
                {
                    TeamLogo.vectorGraphics = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.Player2Logo;
                }
            }
        }
    }


}
