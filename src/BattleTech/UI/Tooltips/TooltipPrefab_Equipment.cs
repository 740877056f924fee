/*
 * Fills an equipment tooltip from a MechComponentDef: maker, name, model, tonnage, slots, cost,
 * bonuses, details, owned quantity and a vector icon. Null data returns false; other data is cast,
 * so a non-component type throws. ForceRebuild lays out the body text before the base rebuild.
 * GetComponentType turns the component's enum value into the type-name string that the item count
 * query takes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI.Tooltips
{
    public class TooltipPrefab_Equipment : TooltipPrefab
    {
        // Type of item
        [SerializeField]
	    private TMProWrapper.LocalizableText typeText;
        
        //Manufacturer and Name
        [SerializeField]
	    private TMProWrapper.LocalizableText manufacturerText;
        [SerializeField]
	    private TMProWrapper.LocalizableText nameText;
        [SerializeField]
	    private TMProWrapper.LocalizableText modelText;
        
        // Tonage value
        [SerializeField]
	    private TMProWrapper.LocalizableText tonnageText;
        
        // Slots
        [SerializeField]
	    private TMProWrapper.LocalizableText slotsText;
        [SerializeField]
	    private TMProWrapper.LocalizableText valueText;
        [SerializeField]
	    private TMProWrapper.LocalizableText bonusesText;
        [SerializeField]
	    private TMProWrapper.LocalizableText detailText;
        [SerializeField]
	    private RectTransform bodyTextRect;
        [SerializeField]
	    private TMProWrapper.LocalizableText quantity;
        
        //Right Hand Side picture
        [SerializeField]
	    private UnityEngine.UI.Image PNGImage;
        [SerializeField]
        private SVGImporter.SVGImage SVGImage;
        private const float BaseTextCushion = 100f;

        public override bool SetData(object data)
        {

            if (data == null)
            {
                return false;
                
            }
            else
            {
                MechComponentDef displayedItem = (MechComponentDef) data;


                manufacturerText.SetText(displayedItem.Description.Manufacturer);
                nameText.SetText(displayedItem.Description.UIName);
                modelText.SetText(displayedItem.Description.Model);
                tonnageText.SetText(displayedItem.Tonnage.ToString());
                slotsText.SetText(displayedItem.InventorySize.ToString());
                valueText.SetText(SimGameState.GetCBillString(displayedItem.Description.Cost));

                // A dash appears only when both bonus values are empty; otherwise both are joined
                // with a space, so a single empty value leaves a leading or trailing space.
                if (string.IsNullOrEmpty(displayedItem.BonusValueA) && string.IsNullOrEmpty(displayedItem.BonusValueB))
                {
                    bonusesText.SetText("-");
                }
                else
                {
                    bonusesText.SetText("{0} {1}", displayedItem.BonusValueA, displayedItem.BonusValueB);
                }
                
                detailText.SetText(displayedItem.Description.Details);
                // Marks the detail text dirty so that the new text is laid out and redrawn.
                detailText.SetAllDirty();

                SimGameState simState = UnityGameInstance.BattleTechGame.Simulation;
                // Without a simulation state there is no inventory to count, so the quantity reads
                // INFINITE; with one, only undamaged copies are counted.
                if (simState != null)
                {
                    int mechCount = simState.GetItemCount(displayedItem.Description.Id, GetComponentType(displayedItem), SimGameState.ItemCountType.UNDAMAGED_ONLY);

                    quantity.SetText(mechCount.ToString());
                }
                else
                {
                    quantity.SetText("INFINITE");
                }

                if (PNGImage != null)
                {
                    // Equipment icons come only from the SVG cache, so the PNG image is hidden.
                    PNGImage.enabled = false;
                }
                
                if (this.SVGImage != null)             
                {
	                this.SVGImage.vectorGraphics = UnityGameInstance.BattleTechGame.DataManager.SVGCache.GetAsset(displayedItem.Description.Icon);
                }
            }
            return true;
        }      

        /// <summary>
        /// Builds the type name from the enum value: Special gives SpecialComponentDef, MechPart
        /// maps to MechComponentDef, and any other value X becomes XDef.
        /// </summary>
        private string GetComponentType(MechComponentDef def)
        {
            string defNameBase = def.ComponentType.ToString();
            string defName;
            if (def.ComponentType == ComponentType.Special)
            {
                defName = string.Format("{0}{1}", defNameBase, "ComponentDef");
            }
            else if (def.ComponentType == ComponentType.MechPart)
            {
                defName = "MechComponentDef";
            }
            else
            {
                defName = string.Format("{0}{1}", defNameBase, "Def");
            }
            return defName;
        }

        public override void ForceRebuild()
        {
            // Rebuilds the body text layout immediately, before the base rebuild, so sizes reflect
            // the text just set; the manager calls this every frame until the tooltip shows.
            LayoutRebuilder.ForceRebuildLayoutImmediate(bodyTextRect);

            base.ForceRebuild();
        }

        public override void ResizeViewport() {
         
        }
    }
}
