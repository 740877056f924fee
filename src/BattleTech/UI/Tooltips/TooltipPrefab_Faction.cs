/*
 * Fills a tooltip from a faction definition. SetData resets leftover state, then fills the header
 * and body and shows the faction's icon. When a simulation is running, it also shows the faction's
 * enemies and a notice for allied or enemy standing. Icons come from the data manager's SVG and
 * sprite caches, each drawn by its own image component, and only one is enabled at a time; Start
 * hides both until data arrives.
 */
using SVGImporter;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI.Tooltips
{
    public class TooltipPrefab_Faction : TooltipPrefab
    {
        const string DEFAULT_ICON_NAME = "uixTxrIcon_atlas";

        [SerializeField]
        private LocalizableText header;
        [SerializeField]
        private LocalizableText body;
        [SerializeField]
        private SVGImage svgImageComponent;
        [SerializeField]
        private Image imageComponent;
        [SerializeField]
        private SGFactionRelationshipDisplay factionEnemyRelationships;
        [SerializeField]
        private GameObject factionObject;
        [SerializeField]
        private LocalizableText enemyAllyNotice;
        [SerializeField]
        private UIColorRefTracker enemyAllyColorControl;

        public void Start()
        {
            base.Start();

            if (header == null || body == null)
            {
                Debug.LogError("Tooltip_Faction is missing a header and body textbox, please add them in the inspector");
            }

            if (svgImageComponent == null)
            {
                Debug.LogError("TooltipPrefab_Faction is missing SVG Image. Please add them in the inspector");
            }
            else
            {
                //initial state is no icon
                svgImageComponent.enabled = false;
            }

            if (imageComponent == null)
            {
                Debug.LogError("TooltipPrefab_Faction is missing Image. Please add them in the inspector");
                return;
            }
            else
            {
                //initial state is no icon
                imageComponent.enabled = false;
            }
        }

        public override bool SetData(object data)
        {
            //Trying to prevent issues with TMP retaining information
            body.textInfo.Clear();
            // The notice is hidden before the cast, so it stays hidden when data is null.
            enemyAllyNotice.gameObject.SetActive(false);

            // data must be a FactionDef or null; null returns false after that reset and leaves
            // the rest of the tooltip as it was.
            var castData = (FactionDef)data;
            if (castData == null)
            {
                return false;
            }

            // Both icon components are disabled first, so an icon from the previous faction never
            // stays visible alongside the new one.
            DisableIcon();

            header.SetText(castData.Name);
            body.SetText(castData.Description);

            string icon = castData.icon;

            // Marks the body for a layout and mesh rebuild after its text changes.
            body.SetLayoutDirty();
            body.SetVerticesDirty();

            // Falls back to the default atlas icon when the faction's icon is empty or can't be
            // shown; if that also fails, no icon is displayed.
            if (!SetIcon(icon))
            {
                SetIcon(TooltipPrefab_Faction.DEFAULT_ICON_NAME);
            }

            var simState = UnityGameInstance.BattleTechGame.Simulation;
            // Without a simulation, the enemies panel keeps its active state from the previous
            // call and no standing notice is shown.
            if (simState != null)
            {
                // The panel shows only when the faction lists enemies and the relationship display
                // is assigned.
                if (castData.Enemies.Length > 0 && factionEnemyRelationships != null)
                {
                    factionObject.gameObject.SetActive(true);
                    factionEnemyRelationships.Init(simState);
                    factionEnemyRelationships.DisplayEnemiesOfFaction(castData.FactionValue);
                }
                else
                {
                    factionObject.gameObject.SetActive(false);
                }

                // Ally is checked first, so a faction that counts as both shows the green ally
                // notice.
                if (simState.IsFactionAlly(castData.FactionValue))
                {
                    enemyAllyNotice.gameObject.SetActive(true);
                    enemyAllyNotice.SetText("You are allied with this faction and can't fall below 0 reputation");
                    enemyAllyColorControl.SetUIColor(UIColor.Green);
                }
                else if (simState.IsFactionEnemy(castData.FactionValue))
                {
                    enemyAllyNotice.gameObject.SetActive(true);
                    enemyAllyNotice.SetText("You are enemies with this faction and can't go above 0 reputation");
                    enemyAllyColorControl.SetUIColor(UIColor.Orange);
                }
                else
                {
                    enemyAllyNotice.gameObject.SetActive(false);
                }
            }

            return true;
        }

        private bool SetIcon(string icon)
        {
            if (string.IsNullOrEmpty(icon))
            {
                return false;
            }

            var dataManager = UnityGameInstance.BattleTechGame.DataManager;
            var newSVGAsset = dataManager.SVGCache.GetAsset(icon);
            var newSprite = dataManager.SpriteCache.GetSprite(icon);

            // Finding both is only logged; the SVG is still used.
            if (newSVGAsset != null && newSprite != null)
            {
                Debug.LogError($"TooltipPrefab_Faction found a SVGAsset and Sprite using icon {icon} to find a resource to use. Which one should be used? Currently, SVGAsset trumps Sprite.");
            }

            // If a component is missing, the code moves on to the other kind, so a found SVG with
            // no SVG component can still fall through to the sprite.
            if (newSVGAsset != null && svgImageComponent != null)
            {
                svgImageComponent.enabled = true;
                svgImageComponent.vectorGraphics = newSVGAsset;
            }
            else if (newSprite != null && imageComponent != null)
            {
                imageComponent.enabled = true;
                imageComponent.sprite = newSprite;
            }
            else
            {
                Debug.LogError($"TooltipPrefab_Faction was unable to display icon {icon}. Found SVG Asset? {newSVGAsset != null}. Found Sprite? {newSprite != null}");

                // Returns false so SetData can try the default icon.
                return false;
            }

            return true;
        }

        private void DisableIcon()
        {
            if (svgImageComponent != null)
            {
                svgImageComponent.enabled = false;
            }

            if (imageComponent != null)
            {
                imageComponent.enabled = false;
            }

        }
    }
}
