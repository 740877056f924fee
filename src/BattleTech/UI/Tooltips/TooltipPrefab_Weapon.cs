/*
 * Fills a weapon tooltip from a WeaponDef: type, maker, name, model, tonnage, slots, cost, damage
 * and stability per shot, heat and structure damage, heat generated, a range class from component
 * tags, range distances, bonuses, flavor text, owned quantity and an icon. Null returns false, and
 * other data is cast to WeaponDef. SetIcon picks the icon, preferring an SVG asset over a sprite
 * of the same name, and falls back to a fixed default name. DisableIcon hides both image
 * components first so that only the one SetIcon enables stays visible.
 */
using System;
using BattleTech;
using BattleTech.Data;
using UnityEngine;
using Localize;
using UnityEngine.UI;
using ZENVORIA.Collections;
using TMPro;

namespace BattleTech.UI.Tooltips
{
    public class TooltipPrefab_Weapon : TooltipPrefab
    {
        //Icon of the weapon
        private const string DEFAULT_ICON_NAME = "uixTxrIcon_atlas";

        [SerializeField]
	    private SVGImporter.SVGImage svgImageComponent;
        [SerializeField]
	    private UnityEngine.UI.Image imageComponent;

        //Weapon type
        [SerializeField]
	    private TMProWrapper.LocalizableText type;
        
        //Manufacturer and Name
        [SerializeField]
	    private TMProWrapper.LocalizableText manufacturer;
        [SerializeField]
	    private TMProWrapper.LocalizableText weaponName;
        [SerializeField]
	    private TMProWrapper.LocalizableText model;
        
        // Tonage value
        [SerializeField]
	    private TMProWrapper.LocalizableText tonnage;
        
        // Slots
        [SerializeField]
	    private TMProWrapper.LocalizableText slots;

        //CBill Valkue
        [SerializeField]
	    private TMProWrapper.LocalizableText value;

        //Damage
        [SerializeField]
	    private TMProWrapper.LocalizableText damage;
        // Heat damage
        [SerializeField]
	    private TMProWrapper.LocalizableText heatDamage;

        // Instability force
        [SerializeField]
	    private TMProWrapper.LocalizableText stability;

        // Heat Generation
        [SerializeField]
	    private TMProWrapper.LocalizableText heat;
        // Bonus Effect
        [SerializeField]
	    private TMProWrapper.LocalizableText bonus;

        // Ranges
        [SerializeField]
	    private TMProWrapper.LocalizableText rangeType;
        [SerializeField]
	    private TMProWrapper.LocalizableText rangeMin;
        [SerializeField]
	    private TMProWrapper.LocalizableText rangeMax;
        [SerializeField]
	    private TMProWrapper.LocalizableText rangeOptimal;

        // Flavor text
        [SerializeField]
	    private TMProWrapper.LocalizableText body;
	    [SerializeField]
	    private RectTransform bodyTextRect;
        [SerializeField]
	    private RectTransform contentRect;
        
        //Quantity
        [SerializeField]
	    private TMProWrapper.LocalizableText quantity;

