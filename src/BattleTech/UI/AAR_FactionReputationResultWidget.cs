/*
 * Shows reputation changes for the contract's two parties as a row of pooled reputation widgets.
 * The contract overload of InitializeData rebuilds the row with exactly two widgets, the employer
 * at index 0 and the target at index 1. It feeds each widget its faction and reputation result in
 * after-action mode, and FillInData then refreshes every widget.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using Harmony;
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using BattleTech.Data;
using BattleTech.Framework;
using ZENVORIA;
using ZENVORIA.Pooling;
using ZENVORIA.Extensions;
using BattleTech.Save;

namespace BattleTech.UI
{
    public class AAR_FactionReputationResultWidget : MonoBehaviour
    {
        private const string WIDGET_PREFAB = "uixPrfWidget_AAR_FactionRepBarAndIcon";

        private Contract contract;
        private SimGameState simState;

        [SerializeField]
        private List<SGReputationWidget_Simple> FactionWidgets;

        [SerializeField]
        private RectTransform WidgetListAnchor;



        /// <summary>
        /// Returns every current widget to the pool before spawning numElements new ones, so the
        /// list ends with exactly numElements entries; a count of zero or less leaves it empty.
        /// </summary>
        public void InitializeData(SimGameState simState, int numElements)
        {
            this.simState = simState;

            // A null serialized list is replaced with an empty one before it is drained.
            if (FactionWidgets == null)
            {
                FactionWidgets = new List<SGReputationWidget_Simple>();
            }

            while (FactionWidgets.Count > 0)
            {
                SGReputationWidget_Simple item = FactionWidgets[0];
                FactionWidgets.RemoveAt(0);

                simState.DataManager.PoolGameObject(WIDGET_PREFAB, item.gameObject);
            }

            for (int i = 0; i < numElements; i++)
            {
                SGReputationWidget_Simple item = simState.DataManager.PooledInstantiate(WIDGET_PREFAB, BattleTechResourceType.UIModulePrefabs).GetComponent<SGReputationWidget_Simple>();
                // Passing false to SetParent keeps the item's local layout values instead of its
                // world position.
                item.transform.SetParent(this.WidgetListAnchor, false);

                FactionWidgets.Add(item);
            }
        }

        /// <summary>
        /// Indices outside the current list are ignored, so data for a slot that was never spawned
        /// is dropped without error.
        /// </summary>
        public void SetWidgetData(int idx, FactionValue faction, int repChange, bool isAAR = false)
        {
            if (idx < 0 || idx >= FactionWidgets.Count)
            {
                return;
            }

            FactionWidgets[idx].Init(simState, faction, repChange, isAAR);
        }






        public void InitializeData(SimGameState theSimState, Contract theContract)
        {
            InitializeData(theSimState, 2);
            contract = theContract;

            // contract parties
            SetWidgetData(0, contract.Override.employerTeam.FactionDef.FactionValue, contract.EmployerReputationResults, true);
            SetWidgetData(1, contract.Override.targetTeam.FactionDef.FactionValue, contract.TargetReputationResults, true);
        }

        /// <summary>
        /// Only refreshes the widgets; their data was already given through SetWidgetData during
        /// InitializeData.
        /// </summary>
        public void FillInData()
        {
            foreach(SGReputationWidget_Simple factionWidget in FactionWidgets)
            {
                factionWidget.RefreshWidget();
            }
        }
    }
}
