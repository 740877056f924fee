/*
 * Shows one mech entry in the lance screens. It displays chassis and variant names, weight class
 * and tonnage, a cost in millions coloured against a budget, a portrait, and jump-jet and
 * favourite markers. Init first resets every field to the empty-slot placeholder and fills them
 * only when a MechDef is given. SetRandomOverlay masks the entry, and restores it by running Init
 * again with the stored arguments. Hovering asks the LanceConfigurator for details when the slot
 * is in a selection list. A click hands the slot itself to the callback given at Init.
 */
using UnityEngine;
using BattleTech.UI.TMProWrapper;
using UnityEngine.UI;
using SVGImporter;

namespace BattleTech.UI
{
    public class LanceMechSlot : MonoBehaviour, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler, UnityEngine.EventSystems.IPointerClickHandler
    {
        public const string RANDOM_MECH_SPRITE = "random_mech_portrait";

        [SerializeField] LocalizableText mechChassis;   // display name for the chassis
        [SerializeField] LocalizableText mechNickname;  
        [SerializeField] LocalizableText mechVariant;
        [SerializeField] LocalizableText mechWeight;    // tonnage by weight class
        [SerializeField] LocalizableText mechValueHeader;  // eg "C-BILL Value"
        [SerializeField] LocalizableText mechValue;  // eg "25.8M"
        [SerializeField] UIColorRefTracker mechValueColor;

        [SerializeField] Image mechImage;
        [SerializeField] GameObject jumpjetIcon;
        [SerializeField] GameObject favoriteIcon;

        [SerializeField] GameObject selectedFrame;

        private LanceConfigurator LC;

        private MechDef curMech;
        private bool mechSelected;
        /// <summary>
        /// Set by Init and read by the owning list's favourite comparer.
        /// </summary>
        public bool isFavorite;

        public MechDef Mech
        {
            get
            {
                return this.curMech;
            }
        }

        private OnMechSlotSelected onMechSelectedCB;

        /// <summary>
        /// When false, hovering shows nothing.
        /// </summary>
        private bool inSelectionList;

        /// <summary>
        /// LC is stored even when mechDef is null, because SetRandomOverlay and hovering read it
        /// later.
        /// </summary>
        public void Init(MechDef mechDef, LanceConfigurator LC, int availableCBills, bool inSelectionList, bool isFavorite, OnMechSlotSelected mechCB = null)
        {
            this.LC = LC;
            this.curMech = mechDef;
            this.inSelectionList = inSelectionList;
            this.isFavorite = isFavorite;

            // The favourite icon and the callback are set before the null check, so an empty slot
            // still reports clicks.
            this.favoriteIcon.SetActive(this.isFavorite);

            this.onMechSelectedCB = mechCB;

            this.Clear();

            if (this.curMech == null)
            {
                return;
            }

            this.mechChassis.SetText(this.curMech.Chassis.Description.Name);
            this.mechNickname.SetText(this.curMech.Description.Name);
            this.mechVariant.SetText(this.curMech.Chassis.VariantName);
            WeightClass weightClass = this.curMech.Chassis.weightClass;
            // The weight class name is followed by the tonnage in brackets; for example, a 50-ton
            // chassis ends with " [50]".
            this.mechWeight.SetText(string.Format("{0} [{1}]", weightClass.ToString(), this.curMech.Chassis.Tonnage));
            // Each comma just before the decimal point in "0,,.0M" divides by 1,000, so 25,800,000
            // becomes 25.8M. The format string goes through localisation first.
            this.mechValue.SetText(this.curMech.Description.Cost.ToString(Localize.Strings.T("0,,.0M")));
            
            // A cost equal to the budget still counts as affordable and shows gold.
            if(this.curMech.Description.Cost <= availableCBills)
            {
                mechValueColor.SetUIColor(UIColor.Gold);
            }
            else
            {
                mechValueColor.SetUIColor(UIColor.Red);
            }

            Sprite sprite = LC.dataManager.SpriteCache.GetSprite(this.curMech.Chassis.Description.Icon);
            this.mechImage.sprite = sprite;

            bool hasJumpjets = false;
            // Stops at the first jump jet it finds; an empty inventory leaves the icon off.
            for (int i = 0; i < this.curMech.Inventory.Length; i++)
            {
                if (this.curMech.Inventory[i].ComponentDefType == ComponentType.JumpJet)
                {
                    hasJumpjets = true;
                    break;
                }
            }
            this.jumpjetIcon.SetActive(hasJumpjets);
        }

        /// <summary>
        /// Resets the text, portrait, cost colour and jump-jet icon; it leaves the favourite icon
        /// and the selection frame as they are.
        /// </summary>
        private void Clear()
        {
            this.mechChassis.SetText("NO MECH SELECTED");
            this.mechNickname.SetText("");
            this.mechVariant.SetText("");
            this.mechWeight.SetText("---- [--]");
            this.mechValue.SetText("0.0M");
            mechValueColor.SetUIColor(UIColor.Gold);
            this.mechImage.sprite = null;
            this.jumpjetIcon.SetActive(false);
        }

        /// <summary>
        /// Restoring calls Init with int.MaxValue as the budget, so afterwards the cost always
        /// shows gold, whatever budget the slot was first given.
        /// </summary>
        public void SetRandomOverlay(bool isRandom)
        {
            if(isRandom)
            {
                this.mechChassis.SetText("UNKNOWN MECH");
                this.mechNickname.SetText("----");
                this.mechVariant.SetText("----");
                this.mechWeight.SetText("---- [---]");
                this.mechValue.SetText("???? M");
                mechValueColor.SetUIColor(UIColor.Gold);
                this.jumpjetIcon.SetActive(false);
                Sprite sprite = LC.dataManager.SpriteCache.GetSprite(RANDOM_MECH_SPRITE);
                this.mechImage.sprite = sprite;
            }
            else
            {
                this.Init(this.curMech, this.LC, int.MaxValue, this.inSelectionList, this.isFavorite, this.onMechSelectedCB);
            }
        }

        public void SetMechSelected(bool isSelected)
        {
            this.mechSelected = isSelected;
            this.selectedFrame.SetActive(this.mechSelected);
        }

        /// <summary>
        /// curMech may be null for an empty slot; it is passed on as it is.
        /// </summary>
        public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (this.inSelectionList)
            {
                // show mech details
                LC.ShowMechDetails(this.curMech);
            }
        }

        public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // nop
        }

        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData data)
        {
            OnMechButtonClick();
        }

        /// <summary>
        /// Does nothing when Init was given no callback.
        /// </summary>
        public void OnMechButtonClick()
        {
            // update the selection
            if (this.onMechSelectedCB != null)
            {
                this.onMechSelectedCB(this);
            }
        }

        /// <summary>
        /// Drops the sprite reference when the slot is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            this.mechImage.sprite = null;
        }
    }
}
