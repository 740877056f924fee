// Stand-in for the text plug-in's TMPro.TMP_Text, TextMeshProUGUI and TextMeshPro: text and settings are kept, nothing is laid out or drawn.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        public enum TextInputSources { Text = 0, SetText = 1, SetCharArray = 2, String = 3 }

        [SerializeField] protected string m_text = "";
        [SerializeField] protected TMP_FontAsset m_fontAsset;
        [SerializeField] protected float m_fontSize = 36f;
        protected bool m_isAlignmentEnumConverted;
        protected bool m_havePropertiesChanged;
        protected bool m_isCalculateSizeRequired;
        protected bool m_isInputParsingRequired;
        protected TextInputSources m_inputSource;

        readonly TMP_TextInfo m_textInfo = new TMP_TextInfo();

        public virtual string text
        {
            get { return m_text; }
            set
            {
                if (m_text == value) return;
                m_text = value ?? "";
                m_inputSource = TextInputSources.Text;
                m_havePropertiesChanged = true;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        public void SetText(string text) { this.text = text; }

        public TMP_FontAsset font
        {
            get { return m_fontAsset; }
            set { if (m_fontAsset == value) return; m_fontAsset = value; LoadFontAsset(); SetAllDirty(); }
        }

        public float fontSize { get { return m_fontSize; } set { m_fontSize = value; SetAllDirty(); } }
        public float fontSizeMax { get; set; } = 72f;
        public int maxVisibleCharacters { get; set; } = 99999;

        /// <summary>The characters and links of the current text, counted without its rich-text tags.</summary>
        public TMP_TextInfo textInfo { get { m_textInfo.Parse(m_text); return m_textInfo; } }

        // No layout runs: sizes and bounds are empty.
        public virtual float preferredWidth { get { return 0f; } }
        public virtual float preferredHeight { get { return 0f; } }
        public Bounds textBounds { get { return new Bounds(); } }

        /// <summary>
        /// This only clears the changed flag: no mesh or layout is built, unlike TextMesh Pro,
        /// where this call fills textInfo. Here textInfo is instead parsed afresh on each read of
        /// the property.
        /// </summary>
        public virtual void ForceMeshUpdate(bool ignoreActiveState = false) { m_havePropertiesChanged = false; }
        protected virtual void LoadFontAsset() { }
    }

    public class TextMeshProUGUI : TMP_Text, ILayoutElement
    {
        public virtual float minWidth { get { return 0f; } }
        public virtual float flexibleWidth { get { return -1f; } }
        public virtual float minHeight { get { return 0f; } }
        public virtual float flexibleHeight { get { return -1f; } }
        public virtual int layoutPriority { get { return 0; } }
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
    }

    public class TextMeshPro : TMP_Text { }

    public class TMP_TextInfo
    {
        static readonly Regex Tag = new Regex("<[^>]*>");
        static readonly Regex Link = new Regex("<link=\"?([^\">]*)\"?>");

        public int characterCount;
        public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];

        /// <summary>Forgets the counted characters and links.</summary>
        public void Clear() { characterCount = 0; linkInfo = new TMP_LinkInfo[0]; }

        internal void Parse(string text)
        {
            text = text ?? "";
            // Every span between angle brackets is left out of the count here, while TextMesh Pro
            // shows a tag it does not recognise as visible characters.
            characterCount = Tag.Replace(text, "").Length;
            var links = Link.Matches(text);
            linkInfo = new TMP_LinkInfo[links.Count];
            for (int i = 0; i < links.Count; i++) linkInfo[i] = new TMP_LinkInfo(links[i].Groups[1].Value);
        }
    }

    public struct TMP_LinkInfo
    {
        readonly string m_id;
        public TMP_LinkInfo(string id) { m_id = id; }
        public string GetLinkID() { return m_id; }
    }

    public class TMP_FontAsset : ScriptableObject { }

    public static class TMP_TextUtilities
    {
        // Nothing is laid out, so no link is ever under a point.
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera) { return -1; }
    }
}
