/*
 * Drives one dropship room navigation toggle and the fixed pool of flyout sub-buttons that appears
 * when the pointer hovers over it. SetupElement wires the button to its list, radio set and sim
 * state, and fills the pool from the serialized menu types and labels.
 * SetStateAccordingToSimDropship then shows or hides the button for the current dropship type and
 * appends extra flyouts, such as Store, Hiring Hall or Alexander, after the prefab ones.
 * flyoutButtonCount is the state these steps share: it counts the filled leading slots, and the
 * hover handlers only touch slots below it.
 */
using System.Collections.Generic;
using BattleTech.UI.TMProWrapper;
using SVGImporter;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech.UI {
    public class SGNavigationButton : HBSDOTweenToggle {
        [Header("------ Button Information ------")]
        [SerializeField]
        private DropshipLocation id;
        [SerializeField]
        private List<DropshipMenuType> flyoutMenuTypes;
        [SerializeField]
        private List<string> flyoutLabels;

        [Header("------ Parts ------")]
        [SerializeField]
        private SVGImage background;
        [SerializeField]
        private SVGImage icon;
        [SerializeField]
        private SVGImage outline;
        [SerializeField]
        private LocalizableText text;

        private SGNavigationList buttonParent;

        [SerializeField]
        private SVGImage flyoutContainer;
        [SerializeField]
        private List<SGNavFlyoutButton> FlyoutButtonList;

        /// <summary>
        /// Number of leading slots holding data; reset to flyoutMenuTypes.Count and raised by one
        /// per AddFlyoutButton.
        /// </summary>
        private int flyoutButtonCount;
        /// <summary>
        /// Null until SetupElement runs, so the reputation and character checks need setup first.
        /// </summary>
        private SimGameState simState;

        public DropshipLocation ID {
            get {
                return id;
            }
        }

        public void SetupElement(SGNavigationList listWidget, ZENVORIARadioSet radioSet, string labelText, SVGAsset Icon, SimGameState simGameState) {
            buttonParent = listWidget;
            SetParent(radioSet);
            // Clearing listeners first keeps repeated setup from registering OnClick more than
            // once.
            OnClicked.RemoveAllListeners();
            OnClicked.AddListener(OnClick);
            text.SetText(labelText);
            icon.vectorGraphics = Icon;
            simState = simGameState;
            ResetFlyoutsToPrefab();
            // The container starts out ignoring raycasts and only catches them while the pointer
            // is over the button.
            flyoutContainer.raycastTarget = false;
        }

        /// <summary>
        /// Example: 2 menu types and 4 slots gives slots 0 and 1 their prefab data, clears slots 2
        /// and 3 to an empty label with INVALID_UNSET, and sets the count to 2, which drops any
        /// flyouts added earlier.
        /// </summary>
        public void ResetFlyoutsToPrefab() {
            flyoutButtonCount = flyoutMenuTypes.Count;
            for (int i = 0; i < FlyoutButtonList.Count; i++) {
                if (i < flyoutButtonCount) {
                    FlyoutButtonList[i].SetData(this, flyoutLabels[i], flyoutMenuTypes[i]);
                } else {
                    FlyoutButtonList[i].SetData(this, "", DropshipMenuType.INVALID_UNSET);
                }
            }
        }

        /// <summary>
        /// Writes into the first free slot: with a count of 2 it fills slot 2 and the count becomes
        /// 3.
        /// </summary>
        public void AddFlyoutButton(string FlyoutLabel, DropshipMenuType FlyoutType) {
            FlyoutButtonList[flyoutButtonCount].SetData(this, FlyoutLabel, FlyoutType);
            flyoutButtonCount++;
        }

        public void OnClick() {
            buttonParent.OnButtonClick(this);
        }

        public void SetStateAccordingToSimDropship(DropshipType shipType) {
            if (shipType == DropshipType.Argo) {
                if (ID == DropshipLocation.SHIP) {
                    text.SetText("Argo");
                    icon.vectorGraphics = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.DropshipRoomArgoIcon;
                    ResetFlyoutsToPrefab();
                    ManageHiringHallFlyout();
                    ManageShopFlyout();
                }

                // True only when every bit set in ID is also set in the mask, so rooms outside the
                // Argo mask are deactivated.
                if ((ID | DropshipLocation.DS_ARGO) == DropshipLocation.DS_ARGO) {
                    gameObject.SetActive(true);
                    SetState(BaseState, true);
                } else {
                    gameObject.SetActive(false);
                }

                // On the Argo every prefab barracks flyout is usable; the Leopard branch allows
                // only Mechwarrior.
                if (ID == DropshipLocation.BARRACKS) {
                    for (int i = 0; i < flyoutMenuTypes.Count; i++) {
                        FlyoutButtonList[i].SetCanUse(true);
                    }
                }

                if (ID == DropshipLocation.CMD_CENTER) {
                    // The list is rebuilt on every call, so Alexander is appended at most once per
                    // refresh.
                    ResetFlyoutsToPrefab();
                    if (simState.GetCharacterStatus(SimGameState.SimGameCharacterType.ALEXANDER)) {
                        AddFlyoutButton("Alexander", DropshipMenuType.Alexander);
                        return;
                    }
                }
            } else if (shipType == DropshipType.Leopard) {
                if (ID == DropshipLocation.SHIP) {
                    text.SetText("Leopard");
                    icon.vectorGraphics = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.DropshipRoomLeopardIcon;
                    ResetFlyoutsToPrefab();
                    ManageHiringHallFlyout();
                    ManageShopFlyout();
                }

                if ((ID | DropshipLocation.DS_LEOPARD) == DropshipLocation.DS_LEOPARD) {
                    gameObject.SetActive(true);
                    SetState(BaseState, false);
                } else {
                    gameObject.SetActive(false);
                }

                if (ID == DropshipLocation.BARRACKS) {
                    for (int i = 0; i < flyoutMenuTypes.Count; i++) {
                        bool canUse = flyoutMenuTypes[i] == DropshipMenuType.Mechwarrior;
                        FlyoutButtonList[i].SetCanUse(canUse);
                    }
                }

                if (ID == DropshipLocation.CMD_CENTER) {
                    ResetFlyoutsToPrefab();
                    if (simState.GetCharacterStatus(SimGameState.SimGameCharacterType.ALEXANDER)) {
                        AddFlyoutButton("Alexander", DropshipMenuType.Alexander);
                    }
                }
            }
        }

        /// <summary>
        /// Deactivates slots from index up to flyoutButtonCount - 1; slots at or past the count are
        /// left alone.
        /// </summary>
        public void HideFlyoutsAfterIndex(int index) {
            for (; index < flyoutButtonCount; index++) {
                FlyoutButtonList[index].gameObject.SetActive(false);
            }
        }

        public void ManageShopFlyout() {
            FactionValue ownerValue = simState.CurSystem.OwnerValue;
            SimGameReputation reputation = simState.GetReputation(ownerValue);
            bool showStore = true;
            // The Store is hidden at LOATHED or any reputation that compares lower.
            if (reputation <= SimGameReputation.LOATHED) {
                showStore = false;
            }

            if (showStore) {
                AddFlyoutButton("Store", DropshipMenuType.Shop);
            }
        }

        public void ManageHiringHallFlyout() {
            FactionValue ownerValue = simState.CurSystem.OwnerValue;
            SimGameReputation reputation = simState.GetReputation(ownerValue);
            bool showHiringHall = true;
            if (reputation <= SimGameReputation.LOATHED) {
                showHiringHall = false;
            } else if (simState.CurSystem.AvailablePilots.Count <= 0) {
                showHiringHall = false;
            }

            if (showHiringHall) {
                AddFlyoutButton("Hiring Hall", DropshipMenuType.HiringHall);
            }
        }

        public override void OnPointerEnter(PointerEventData eventData) {
            base.OnPointerEnter(eventData);
            // Lets the flyout container receive pointer events while the button is hovered.
            flyoutContainer.raycastTarget = true;
            int index = 0;
            for (; index < flyoutButtonCount; index++) {
                // Slots that are not usable are not activated and keep their current active state.
                if (FlyoutButtonList[index].CanUse) {
                    FlyoutButtonList[index].gameObject.SetActive(true);
                }
            }
            HideFlyoutsAfterIndex(index);
        }

        public override void OnPointerDown(PointerEventData eventData) {
            // Presses are ignored while the camera is moving, so the toggle does not change state
            // mid-transition.
            if (SimGameCameraController.TransitionInProgress) {
                return;
            }
            base.OnPointerDown(eventData);
        }

        public override void OnPointerExit(PointerEventData eventData) {
            base.OnPointerExit(eventData);
            // Hides every filled slot.
            HideFlyoutsAfterIndex(0);
            flyoutContainer.raycastTarget = false;
        }

        public void FlyoutClicked(DropshipMenuType buttonID) {
            if (SimGameCameraController.TransitionInProgress) {
                return;
            }

            // On the ship button, Hiring Hall and Store request a room change only when that room
            // is not already current; in any other case nothing happens.
            if (ID == DropshipLocation.SHIP) {
                if (buttonID == DropshipMenuType.HiringHall) {
                    if (simState.CurRoomState != DropshipLocation.HIRING) {
                        buttonParent.ArgoButtonFlyoutChangeRoom(DropshipLocation.HIRING);
                        return;
                    }
                } else if (buttonID == DropshipMenuType.Shop && simState.CurRoomState != DropshipLocation.SHOP) {
                    buttonParent.ArgoButtonFlyoutChangeRoom(DropshipLocation.SHOP);
                    return;
                }
            } else if (buttonParent.navParent.SetQueuedUIActivationID(buttonID, ID)) {
                OnClick();
            }
        }

        public void CollapseSet(bool isCollapsed) {
            flyoutContainer.raycastTarget = isCollapsed;
        }

        /// <summary>
        /// Returns a new list holding only the serialized labels; flyouts added at runtime are not
        /// included.
        /// </summary>
        public List<string> GetFlyoutButtonLabels() {
            List<string> labels = new List<string>();
            foreach (string label in flyoutLabels) {
                labels.Add(label);
            }
            return labels;
        }
    }
}
