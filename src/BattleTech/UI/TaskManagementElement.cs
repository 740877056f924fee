/*
 * Drives one row of the task timeline. SetData stores the entry and the click callbacks, then
 * UpdateTaskInfo picks title, subtitle, colour, icon and a per-day progress rate according to the
 * work-order type. UpdateItem turns the entry's remaining cost into days and adds them to a
 * running total from earlier rows, so a list shows cumulative finish days. Icons are looked up as
 * SVG first, then as a sprite, and fall back to DEFAULT_ICON_NAME. For financial reports, one of
 * three credit icons is shown by comparing funds with quarterly expenditures.
 */
using System;
using BattleTech.Portraits;
using SVGImporter;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI;

public class TaskManagementElement : MonoBehaviour
{
    public const string DEFAULT_ICON_NAME = "uixTxrIcon_atlas";
    public const string ICON_NOTIFICATION = "uixTxrIcon_atlas";
    public const string ICON_MECH = "uixTxrIcon_atlas";
    public const string ICON_MECHWARRIOR = "uixTxrIcon_atlas";
    public const string ICON_TRAVEL = "uixTxrIcon_inOrbit";
    public const string ICON_SHIPUPGRADE = "uixTxrIcon_roomArgo";
    public const string ICON_FINANCIALREPORT = "uixTxrIcon_atlas";

    [SerializeField] private TMProWrapper.LocalizableText titleText;
    [SerializeField] private TMProWrapper.LocalizableText subTitleText;
    [SerializeField] private UIColorRefTracker subTitleColor;
    [SerializeField] private TMProWrapper.LocalizableText daysText;

    [SerializeField] private SVGImage svgImageComponent;
    [SerializeField] private Image imageComponent;

    [SerializeField] private GameObject stopTaskBtnObj;
    [SerializeField] private GameObject managementArrowBtnObj;
    [SerializeField] private GameObject detailsBtnObj;

    [SerializeField] private GameObject basicCBillIcon;
    [SerializeField] private GameObject warningCBillIcon;
    [SerializeField] private GameObject bankruptcyCBillIcon;

    private WorkOrderEntry entry;
    private SimGameState sim;
    /// <summary>
    /// Days from the start of the list until this row finishes, as set by UpdateItem; it is 0 once
    /// the entry is paid.
    /// </summary>
    public int cumulativeDaysRemaining;

    public WorkOrderEntry Entry => entry;

    private UnityAction<TaskManagementElement> cancelClickCB;
    private UnityAction<TaskManagementElement> sortUpClickCB;
    private UnityAction<TaskManagementElement> sortDownClickCB;
    private UnityAction<TaskManagementElement> detailsClickedCB;

    public void SetData(
        SimGameState sim,
        WorkOrderEntry entry,
        bool showManagementButtons,
        UnityAction<TaskManagementElement> cancelClickCB = null,
        UnityAction<TaskManagementElement> sortUpClickCB = null,
        UnityAction<TaskManagementElement> sortDownClickCB = null,
        UnityAction<TaskManagementElement> detailsClickedCB = null
    )
    {
        this.sim = sim;
        this.entry = entry;
        this.cancelClickCB = cancelClickCB;
        this.sortUpClickCB = sortUpClickCB;
        this.sortDownClickCB = sortDownClickCB;
        this.detailsClickedCB = detailsClickedCB;

        // All three credit icons start hidden; only the financial-report path turns one back on.
        basicCBillIcon.SetActive(false);
        warningCBillIcon.SetActive(false);
        bankruptcyCBillIcon.SetActive(false);
        UpdateTaskInfo();
        // Shows days as if this row were first in the list; a caller can pass a running total to
        // UpdateItem later.
        UpdateItem(0);

        stopTaskBtnObj.SetActive(showManagementButtons);
        // Management mode shows the stop and reorder controls; otherwise only the details button
        // is shown.
        ToggleManagementArrows(showManagementButtons);
        detailsBtnObj.SetActive(!showManagementButtons);
    }

    /// <summary>
    /// Work units completed per day, used by UpdateItem as a divisor. The lambdas read sim at call
    /// time, so a changed heal rate or MechTech skill shows on the next UpdateItem.
    /// </summary>
    private Func<int> costMilestone = () => 1;

