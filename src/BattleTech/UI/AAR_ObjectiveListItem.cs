/*
 * Sets up one row of the after-action objective list from a MissionObjectiveResult. Init decides
 * success from the objective status, styles the hex icon and frame through SetHexGraphic, and sets
 * the title. It then turns the objective's sim-game result list into gains text, hiding that label
 * when no descriptions are produced. The result word, and its green or red color when a color
 * tracker is assigned, follow the same success flag.
 */
using System.Text;
using BattleTech.Framework;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class AAR_ObjectiveListItem : MonoBehaviour
    {
        #region Header Stuff
        [SerializeField] private SVGImage ObjectiveIcon;
        [SerializeField] private SVGImage ObjectiveFrame;
        [SerializeField] LocalizableText ObjectiveTitle;
        [SerializeField] LocalizableText ResultText;
        [SerializeField] UIColorRefTracker ResultTextColor;
        #endregion

        [SerializeField] LocalizableText GainsText;

        private MissionObjectiveResult myObjectiveResult;

		public void Init(MissionObjectiveResult missionObjectiveResult, SimGameState theSim, Contract contract)
        {
            myObjectiveResult = missionObjectiveResult;
            // Only Succeeded counts as success; every other status is shown as FAILED.
            bool succeeded = myObjectiveResult.status == ObjectiveStatus.Succeeded;

            bool isPrimary = myObjectiveResult.isPrimary;

            SetHexGraphic(isPrimary, succeeded);

            ObjectiveTitle.SetText(missionObjectiveResult.title);
            var resultDescriptions = theSim.BuildSimGameResults(myObjectiveResult.simGameEventResultList, contract.GameContext);
            if (resultDescriptions.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                GainsText.gameObject.SetActive(true);
                // Entry texts are appended back to back with no separator, so any spacing has to
                // come from the entries themselves.
                foreach (ResultDescriptionEntry entry in resultDescriptions)
                {
                    sb.Append(entry.Text.ToString(true));

                }
                GainsText.SetText(sb.ToString());
            }
            else
            {
                GainsText.gameObject.SetActive(false);
            }

            ResultText.SetText(succeeded ? "SUCCESS" : "FAILED");
            // The color tracker is optional on the prefab; without it the result text keeps its
            // default color.
            if (ResultTextColor != null)
            {
                ResultTextColor.SetUIColor(succeeded ? UIColor.Green : UIColor.Red);
            }
        }

		/// <summary>
		/// Primary objectives show the frame and the primary icon; secondary ones hide the frame
		/// and use the secondary icon. The success or failure color is then set on both frame and
		/// icon, whether or not the frame is visible.
		/// </summary>
		private void SetHexGraphic(bool isPrimary, bool success)
		{
            if(isPrimary == true)
            {
                this.ObjectiveFrame.gameObject.SetActive(true);
                ObjectiveIcon.vectorGraphics = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ObjectiveIconPrimary;
            }
            else
            {
                this.ObjectiveFrame.gameObject.SetActive(false);
                ObjectiveIcon.vectorGraphics = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ObjectiveIconSecondary;
            }


            if (success == true)
            {
                this.ObjectiveFrame.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ObjectiveColorSuccess.color;
                ObjectiveIcon.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ObjectiveColorSuccess.color;
            }
            else
            {
                this.ObjectiveFrame.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ObjectiveColorFailure.color;
                ObjectiveIcon.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ObjectiveColorFailure.color;
            }
		}
	}
}
