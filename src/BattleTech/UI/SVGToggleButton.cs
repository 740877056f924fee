using SVGImporter;
using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// A check button drawn with vector images: childImage shows onImage while checked and offImage
    /// otherwise. Changing either image or the checked state refreshes it at once.
    /// </summary>
    public class SVGToggleButton : MonoBehaviour
    {
        public SVGImage childImage;

        [SerializeField]
        private bool m_isChecked;

        [SerializeField]
        private SVGAsset m_onImage;

        [SerializeField]
        private SVGAsset m_offImage;

        public bool isChecked
        {
            get { return m_isChecked; }
            set { m_isChecked = value; Refresh(); }
        }

        public SVGAsset onImage
        {
            get { return m_onImage; }
            set { m_onImage = value; Refresh(); }
        }

        public SVGAsset offImage
        {
            get { return m_offImage; }
            set { m_offImage = value; Refresh(); }
        }

        private void Refresh()
        {
            if (childImage != null)
            {
                childImage.vectorGraphics = m_isChecked ? m_onImage : m_offImage;
            }
        }
    }
}
