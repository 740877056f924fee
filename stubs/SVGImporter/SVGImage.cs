// Stand-in for the vector-image plug-in's SVGImporter.SVGImage and SVGAsset: the graphic keeps its settings, nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace SVGImporter
{
    /// <summary>An imported vector graphic. Its shape data is not read here.</summary>
    public class SVGAsset : ScriptableObject { }

    /// <summary>A UI graphic that shows an SVGAsset.</summary>
    public class SVGImage : MaskableGraphic
    {
        [SerializeField] SVGAsset m_vectorGraphics;

        public SVGAsset vectorGraphics
        {
            get { return m_vectorGraphics; }
            set { if (m_vectorGraphics == value) return; m_vectorGraphics = value; SetAllDirty(); }
        }

        float m_fillAmount = 1f;

        /// <summary>The shown part of the image, from 0 (none) to 1 (all).</summary>
        public float fillAmount
        {
            get { return m_fillAmount; }
            set { m_fillAmount = Mathf.Clamp01(value); SetVerticesDirty(); }
        }

    }
}
