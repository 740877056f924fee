using BattleTech.UI.TMProWrapper;
using DG.Tweening;
using UnityEngine;

namespace BattleTech
{
    public class MarketingPopup : MonoBehaviour
    {
        // Text you are displaying
        [SerializeField] private LocalizableText marketingText;
        // Animator for your popup
        [SerializeField] private DOTweenAnimation tweenController;

        // URL to trigger if appropriate button is clicked
        private string associatedURL;

        // Is the popup actively up and displayed
        private bool active;
        public bool IsActive { get { return active; } }

        /// <summary>
        ///  Call this on your object with the DescriptionURLCombo.
        /// Sets up the data fields and animates you in if not currently displaying
        /// </summary>
        /// <param name="data"></param>
        public void SpawnPopup(MarketingData.DescriptionURLCombo data)
        {
            // Data is set before the active check so a visible popup switches to the new entry
            // without replaying the expand animation.
            SetData(data);

            if (active)
                return;

            // Restarting rewinds the tween, so a repeated expand plays from its beginning.
            tweenController.DORestartById("Expand");
            tweenController.DOPlayById("Expand");

            active = true;
        }

        /// <summary>
        /// Clears the popup and animates it out
        /// </summary>
        public void ClearPopup()
        {
            // Runs the collapse even when the popup is already inactive.
            tweenController.DORestartById("Collapse");
            tweenController.DOPlayById("Collapse");

            marketingText.ClearText();
            associatedURL = string.Empty;

            active = false;
        }

        /// <summary>
        /// Internal method to insert data and fill in the associated fields
        /// </summary>
        /// <param name="data"></param>
        private void SetData(MarketingData.DescriptionURLCombo data)
        {
            marketingText.SetText(data.description, new object[0]);
            associatedURL = data.url;
        }

        /// <summary>
        /// Recieves the button press of the associated buttons. 
        /// Ensure you pass the name of the GameObject you want to trigger the action
        /// </summary>
        /// <param name="button">Button got name</param>
        public void ReceiveButtonPress(string button)
        {
            // Button names must match exactly; any other name does nothing.
            switch (button)
            {
                case "Close":
                    ClearPopup();
                    // Records the close in PlayerPrefs so the same content stays hidden on later
                    // launches.
                    MarketingPopupController.UpdatePopupClosed();
                    break;

                case "OpenURL":
                    // ClearPopup empties the URL, so a collapsed popup never opens a link.
                    if(active && !string.IsNullOrEmpty(associatedURL))
                        Application.OpenURL(associatedURL);
                    break;
            }
        }
    }
}
