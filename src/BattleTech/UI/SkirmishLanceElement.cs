/*
 * Shows one lance as a selectable row. SetData stores the owning skirmish mech bay panel and a
 * LanceDef, then fills in the name, cost, stock/custom icons and frame tint, or blanks them all
 * for a null lance. A click passes the stored lance to the panel's SelectLance, so SetData must
 * run before any click.
 */
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using Localize;
using Newtonsoft.Json;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ZENVORIA;

namespace BattleTech.UI {
    public class SkirmishLanceElement : MonoBehaviour {

        [SerializeField] private TMProWrapper.LocalizableText lanceName;
        [SerializeField] private GameObject stockLanceIconObj;
        [SerializeField] private GameObject customLanceIconObj;
        [SerializeField] private TMProWrapper.LocalizableText lanceValueText;
        [SerializeField] private UIColorRefTracker[] frameColors;
        [SerializeField] public ZENVORIAToggle toggleObj;


        public LanceDef lance;

        private SkirmishMechBayPanel skirmishMechBay;
        
        public bool Equals(LanceDef lanceDef)
        {
            return lance.Equals(lanceDef);
        }

        public void SetData(SkirmishMechBayPanel skirmishMechBay, LanceDef lance)
        {
            this.skirmishMechBay = skirmishMechBay;

            this.lance = lance;
            if (lance != null) {
                this.lanceName.SetText(lance.Description.Name);
                // Each comma right before the decimal point divides by 1000, so a cost of 1250000
                // formats as 1.25 and shows as ¢1.25M.
                this.lanceValueText.SetText("{0}{1}M", '\u00a2', lance.Description.Cost.ToString("0,,.00"));

                // The two flags are checked separately, so both icons or neither can show, and the
                // frame tint depends only on the custom tag.
                bool isCustomLance = lance.LanceTags.Contains("lance_type_custom");
                bool isStockLance = MechValidationRules.LanceHasStockMechs(lance);

                this.stockLanceIconObj.SetActive(isStockLance);
                this.customLanceIconObj.SetActive(isCustomLance);

                SetFrameColors(isCustomLance ? UIColor.Green : UIColor.Red);
            } else {
                // A null lance leaves the row as a placeholder with a dashed cost, no icons and a
                // white frame.
                lanceName.SetText("");
                lanceValueText.SetText("{0} --M", '\u00a2');
                stockLanceIconObj.SetActive(false);
                customLanceIconObj.SetActive(false);
                SetFrameColors(UIColor.White);
            }
        }

        public void OnClicked() {
            skirmishMechBay.SelectLance(lance);
        }

        private void SetFrameColors(UIColor color) {
            foreach(UIColorRefTracker tracker in frameColors) { tracker.SetUIColor(color); }
        }
    }
}
