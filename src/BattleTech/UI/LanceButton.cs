/*
 * Exposes the serialized parts of one lance button read-only. SetDropdown keeps the dropdown flag
 * and the dropdown image's visibility in step.
 */
using ZENVORIA;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class LanceButton : MonoBehaviour
    {
        [SerializeField]private bool isDropdown;
        [SerializeField]private TMProWrapper.LocalizableText text;
        [SerializeField]private SVGImporter.SVGImage dropdownImage;
        [SerializeField]private TMProWrapper.ZENVORIA_Dropdown dropdown;
        [SerializeField] private ZENVORIAButton button;
        /// <summary>
        /// Set by LanceButtonGroup.CreateButton and cleared when the group is cleared.
        /// </summary>
        public object cachedObject;

        public bool IsDropdown => isDropdown;

        public TMProWrapper.ZENVORIA_Dropdown Dropdown => dropdown;

        public void SetDropdown(bool drop)
        {
            isDropdown = drop;
            dropdownImage.gameObject.SetActive(drop);
        }

        public TMProWrapper.LocalizableText Text => text;
        public ZENVORIAButton Button => button;
    }
}