    public void UpdateTaskInfo()
    {
        // Both image components are disabled first so only the one a later SetIcon enables stays
        // visible.
        DisableIcon();
        // Auto-localize is restored on every call because the heal branch turns it off to show a
        // pilot's name.
        titleText.SetAutoLocalize(true);
        // With no entry, the icons stay hidden and the texts are left unchanged.
        if (entry == null)
        {
            Debug.LogError("Entry missing for TaskManagementElement");
            return;
        }

        // Types not listed here keep the title, subtitle and costMilestone from the previous call.
        switch (entry.Type)
        {
            case WorkOrderType.NotificationGeneric:
            case WorkOrderType.NotificationEvent:
            case WorkOrderType.NotificationResoration:
            case WorkOrderType.NotificationArgo:
            case WorkOrderType.NotificationCmdCenter:
            case WorkOrderType.NotificationBarracks:
            case WorkOrderType.NotificationEngineering:
            case WorkOrderType.NotificationNavigation:
            case WorkOrderType.NotificationMechBay:
            case WorkOrderType.NotificationCptQuarters:
            {
                titleText.SetText(entry.Description);
                costMilestone = () => 1;
                subTitleText.SetText("NOTIFICATION");

                subTitleColor.SetUIColor(UIColor.White);
                // Each branch tries its preferred icon and falls back to the default when it
                // cannot be shown.
                if (!SetIcon(ICON_NOTIFICATION)) SetIcon(DEFAULT_ICON_NAME);
                break;
            }
            case WorkOrderType.FinancialReport:
            {
                titleText.SetText(entry.Description);
                costMilestone = () => 1;
                subTitleText.SetText("FINANCIAL REPORT");

                subTitleColor.SetUIColor(UIColor.White);
                if (!SetIcon(ICON_FINANCIALREPORT)) SetIcon(DEFAULT_ICON_NAME);

                // A financial report picks its credit icon immediately, not only on the next
                // UpdateItem.
                UpdateFinancialNotificationIcon();
                break;
            }
            case WorkOrderType.MedLabHeal:
            case WorkOrderType.MedLabGeneric:
            {
                titleText.SetText(entry.Description);
                // Heal rows advance by the sim's daily heal value.
                costMilestone = () => sim.GetDailyHealValue();
                subTitleText.SetText("OUT OF ACTION");

                subTitleColor.SetUIColor(UIColor.Green);
                if (entry is WorkOrderEntry_MedBayHeal healOrder)
                {
                    // The pilot name is shown as-is rather than run through localization.
                    titleText.SetAutoLocalize(false);
                    titleText.SetText(healOrder.Pilot.Name);
                    if (healOrder.Pilot.pilotDef.PortraitSettings != null)
                    {
                        // The default icon stays up until RenderPortrait invokes the callback. The
                        // callback swaps in the pilot's thumbnail, or the default if none can be
                        // shown.
                        SetIcon(DEFAULT_ICON_NAME);
                        healOrder.Pilot.pilotDef.PortraitSettings.RenderPortrait(sim.DataManager,
                            () =>
                            {
                                if (!SetIcon(healOrder.Pilot.GetPortraitSpriteThumb())) SetIcon(DEFAULT_ICON_NAME);
                            },
                            PortraitManager.PortraitSizes.VERYSMALL);
                    }
                    else
                    {
                        if (!SetIcon(healOrder.Pilot.GetPortraitSpriteThumb())) SetIcon(DEFAULT_ICON_NAME);
                    }
                }
                else
                {
                    if (!SetIcon(ICON_MECHWARRIOR)) SetIcon(DEFAULT_ICON_NAME);
                }

                break;
            }
            case WorkOrderType.ArgoUpgradeGeneric:
            {
                titleText.SetText(entry.Description);
                costMilestone = () => sim.DailyUpgradeValue;
                subTitleText.SetText("SHIP UPGRADE");

                subTitleColor.SetUIColor(UIColor.Blue);
                if (!SetIcon(ICON_SHIPUPGRADE)) SetIcon(DEFAULT_ICON_NAME);
                break;
            }
            case WorkOrderType.TravelGeneric:
            case WorkOrderType.TravelToJumpPoint:
            case WorkOrderType.TravelJumping:
            case WorkOrderType.TravelToSystem:
            {
                titleText.SetText(entry.Description);
                costMilestone = () => 1;
                subTitleText.SetText("TRAVEL");

                subTitleColor.SetUIColor(UIColor.SmallColor);
                if (!SetIcon(ICON_TRAVEL)) SetIcon(DEFAULT_ICON_NAME);
                break;
            }
            case WorkOrderType.MechLabGeneric:
            case WorkOrderType.MechLabComponentRepair:
            case WorkOrderType.MechLabMechRepair:
            case WorkOrderType.MechLabComponentInstall:
            case WorkOrderType.MechLabModifyArmor:
            case WorkOrderType.MechLabReadyMech:
            {
                var mechLabOrder = entry as WorkOrderEntry_MechLab;
                // Mech-lab rows use MechTech skill as the daily rate, matching the day estimate in
                // TaskDetailsWidget.
                costMilestone = () => sim.MechTechSkill;

                var mechDef = sim.GetMechByID(mechLabOrder.MechID);
                // When the MechID has no mech, the error is logged and the row falls back to the
                // description and the default icon.
                if (mechDef == null)
                {
                    Debug.LogError("WorkOrder " + entry.GUID + " did not have a valid MechID!");
                    titleText.SetText(entry.Description);
                    SetIcon(DEFAULT_ICON_NAME);
                }
                else
                {
                    titleText.SetText(mechDef.Description.Name);
                    if (!SetIcon(mechDef.Description.Icon)) SetIcon(DEFAULT_ICON_NAME);
                }

                // Both subtitles use gold; only the wording tells readying apart from other
                // mech-lab work.
                if (entry.Type == WorkOrderType.MechLabReadyMech)
                {
                    subTitleText.SetText("READYING");
                    subTitleColor.SetUIColor(UIColor.Gold);
                }
                else
                {
                    subTitleText.SetText("WORK-IN-PROGRESS");
                    subTitleColor.SetUIColor(UIColor.Gold);
                }

                break;
            }
        }
    }

