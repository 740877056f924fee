/*
 * Fills one row of a work-order breakdown. The entry's description is split on a hyphen or em dash
 * into a title and a details line. A credit cost and a day count are chosen by the entry's
 * subtype. Objects for cost, clock, indent and a completion checkbox are then shown or hidden to
 * match.
 */
using System.Text.RegularExpressions;
using UnityEngine;

namespace BattleTech.UI;

public class TaskDetailsElement : MonoBehaviour
{
    [SerializeField] private TMProWrapper.LocalizableText workTitleText;
    [SerializeField] private TMProWrapper.LocalizableText workDetailsText;
    [SerializeField] private TMProWrapper.LocalizableText bonusText;
    [SerializeField] private TMProWrapper.LocalizableText cBillCostText;
    [SerializeField] private TMProWrapper.LocalizableText daysCostTextText;

    [SerializeField] private GameObject cBillCostObj;
    [SerializeField] private GameObject clockIconObj;
    [SerializeField] private GameObject indentSpacer;
    [SerializeField] private GameObject completeCheckbox;

    public int cBillCost;
    public int daysCost;

    /// <summary>
    /// Matches a plain hyphen or an em dash, and every occurrence splits. So "Repair - Left Arm"
    /// gives "Repair " and " Left Arm", and any segments past the second are ignored.
    /// </summary>
    private const string regexLabelSeperator = "-|—";

    public void SetData(WorkOrderEntry entry, bool allowIndent, bool trackCompletion)
    {
        var labels = Regex.Split(entry.Description, regexLabelSeperator);

        // With fewer than two parts, both texts keep whatever they showed before this row was
        // reused.
        if (labels.Length < 2)
        {
            Debug.LogError($"Failed to Parse WorkOrderEntry Description {entry.Description}");
        }
        else
        {
            workTitleText.SetText(labels[0]);
            workDetailsText.SetText(labels[1]);
        }

        bonusText.SetText("");

        // int.MinValue stands for "no credit cost" and hides cBillCostObj below. Only mech-lab and
        // Argo upgrade entries replace it.
        cBillCost = int.MinValue;
        daysCost = 0;

        if (entry is WorkOrderEntry_MechLab entry_MechLab)
        {
            cBillCost = entry_MechLab.GetCBillCost();
            daysCost = entry_MechLab.GetSimGameCostDays();
        }
        else
        {
            if (entry is WorkOrderEntry_ArgoUpgradeGeneric argoEntry)
            {
                cBillCost = argoEntry.cBillCost;
            }
            // With trackCompletion on, the days still owed are shown rather than the full cost.
            daysCost = trackCompletion ? entry.GetRemainingCost() : entry.GetCost();
        }


        cBillCostObj.SetActive(cBillCost > int.MinValue);
        // Positive costs get a leading minus, so they read as an expense.
        cBillCostText.SetText("{0}{1}", cBillCost > 0 ? "-" : "", SimGameState.GetCBillString(cBillCost));
        daysCostTextText.SetText("{0} day{1}", daysCost, daysCost == 1 ? "" : "s");

        if (allowIndent)
        {
            indentSpacer.SetActive(entry.Parent != null);
        }

        clockIconObj.SetActive(trackCompletion);

        // completeCheckbox is null-checked because a prefab may leave it unassigned.
        if (trackCompletion && completeCheckbox != null)
        {
            completeCheckbox.SetActive(entry.IsCostPaid());
            if (entry.IsCostPaid())
                daysCostTextText.SetText("Done");
        }
    }
}
