/*
 * Fills a character-creation info panel with a title, a logo sprite and an interpolated
 * description, then hides each section whose content is empty. Child components are looked up
 * lazily through cached properties the first time they are read. Show and Hide turn the whole
 * panel's GameObject on or off.
 */
using UnityEngine;
using UnityEngine.UI;
using BattleTech.UI.TMProWrapper;
using BattleTech.StringInterpolation;

namespace BattleTech.UI
{
    public class CharacterCreationDescriptionPanel : MonoBehaviour
    {
        public GameObject headerPanel;
        public GameObject logoPanel;
        public GameObject textPanel;

        public string logoImageObjName = "logoImage";

        /// <summary>
        /// Cached after the first read. Unity's bool test also treats a destroyed component as
        /// missing, so the lookup would run again in that case.
        /// </summary>
        private LocalizableText _title;
        public LocalizableText title
        {
            get {
                if (!_title)
                    _title = headerPanel.GetComponentInChildren<LocalizableText>();
                return _title;
            }
        }

        private Image _logo;
        public Image logo
        {
            get
            {
                if (!_logo)
                    _logo = logoPanel.transform.Find(this.logoImageObjName).GetComponent<Image>();
                return _logo;
            }
        }

        private LocalizableText _description;
        public LocalizableText description
        {
            get
            {
                if (!_description)
                    _description = textPanel.GetComponentInChildren<LocalizableText>();
                return _description;
            }
        }

        public void SetData(Localize.Text titleText, Sprite image, Localize.Text descriptionText)
        {
            title.SetText(titleText);
            logo.sprite = image;

            string text = descriptionText.ToString(true);

            // Resolves interpolation tokens in the text against the game's active context before
            // it is shown.
            text = Interpolator.Interpolate(text, UnityGameInstance.BattleTechGame.GetActiveContext(), true);

            description.SetText(text);

            // Text is set before visibility is decided, so an empty title or description still
            // replaces the old text while its panel is hidden. A null sprite hides the logo panel.
            headerPanel.SetActive(!Localize.Text.IsNullOrEmpty(titleText));
            logoPanel.SetActive(image != null);
            textPanel.SetActive(!Localize.Text.IsNullOrEmpty(descriptionText));

            description.Update();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }
    }
}
