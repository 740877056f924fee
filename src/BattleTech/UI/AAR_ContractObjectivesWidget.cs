/*
 * Builds the list of contract objective rows for the after-action report. Init stores the
 * contract, the sim state and its DataManager, and must run before FillInObjectives.
 * FillInObjectives walks the contract's MissionObjectiveResultList and adds one pooled row per
 * result under ObjectiveListParent, handing each row its result, the sim state and the contract.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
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
    public class AAR_ContractObjectivesWidget : MonoBehaviour
    {
        private Contract theContract;

        private DataManager dm;
        private SimGameState simState;
        /// <summary>
        /// Prefab name used for every row, both to instantiate it and as its pool key.
        /// </summary>
        private const string LIST_ITEM_DEFAULT= "uixPrfPanl_SIM_objective-element";

        private List<MissionObjectiveResult> misisonObjectiveResultList;

        [SerializeField]
        private GameObject ObjectiveList;

        [SerializeField]
        private RectTransform ObjectiveListParent;
        // prefec uixPrfPanl_SIM_objective-element

        public void Init(Contract contract, SimGameState theSim)
        {
            theContract = contract;
            simState = theSim;
            dm = simState.DataManager;
            
        }
        public void FillInObjectives()
        {
            // The list is read at fill time, so it holds the contract's results as of the
            // FillInObjectives call, not as of Init.
            misisonObjectiveResultList = theContract.MissionObjectiveResultList;

            foreach (MissionObjectiveResult mor in misisonObjectiveResultList)
            {
                AddObjective(mor);
            }
        }

        private void AddObjective(MissionObjectiveResult missionObjectiveResult)
        {
            string prefabStr = LIST_ITEM_DEFAULT;
            GameObject rowObject =  dm.PooledInstantiate(prefabStr, BattleTechResourceType.UIModulePrefabs, null, null, ObjectiveListParent);
            AAR_ObjectiveListItem objListItem = rowObject.GetComponent<AAR_ObjectiveListItem>();
            // A row whose prefab lacks an AAR_ObjectiveListItem stays spawned under the parent
            // with no result data; the failure is only logged.
            if (objListItem)
            {
                // Forces unit scale on each row, whatever scale the instance arrives with.
                rowObject.transform.localScale = Vector3.one;
                objListItem.Init(missionObjectiveResult, simState, theContract);
            } else
            {
                Debug.LogError("Did not retrive AAR_ObjectiveListItem from go");
            }
               
        }


    }
}
