/*
 * Fills one row of the contracts list from a Contract: type, name, pay, salvage, expiry, travel
 * state, difficulty, target faction logo, tooltip and reputation icon. Init does all of the
 * filling, then picks an available or unavailable look depending on whether the player meets the
 * contract's reputation requirement. Clicking the row's toggle raises OnContractSelected with the
 * stored contract, and the toggle can be joined to a radio set with the other rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Localize;
using UnityEngine.UI;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using UnityEngine.Events;

namespace BattleTech.UI
{
    public class SGContractsListItem : MonoBehaviour
    {
        //#################### DESTINY ENABLE / DISABLE ########################
        [SerializeField]
        private List<GameObject> enableObjects = new List<GameObject>();

        [SerializeField]
        private List<GameObject> disableObjects = new List<GameObject>();

        [SerializeField]
        private Image factionImage;

        [SerializeField]
        private LocalizableText contractType;

        [SerializeField]
        private LocalizableText contractName;

        [SerializeField]
        private LocalizableText contractMaxPay;

        [SerializeField]
        private LocalizableText contractPay;

        [SerializeField]
        private LocalizableText contractMaxSalvage;

        [SerializeField]
        private LocalizableText contractSalvage;

        // Days remaining if the contract has a set expiration time (travel quests + story planets)
		[SerializeField]
		private LocalizableText contractExpiration;
		
        [SerializeField]
        private GameObject travelIndicator;

        // For story objectives that involve travel, this is shown once the player has reached the contract target system
        [SerializeField]
        private GameObject arrivedAtTravelIndicator;

        // Displays "Arrived".  Note that string might want to be more specific if we ever have another contract that takes place a different system than the target, i.e. "@ Belport Station"
        [SerializeField]
        private LocalizableText arrivedAtTravelText;


        //######################################################################

        [SerializeField]
        private SGDifficultyIndicatorWidget difficulty;

        [SerializeField]
        private SGReputationRatingIcon reputationRating;

		[SerializeField]
		private GameObject expirationElement;


		[SerializeField]
        private HBSDOTweenToggle button;
        public HBSDOTweenToggle Button { get { return button; } }
        public Contract Contract { get; private set; }
        /// <summary>
        /// Raised with this row's contract each time its toggle is clicked.
        /// </summary>
        public ContractEvent OnContractSelected = new ContractEvent();

        private SimGameState simState;
        public void Init(Contract contract, SimGameState sim)
        {
            simState = sim;
            Contract = contract;

            // Init can run again on the same row, so old click listeners are removed before
            // OnClicked is attached.
            button.OnClicked.RemoveAllListeners();
            button.OnClicked.AddListener(OnClicked);
            button.SetState(ButtonState.Enabled, false);

            setFieldText(contractType, string.Format("{0}", Utilities.BeautifyName(contract.Override.ContractTypeValue.FriendlyName)));
            setFieldText(contractName, string.Format("{0}", contract.Override.contractName));
            // Max pay scales the contract's initial value, and actual pay scales the initial value
            // times negotiatedSalary; the first argument is the initial value in both calls.
            setFieldText(contractMaxPay, SimGameState.GetCBillString(simState.GetScaledCBillValue(contract.InitialContractValue, contract.InitialContractValue)));
            setFieldText(contractPay, SimGameState.GetCBillString(simState.GetScaledCBillValue(contract.InitialContractValue, contract.InitialContractValue * contract.Override.negotiatedSalary)));
			
			// The expiry element is optional in the prefab; when present it is shown only for
			// contracts that use expiration, and its text is updated only in that case.
			if (expirationElement != null) {
				expirationElement.SetActive(contract.UsingExpiration);
				if (contract.UsingExpiration) {
					setFieldText(contractExpiration, Strings.T("{0} days", contract.ExpirationTime));
				}
			}

            // Example: a SalvagePotential of 10 and a floor bonus of 2 give a maxSalvage of 12 and
            // a shop share of floor(12 / 4) = 3, shown as "3 / 12".
            int maxSalvage = contract.SalvagePotential + simState.Constants.Finances.ContractFloorSalvageBonus;
            int maxSalvageShop = Mathf.FloorToInt(maxSalvage / 4.0f); //I want the SimGameSum of all these to equal the maxSalvage
            setFieldText(contractMaxSalvage, string.Format("{0} / {1}", maxSalvageShop, maxSalvage));

            // Only the potential is scaled by the negotiated fraction, and the floor bonus is
            // added in full. Example: 0.5 × 10 = 5, plus 2 gives 7, and floor(7 / 4) = 1, shown as
            // "1 / 7".
            int salvage = Mathf.FloorToInt(contract.Override.negotiatedSalvage * contract.SalvagePotential) + simState.Constants.Finances.ContractFloorSalvageBonus;
            int salvageShop = Mathf.FloorToInt(salvage / 4.0f);
            setFieldText(contractSalvage, string.Format("{0} / {1}", salvageShop, salvage));

            // The travel marker shows whenever the contract's target star system is not the object
            // held as the current system.
            bool needsToTravelToContract = (contract.GameContext.GetObject(GameContextObjectTagEnum.TargetStarSystem) as StarSystem) != simState.CurSystem;
            bool isArrivedAtTravelContract = simState.IsContractOurArrivedAtTravelContract(contract);

            travelIndicator.SetActive(needsToTravelToContract);

            if (arrivedAtTravelIndicator != null) {
                arrivedAtTravelIndicator.SetActive(isArrivedAtTravelContract);
                    
                if (arrivedAtTravelText != null) {
                    arrivedAtTravelText.gameObject.SetActive(false); // probably not useful for anything that exists right now
                }
            }
			
            difficulty.SetDifficulty(contract.Override.GetUIDifficulty());
            // The target faction is read from the contract by a fixed team identifier, and it
            // feeds the tooltip, the reputation icon and the logo below.
            FactionValue targetFaction = contract.GetTeamFaction("ecc8d4f2-74b4-465d-adf6-84445e5dfc230");
            if (FactionTooltip != null) {
                FactionDef factionDef = simState.GetFactionDef(targetFaction.Name);
                if (factionDef != null) { 
                    FactionTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(factionDef));
                }
            }

            if (reputationRating != null) {
                reputationRating.InitData(targetFaction, sim, true);
            }

            FactionDef targetFactionDef = sim.GetFactionDef(targetFaction.Name);
            if (targetFactionDef != null) {
                // The logo is replaced only when a faction definition exists; otherwise the sprite
                // from an earlier Init stays.
                factionImage.sprite = targetFactionDef.GetSprite();
            }


            if (simState.ContractUserMeetsReputation(contract)) {
                setMode(ItemMode.Available);
            } else {
                setMode(ItemMode.Unavailable);
            }
        }

        [SerializeField]
        private ZENVORIATooltip FactionTooltip;


        private enum ItemMode { Available, Unavailable }
        private void setMode(ItemMode mode)
        {
            bool showEnabled = mode == ItemMode.Available;

            // Null entries in either list are skipped instead of throwing.
            enableObjects.ForEach(toggledObject => { if (toggledObject != null) { toggledObject.SetActive(showEnabled); } });
            disableObjects.ForEach(toggledObject => { if (toggledObject != null) { toggledObject.SetActive(!showEnabled); } });

            // Unavailable rows also get a disabled toggle state.
            button.SetState(showEnabled ? ButtonState.Enabled : ButtonState.Disabled, false);
        }

        /// <summary>
        /// Every optional text field goes through here, so an unassigned field is skipped without
        /// error.
        /// </summary>
        private void setFieldText(LocalizableText tmp, string text)
        {
            if (tmp != null)
            {
                tmp.SetText(text);
            }
        }

        private void OnClicked()
        {
            OnContractSelected.Invoke(Contract);
        }

        public void AddToRadioSet(ZENVORIARadioSet parentToAddTo)
        {
            button.SetParent(parentToAddTo);
        }

        public void RemoveFromRadioSet(ZENVORIARadioSet parentToRemoveFrom)
        {
            // Detaching sets the parent to null whichever set is passed in.
            button.SetParent(null);
        }

        void OnDestroy()
        {
            // Releases the row's reference to the faction sprite when the row is destroyed.
            factionImage.sprite = null;
        }
    }

    /// <summary>
    /// A concrete subclass of the generic UnityEvent with a Contract argument, used as the type of
    /// OnContractSelected.
    /// </summary>
    public class ContractEvent : UnityEvent<Contract> { }
}
