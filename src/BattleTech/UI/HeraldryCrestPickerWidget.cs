/*
 * Shows a grid of heraldry crests to pick from and tracks which one is selected. SetData stores
 * the data manager, the callback and the wanted crest id. A coroutine then waits one frame and
 * starts a load request for every crest sprite id. When that request finishes, one pooled element
 * per id is placed under listParent and the wanted crest is selected. The ids come from the
 * unlocked heraldry entries plus the sprite entries of the player emblem addendum, and they are
 * kept in a static list that every picker instance shares. Clicking an element calls
 * OnCrestSelected, which moves the highlight and fires the caller's callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using BattleTech.Data;

namespace BattleTech.UI {
    public class HeraldryCrestPickerWidget : MonoBehaviour {
        private const string CREST_PREFAB = "uixPrfPanl_crestItem-Element";
        private const string PLAYER_CREST_ADDENDUM = "PlayerEmblems";

        [SerializeField] RectTransform listParent;
        [SerializeField] GameObject loadingNotification;
        /// <summary>
        /// Returns an empty string when nothing is selected, so callers can test it with
        /// string.IsNullOrEmpty.
        /// </summary>
        public string selectedCrestId { get { return selectedCrest != null ? selectedCrest.crestId : ""; } }
        
        /// <summary>
        /// Static, so the id list is shared by every instance, and ClearCrestList on any instance
        /// empties it for all of them.
        /// </summary>
        private static List<string> _crests = new List<string>();

        private List<HeraldryCrestElement> allCrestElements = new List<HeraldryCrestElement>();

        DataManager dataManager;
        UnityAction crestSelectedCB;
        HeraldryCrestElement selectedCrest;
        string initialSelectedCrestID;

        public void SetData(DataManager dataManager, string selectedCrestId, UnityAction crestSelectedCB) {
            this.dataManager = dataManager;
            this.crestSelectedCB = crestSelectedCB;

            // NOTE: We're pre-setting the initial selected crest ID to use when we're done loading
            this.initialSelectedCrestID = selectedCrestId;
            // The id is applied in OnCrestLoadSuccess once elements exist. Selecting it now would
            // search an empty element list and match nothing.
            StartCoroutine(InitCrests());
        }

        private IEnumerator InitCrests() {
            // Waits one frame, so loading begins after SetData has returned rather than inside it.
            yield return null;
            PopulateCrestList(OnCrestLoadSuccess);
        }

        private void OnCrestLoadSuccess() {
            // Prefers the id given to SetData. SelectCrestById clears that id on a match, so a
            // later reload falls back to the current selection's id.
            if(!string.IsNullOrEmpty(initialSelectedCrestID)) {
                SelectCrestById(initialSelectedCrestID);
            } else if(!string.IsNullOrEmpty(selectedCrestId)) {
                SelectCrestById(selectedCrestId);
            }
        }

        private void PopulateCrestList(Action onSuccess) {
            // Flush out the list
            ClearCrestList();
            loadingNotification.SetActive(true);

            // Load the data
            LoadRequest request = dataManager.CreateLoadRequest(delegate (LoadRequest loadRequest) {
                loadingNotification.SetActive(false);
                OnAllCrestsLoaded();
                if(onSuccess != null) onSuccess();
            }, false);
            // Skip all this if the list of crests is already populated
            if(_crests.Count < 1) {
                List<VersionManifestEntry> entries = new List<VersionManifestEntry>();
                entries.AddRange(dataManager.Unlocks.GetHeraldryEntries());
                VersionManifestAddendum addendum = dataManager.ResourceLocator
                    .GetAddendumByName(PLAYER_CREST_ADDENDUM);
                entries.AddRange(dataManager.ResourceLocator
                    .AllEntriesOfResourceFromAddendum(BattleTechResourceType.Sprite, addendum, false));
                foreach(VersionManifestEntry entry in entries) {
                    _crests.Add(entry.Id);
                }
            }
            // Each id is queued as a sprite load, and the request's callback runs after they are
            // processed.
            foreach (string crestId in _crests) {
                request.AddBlindLoadRequest(BattleTechResourceType.Sprite, crestId, false);
            }
            request.ProcessRequests(10);
        }

        public void SelectCrestById(string crestID) {
            // Highlights the first element whose id matches and fires the callback. An unknown id
            // changes nothing and fires nothing.
            foreach(HeraldryCrestElement element in allCrestElements) {
                if(element.crestId == crestID) {
                    selectedCrest = element;
                    selectedCrest.SetSelectedState(true);
                    initialSelectedCrestID = "";
                    if(crestSelectedCB != null) {
                        crestSelectedCB();
                    }
                    return;
                } else {
                    continue;
                }
            }
        }

        private void OnAllCrestsLoaded() {
            // Add all retrieved sprites to the crest list
            foreach (string iconId in _crests) {
                // An id whose pooled instantiation fails yields null and is skipped, so
                // allCrestElements can be shorter than _crests.
                HeraldryCrestElement element = CreateCrestElement(iconId);
                if(element != null) {
                    element.gameObject.transform.SetParent(listParent, false);
                    allCrestElements.Add(element);
                }
            }
        }

        private void ClearCrestList() {
            // Clear any selected crests
            if (selectedCrest != null) {
                selectedCrest.SetSelectedState(false);
            }

            // Each element goes back to the pool under the same prefab key that CreateCrestElement
            // instantiates from.
            while (allCrestElements.Count > 0) {
                HeraldryCrestElement element = allCrestElements[0];
                allCrestElements.RemoveAt(0);
                dataManager.PoolGameObject(CREST_PREFAB, element.gameObject);
            }
            allCrestElements.Clear();

            _crests.Clear();
        }

        public HeraldryCrestElement CreateCrestElement(string id) {
            HeraldryCrestElement element = null;
            GameObject go = dataManager.PooledInstantiate(CREST_PREFAB, BattleTechResourceType.UIModulePrefabs);

            if (go != null) {
                element = go.GetComponent<HeraldryCrestElement>();
                // Wires the element's click back to OnCrestSelected with this id.
                element.SetData(id, OnCrestSelected);
            }
            return element;
        }

        public void OnCrestSelected(string newCrestId) {
            // An empty id leaves the highlight as it is, but the callback below still fires.
            if (!string.IsNullOrEmpty(newCrestId)) {
                if (selectedCrest != null) {
                    selectedCrest.SetSelectedState(false);
                }

                // Highlights the first element with a matching id, after the previous highlight
                // has been removed.
                foreach (HeraldryCrestElement element in allCrestElements) {
                    if (element.crestId == newCrestId) {
                        selectedCrest = element;
                        selectedCrest.SetSelectedState(true);
                        break;
                    } else {
                        continue;
                    }
                }
            }
            if(crestSelectedCB != null) crestSelectedCB();
        }

        public void OnPooled() {
            // Returning the widget to the pool releases its elements and empties the shared id
            // list.
            ClearCrestList();
        }
    }
}