        public override bool SetData(object data)
        {
            
            if (data == null)
            {
                return false;
            }
            else
            {
                WeaponDef displayedItem = (WeaponDef)data;


                type.SetText(displayedItem.Type.ToString());              

                manufacturer.SetText("( {0} )", displayedItem.Description.Manufacturer);  
                weaponName.SetText(displayedItem.Description.UIName);
                model.SetText("( {0} )", displayedItem.Description.Model);

                tonnage.SetText(displayedItem.Tonnage.ToString());

                slots.SetText(displayedItem.InventorySize.ToString());

                value.SetText( SimGameState.GetCBillString(displayedItem.Description.Cost));

                // Multi-shot weapons show per-shot figures with the shot count, so Damage 5 with 4
                // shots gives "5 ( x4 )"; stability gets the same suffix.
                if (displayedItem.ShotsWhenFired > 1)
                {
                    damage.SetText(displayedItem.Damage.ToString() + " ( x" + displayedItem.ShotsWhenFired.ToString() + " )");
                    stability.SetText(displayedItem.Instability.ToString() + " ( x" + displayedItem.ShotsWhenFired.ToString() + " )");
                }
                else
                {
                    damage.SetText(displayedItem.Damage.ToString());
                    stability.SetText(displayedItem.Instability.ToString());                           
                }

                // The extra damage line lists whichever of heat and structure damage are positive,
                // so heat 10 with structure 0 gives "( 10 H )". When neither is positive the line
                // is emptied, so a previous weapon's values do not remain.
                if(displayedItem.HeatDamage > 0f || displayedItem.StructureDamage > 0f)
                {                    
                    if(displayedItem.HeatDamage > 0f && displayedItem.StructureDamage > 0f)
                    {
                        heatDamage.SetText("( {0} H, {1} ST )", displayedItem.HeatDamage.ToString(), displayedItem.StructureDamage.ToString()); 
                    } 
                    else if (displayedItem.HeatDamage > 0f)
                    {
                        heatDamage.SetText("( {0} H )", displayedItem.HeatDamage.ToString());
                    }
                    else if (displayedItem.StructureDamage > 0f)
                    {
                        heatDamage.SetText("( {0} ST )", displayedItem.StructureDamage.ToString());
                    }

                }
                else
                {
                    heatDamage.SetText("");
                }

                heat.SetText( displayedItem.HeatGenerated.ToString());


                // Range tags are checked from Extreme down to Close and the first match wins, so a
                // weapon tagged both range_long and range_close shows Long; a weapon with no range
                // tag shows Unknown.
                TagSet tagSet = new TagSet(displayedItem.ComponentTags);



                //Range information
                if (tagSet.Contains("range_extreme"))
                {
                    rangeType.SetText("Extreme");
                }
                else if (tagSet.Contains("range_very-long"))
                {
                    rangeType.SetText("Very Long");
                }
                else if (tagSet.Contains("range_long"))
                {
                    rangeType.SetText("Long");
                }
                else if (tagSet.Contains("range_standard"))
                {
                    rangeType.SetText("Standard");
                }
                else if (tagSet.Contains("range_close"))
                {
                    rangeType.SetText("Close");
                }
                else
                {
                    rangeType.SetText("Unknown");
                }

                // Min, optimal and max are written separately, and the optimal text carries a
                // trailing slash that separates it from max.
                rangeMin.SetText("Min {0}m",displayedItem.MinRange.ToString());
                rangeOptimal.SetText("Optimal {0}m /", displayedItem.MediumRange.ToString());
                rangeMax.SetText("Max {0}m", displayedItem.MaxRange.ToString());

                // A positive minimum range also gives the optimal text a leading slash, so min 90
                // and medium 270 produce "/  Optimal 270m /".
                if (displayedItem.MinRange > 0)
                {
                    rangeOptimal.SetText(String.Format("/  {0}", rangeOptimal.text));
                }

                //Bonus Effect
                if(string.IsNullOrEmpty(displayedItem.BonusValueA) && string.IsNullOrEmpty(displayedItem.BonusValueB))
                {
                    bonus.SetText("-");
                }
                else if(!string.IsNullOrEmpty(displayedItem.BonusValueA) && string.IsNullOrEmpty(displayedItem.BonusValueB))
                {
                    bonus.SetText(displayedItem.BonusValueA);
                }
                else if (string.IsNullOrEmpty(displayedItem.BonusValueA) && !string.IsNullOrEmpty(displayedItem.BonusValueB))
                {
                    bonus.SetText(displayedItem.BonusValueB);
                }
                else
                {
                    bonus.SetText(new Localize.Text("{0}, {1}", displayedItem.BonusValueA, displayedItem.BonusValueB));
                }

                //Flavor text
                body.SetText(displayedItem.Description.Details);


                //Quantity
                SimGameState simState = UnityGameInstance.BattleTechGame.Simulation;
                // Without a simulation state there is no inventory, so the quantity reads
                // INFINITE; otherwise only undamaged copies matching the weapon's runtime type are
                // counted.
                if (simState != null)
                {
                    int mechCount = simState.GetItemCount(displayedItem.Description.Id, displayedItem.GetType(), SimGameState.ItemCountType.UNDAMAGED_ONLY);

                    quantity.SetText(mechCount.ToString());
                }
                else
                {
                    quantity.SetText("INFINITE");
                }


                //Icon
                DisableIcon();
                string targetIconPath = displayedItem.Description.Icon;


                
                // When the description's icon cannot be shown the default name is tried; its
                // result is not checked, so if both fail, both images stay hidden.
                if (!SetIcon(targetIconPath))
                {
                    //Use the default icon
                    SetIcon(DEFAULT_ICON_NAME);
                }

                return true;
            }

        }

        /// <summary>
        /// Returns false for a null or empty name, or when there is neither an SVG asset with an
        /// SVG component nor a sprite with an image component. Both caches are queried; finding
        /// both only logs an error and the SVG wins, while a found SVG with no SVG component falls
        /// through to the sprite.
        /// </summary>
        private bool SetIcon(string icon)
        {
            if (string.IsNullOrEmpty(icon))
            {
                return false;
            }
            DataManager dataManager = UnityGameInstance.BattleTechGame.DataManager;


            SVGImporter.SVGAsset svgAsset = dataManager.SVGCache.GetAsset(icon);
            Sprite sprite = dataManager.SpriteCache.GetSprite(icon);

            if (svgAsset != null && sprite != null)
            {
                Debug.LogError($"TooltipPrefab_Generic found a SVGAsset and Sprite using icon {icon} to find a resource to use. Which one should be used? Currently, SVGAsset trumps Sprite.");
            }

            if (svgAsset != null && svgImageComponent != null)
            {
                svgImageComponent.enabled = true;
                svgImageComponent.vectorGraphics = svgAsset;
            }
            else if(sprite != null && imageComponent != null)
            {
                imageComponent.enabled = true;
                imageComponent.sprite = sprite;
            }
            else
            {
                Debug.LogError($"TooltipPrefab_Generic was unable to display icon {icon}. Found SVG Asset? {svgAsset != null}. Found Sprite? {sprite != null}");
        
                return false;
            }
            return true;
        }

        public override void ForceRebuild()
        {

            // Rebuilds the body text and content layouts immediately, so the manager's per-frame
            // rebuilds measure the text just set.
            LayoutRebuilder.ForceRebuildLayoutImmediate(bodyTextRect);
            LayoutRebuilder.ForceRebuildLayoutImmediate(contentRect);

            base.ForceRebuild();
        }

        private void DisableIcon() {
            if (svgImageComponent != null) {
                svgImageComponent.enabled = false;
            }

            if (imageComponent != null) {
                imageComponent.enabled = false;
            }
        }
    }
}
