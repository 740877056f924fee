/*
 * Fills a mech image, pilot callsign and pilot portrait from the given defs through the data
 * manager's sprite cache, and shows an overlay when the pilot is incapacitated.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Localize;
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    public class LanceMechPilotPortraits : MonoBehaviour
    {
        #pragma warning disable 0649
        [SerializeField] Image mechImage;
        [SerializeField] TMProWrapper.LocalizableText pilotCallsign;
        [SerializeField] Image pilotImage;
        [SerializeField] Image pilotDeadOverlay;
        #pragma warning restore 0649

        public void Init(MechDef mechDef, PilotDef pilotDef, DataManager dm)
        {
            mechImage.sprite = dm.SpriteCache.GetSprite(mechDef.Chassis.Description.Icon);
            pilotCallsign.SetText(pilotDef.Description.DisplayName);
            pilotImage.sprite = dm.SpriteCache.GetSprite(pilotDef.Description.Icon);
            pilotDeadOverlay.enabled = pilotDef.Incapacitated;
        }

        /// <summary>
        /// Drops the sprite references when the object is destroyed.
        /// </summary>
        void OnDestroy()
        {
            mechImage.sprite = null;
            pilotImage.sprite = null;
        }
    }
}