    /// <summary>
    /// cumulativeDays is the total from the rows above, and the new total is returned for the next
    /// row. For example, 3 days in, a remaining cost of 250 at a rate of 100 rounds 2.5 up to 3,
    /// giving "6 Days". Every unpaid row adds at least one day. A paid row shows "Done", stores 0
    /// and passes the input through unchanged.
    /// </summary>
    public int UpdateItem(int cumulativeDays)
    {
        // Refreshes the parts that can change between updates: the funds warning and the pilot's
        // name and portrait.
        if (entry.Type == WorkOrderType.FinancialReport)
            UpdateFinancialNotificationIcon();
        else if (entry.Type == WorkOrderType.MedLabHeal)
            ValidatePilotNameAndPortrait();

        if (entry.IsCostPaid())
        {
            daysText.SetText("Done");
            cumulativeDaysRemaining = 0;

            return cumulativeDays;
        }

        cumulativeDays += Mathf.Max(1, Mathf.CeilToInt(entry.GetRemainingCost() / (float)costMilestone()));
        daysText.SetText("{0} Day{1}", cumulativeDays, cumulativeDays == 1 ? "" : "s");
        cumulativeDaysRemaining = cumulativeDays;
        return cumulativeDays;
    }

    // Returns false if the icon could not be set
    private bool SetIcon(string icon)
    {
        // A null or empty key fails straight away, so callers fall through to DEFAULT_ICON_NAME.
        if (string.IsNullOrEmpty(icon))
        {
            return false;
        }

        var dataManager = UnityGameInstance.BattleTechGame.DataManager;
        var svgAsset = dataManager.SVGCache.GetAsset(icon);
        var sprite = dataManager.SpriteCache.GetSprite(icon);

        // This only logs; when both assets exist, the SVG is still the one chosen below.
        if (svgAsset != null && sprite != null)
        {
            Debug.LogError(
                $"TaskManagementElement found an SVGAsset and Sprite using icon {icon} to find a resource to use. Which one should be used? Currently, SVGAsset trumps Sprite.");
        }

        // If the SVG exists but no SVG component is assigned, the sprite path is tried next.
        if (svgAsset != null && svgImageComponent != null)
        {
            svgImageComponent.enabled = true;
            svgImageComponent.vectorGraphics = svgAsset;
        }
        else if (sprite != null && imageComponent != null)
        {
            imageComponent.enabled = true;
            imageComponent.sprite = sprite;
        }
        else
        {
            Debug.LogError(
                $"TaskManagementElement was unable to display icon {icon}. Found SVG Asset? {svgAsset != null}. Found Sprite? {sprite != null}");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Used for pilot portrait thumbnails, and only the Image component can show them.
    /// </summary>
    private bool SetIcon(Sprite sprite)
    {
        if (sprite != null && imageComponent != null)
        {
            imageComponent.enabled = true;
            imageComponent.sprite = sprite;
        }
        else
        {
            Debug.LogError($"TaskManagementElement was unable to display portrait sprite");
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

    public void ToggleManagementArrows(bool shouldShow)
    {
        managementArrowBtnObj.SetActive(shouldShow);
    }

    public void OnStopTaskClicked()
    {
        // Each handler passes this row so the owner knows which entry was clicked; a missing
        // callback does nothing.
        cancelClickCB?.Invoke(this);
    }

    public void OnReorderUpClicked()
    {
        sortUpClickCB?.Invoke(this);
    }

    public void OnReorderDownClicked()
    {
        sortDownClickCB?.Invoke(this);
    }

    public void OnDetailsClicked()
    {
        detailsClickedCB?.Invoke(this);
    }

    public void UpdateFinancialNotificationIcon()
    {
        var currentFunds = sim.Funds;
        var quarterCost = sim.GetExpenditures(false);
        // For example, 600,000 funds against 200,000 in expenditures gives 3. That shows the
        // warning icon only when the configured threshold is above 3.
        var quartersYouCanAfford = currentFunds / quarterCost;

        // Funds below one quarter's expenditures, including negative funds, show the bankruptcy
        // icon no matter what the threshold is.
        if (currentFunds < quarterCost)
        {
            basicCBillIcon.SetActive(false);
            warningCBillIcon.SetActive(false);
            bankruptcyCBillIcon.SetActive(true);
            return;
        }

        // Funds below the configured number of quarters show the warning icon; otherwise the basic
        // icon is shown.
        if (quartersYouCanAfford < sim.Constants.Finances.QuartersYouCanAffordWithoutTriggeringWarning)
        {
            basicCBillIcon.SetActive(false);
            warningCBillIcon.SetActive(true);
            bankruptcyCBillIcon.SetActive(false);
            return;
        }

        basicCBillIcon.SetActive(true);
        warningCBillIcon.SetActive(false);
        bankruptcyCBillIcon.SetActive(false);
    }

    public void ValidatePilotNameAndPortrait()
    {
        // Repeats the heal-branch naming and portrait logic from UpdateTaskInfo, so each
        // UpdateItem picks up a renamed pilot or a new portrait. It does nothing for other types
        // or when there is no pilot.
        if (entry != null && entry.Type == WorkOrderType.MedLabHeal)
        {
            var thisEntry = entry as WorkOrderEntry_MedBayHeal;
            if (thisEntry?.Pilot != null)
            {
                titleText.SetText(thisEntry.Pilot.Name);
                if (thisEntry.Pilot.pilotDef.PortraitSettings != null)
                {
                    SetIcon(DEFAULT_ICON_NAME);
                    thisEntry.Pilot.pilotDef.PortraitSettings.RenderPortrait(sim.DataManager,
                        () =>
                        {
                            if (!SetIcon(thisEntry.Pilot.GetPortraitSpriteThumb())) SetIcon(DEFAULT_ICON_NAME);
                        },
                        PortraitManager.PortraitSizes.VERYSMALL);
                }
                else
                {
                    if (!SetIcon(thisEntry.Pilot.GetPortraitSpriteThumb()))
                        SetIcon(DEFAULT_ICON_NAME);
                }
            }
        }
    }


    void OnDestroy()
    {
        // Only the Image's sprite is released; the SVG component's graphic is left as it was.
        imageComponent.sprite = null;
    }
}
