using ZENVORIA.Extensions;
using InControl;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using TMPro;
using BattleTech;
using ZENVORIA;
using BattleTech.UI.Tooltips;
using UnityEngine.UI;

namespace BattleTech.UI.TMProWrapper 
{
    /// <summary>
    /// Remake of LocalizableText component from Localization Project.
    /// </summary>
    public class LocalizableText : TextMeshProUGUI, ILayoutElement, ITooltip
    {
        #region Hooks into base LocalizableText class
        [SerializeField]
        [HideInInspector]
        private string m_nonLocalizedText = "";
        [SerializeField]
        protected bool m_disableFormattingAndLocalization = false;
        /// <summary>Saved last set of unlocalized text.</summary>
        private string m_lastText;

        /// <summary>The non-localized text object.</summary>
        protected Localize.Text m_localizableText;

        /// <summary>if this is false, this object will not be localized automatically. Only setting the value property will trigger a localization</summary>
        public bool m_localize = true;

        /// <summary>Flag to stop initialization from being called twice.</summary>
        [NonSerialized]
        private bool initialized;
        /// <summary>Caching the base font.</summary>
        protected TMP_FontAsset m_baseFont;

        /// <summary>Get the original localized text value.</summary>
        public string OriginalText
        {
            // ToString(false) yields the source text without localization.
            get { return m_localizableText.ToString(false); }
        }

        /// <summary>Is autolocalization enabled?</summary>
        public bool GetAutoLocalize()
        {
            // The disable flag wins over m_localize, so auto-localization is off whenever
            // formatting is disabled.
            return m_localize && !m_disableFormattingAndLocalization;
        }

        /// <summary>Enable/disable autolocalization.</summary>
        public void SetAutoLocalize(bool value)
        {
            m_localize = value;
            // Refreshes at once so the toggle shows without waiting for another text change.
            RefreshText();
        }

        /// <summary>Get the name of the font asset, or "(null)" if it doesn't exist.</summary>
        private string getFontName(TMP_FontAsset font)
        {
            return font == null ? "(null)" : font.name;
        }

        #region messages
        protected override void Awake()
        {
            // Set before base.Awake so the base component treats the alignment as already
            // converted.
            m_isAlignmentEnumConverted = true;
                
            base.Awake();

            // Localization and font conversion only run at play time. In the editor m_text stays
            // as authored.
            if (Application.isPlaying)
            {
                // Keeps the raw serialized text before it is replaced by localized output.
                m_lastText = m_text;

                // A serialized localizable text takes priority. Only when it is null or empty does
                // the authored m_text become the source.
                if (Localize.Text.IsNullOrEmpty(m_localizableText))
                {
                    m_localizableText = new Localize.Text(m_text);
                }
                m_text = m_localizableText.ToString(true);

                // Figure out the right base font and set it localized here
                m_baseFont = m_fontAsset;
                // m_baseFont must be cached first, because the conversion starts from it.
                SetLocalizedFont();

                // Must be set before RefreshText, which calls Awake when not initialized. Setting
                // it later would re-enter Awake without end.
                initialized = true;

                // Force a refresh so that the text will stick
                RefreshText();
            }

            // The link setup has no play-mode check, so event objects and a tooltip handler are
            // created in edit mode too. The tooltip hook returns early outside play mode.
            ZENVORIALinkFunctionality_Awake();
            ZENVORIATextTooltipFunctionality_Awake();
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            ZENVORIATextTooltipFunctionality_OnEnable();
        }

        protected override void Start()
        {
            base.Start();

            ZENVORIATextTooltipFunctionality_Start();
        }

        #endregion

        protected override void OnDestroy()
        {
            base.OnDestroy();

            ZENVORIATextTooltipFunctionality_OnDestroy();
        }

        /// <summary>Converts and sets the font based on the IFontProvider</summary>
        /// <returns>If the font asset changed.</returns>
        public bool SetLocalizedFont()
        {
            // SetFont also overwrites m_baseFont, so after a change later conversions start from
            // the converted font, not the authored one.
            Localize.IFontProvider provider = Localize.Strings.FontProvider;
            // if there is no font provider, there is nothing to convert
            if (provider == null)
            {
                return false;
            }

            // if there is a provider, convert the font
            TMP_FontAsset fontAsset = provider.ConvertFontForCulture(Localize.Strings.CurrentCulture, m_baseFont);
            // if the font changed from the font cache, update
            if (fontAsset != m_baseFont)
            {
                SetFont(fontAsset);
                return true;
            }
            return false;

        }

        /// <summary>Directly sets the font, settint what type of font it is automatically.</summary>
        public void SetFont(TMP_FontAsset value)
        {
            // Early out.
            if (m_fontAsset == value || base.gameObject.hideFlags == HideFlags.HideInHierarchy)
            {
                // Objects hidden in the hierarchy never get a new font, matching the same check in
                // RefreshText.
                return;
            }

            // Set the font
            if (value == null)
            {
                // Null falls back to the cached base font.
                value = m_baseFont;
            }
            m_fontAsset = value;
            // also set the base font
            m_baseFont = value;

            // The flags below make TMP reparse and rebuild both mesh and layout with the new
            // font's metrics.
            LoadFontAsset();

            m_havePropertiesChanged = true;
            m_isCalculateSizeRequired = true;
            m_isInputParsingRequired = true;
            SetVerticesDirty();
            SetLayoutDirty();

        }

        /// <summary>
        /// Reads only the first part's text. Returns "(null)" when the text or its parts are null,
        /// or when there are no parts.
        /// </summary>
        private string getLocalizableTextValue(Localize.Text localizableText)
        {
            return (localizableText == null || localizableText.m_parts == null || localizableText.m_parts.Count <= 0)
                ? "(null)"
                : localizableText.m_parts[0].text;
        }

        /// <summary>
        /// With formatting disabled the arguments are dropped and the raw string is shown as is.
        /// </summary>
        private void SetLocalizableText(string nonLocalizedValue, params object[] nonLocalizedArgs)
        {
            if (!m_disableFormattingAndLocalization)
            {
                m_localizableText = new Localize.Text(nonLocalizedValue, nonLocalizedArgs);
            }
            else
            {
                m_text = nonLocalizedValue;
            }
        }

        /// <summary>
        /// Replaces the text so that it respects the localization flags. It is used internally, 
        /// but is also useful when you change the Application.systemLanguage variable.
        /// </summary>
        public void RefreshText(bool forceDirty = false)
        {

            // Easy case; we are not doing localization or formatting 
            if (m_disableFormattingAndLocalization)
            {
                // Only marks the mesh dirty. m_text already holds whatever was set directly.
                SetDirty();
                return;
            }

            // Make sure we are initialized before running during Awake
            if (!this.initialized)
            {
                // RefreshText can be called before Unity has run Awake on this component. Awake
                // then runs its own refresh, and this call repeats it.
                this.Awake();
            }

            // Outside play mode, or with m_localize off, the source text is shown unlocalized.
            bool forceLocalization = Application.isPlaying && m_localize;

            string localizedText = m_localizableText.ToString(forceLocalization);
            // forceDirty rebuilds even when the text is unchanged. Objects hidden in the hierarchy
            // are never updated.
            if ((localizedText != m_text || forceDirty) && base.gameObject.hideFlags != HideFlags.HideInHierarchy)
            {
                m_text = localizedText;
                // Send dirty messages
                SetDirty();
            }

            // Runs on every refresh, so a culture change picks up the new font even when the text
            // itself did not change.
            SetLocalizedFont();

        }

        private void SetDirty()
        {
            // Points TMP back at m_text as its input before the flags force a full reparse and
            // relayout.
            m_inputSource = TMP_Text.TextInputSources.String;

            m_havePropertiesChanged = true;
            m_isCalculateSizeRequired = true;
            m_isInputParsingRequired = true;
            SetVerticesDirty();
            SetLayoutDirty();
        }

        /// <summary>
        /// Clears the text and refreshes it
        /// </summary>
        public virtual void ClearText()
        {
            m_lastText = m_text;
            m_localizableText = new Localize.Text();
            RefreshText();
        }

        /// <summary>
        /// Sets the text to the provided text string, just like in Unity's implementation. 
        /// If you have no need to preserve the legacy function signature, you should use SetText(Localize.Text) instead. 
        /// It is more accurate and requires less processing, since it does not need to re-parse out the MBCS symbols.
        /// </summary>
        /// <param name="nonLocalizedString">string containing what the unlocalized text</param>
        public virtual void SetText(Localize.Text nonLocalizedString)
        {
            m_lastText = m_text;
            if (m_disableFormattingAndLocalization)
            {
                // In disabled mode only the flattened, unlocalized string is kept.
                m_text = nonLocalizedString.ToString(false);
            }
            else
            {
                m_localizableText = nonLocalizedString;
            }
            RefreshText();
        }

        /// <summary>
        /// Override the TextBase SetText with the new LocalizableText name.
        /// This requires a manual localization string, which can then still be overriden with localized values.
        /// </summary>
        /// <param name="localizableText">string containing what the unlocalized text</param>
        public virtual void SetText(string localizableText, params object[] localizableValues)
        {
            m_lastText = m_text;
            if (m_disableFormattingAndLocalization)
            {
                m_text = localizableText;
            }
            else if (!string.IsNullOrEmpty(localizableText))
            {
                // A null or empty string is never wrapped with arguments; it resets to an empty
                // text instead.
                SetLocalizableText(localizableText, localizableValues);
            }
            else
            {
                m_localizableText = new Localize.Text();
            }
            RefreshText();
        }

        /// <summary>
        /// Appends the new text to the existing string value. Used during initialization.
        /// Does not reparse directives, but can still add NumberTags.
        /// </summary>
        public virtual void AppendTextAndRefresh(string nonLocalizedText, params object[] nonLocalizedValues)
        {
            AppendTextWithoutRefresh(nonLocalizedText, nonLocalizedValues);
            RefreshText();
        }

        /// <summary>
        /// Appends the new text to the existing string value. Used during initialization.
        /// Does not reparse directives, but can still add NumberTags.
        /// </summary>
        public virtual void AppendTextWithoutRefresh(string nonLocalizedText, params object[] nonLocalizedValues)
        {
            if (m_disableFormattingAndLocalization)
            {
                // The raw-text path neither records m_lastText nor marks the mesh dirty. The
                // caller has to refresh.
                m_text += nonLocalizedText;
            }
            else
            {
                m_lastText = m_text;
                AppendLocalizedText(nonLocalizedText, nonLocalizedValues);
                // Appending null or empty text leaves the mesh untouched.
                if (!string.IsNullOrEmpty(nonLocalizedText))
                {
                    SetDirty();
                }
            }
        }

        /// <summary>
        /// Appends the new text to the existing localized string value. Used during initialization.
        /// </summary>
        public virtual void AppendText(Localize.Text nonLocalizedText)
        {
            // Nothing is refreshed or marked dirty here, and in disabled mode the text is ignored.
            // Call RefreshText afterwards.
            if (!m_disableFormattingAndLocalization)
            {
                m_localizableText.Add(nonLocalizedText);
            }
        }

        /// <summary>Appends a new line, and auto-localizes if it is set.</summary>
        public virtual void AppendLine()
        {
            // Goes through the same path as any append, so in disabled mode the newline lands in
            // m_text directly.
            AppendTextWithoutRefresh("\n");
        }

        /// <summary>Appends a new line, and auto-localizes if it is set.</summary>
        public virtual void AppendLine(string nonLocalizedText, params object[] nonLocalizedValues)
        {
            AppendTextWithoutRefresh(nonLocalizedText, nonLocalizedValues); 
            AppendTextWithoutRefresh("\n");
        }

        /// <summary>
        /// Appends the English source text to the existing localized string value on a new line. 
        /// Used during initialization.
        /// </summary>
        public virtual void AppendLine(Localize.Text nonLocalizedText)
        {
            // Requires m_localizableText to exist; at play time Awake creates it. Nothing is
            // refreshed.
            m_localizableText.AppendLine(nonLocalizedText);
        }

        /// <summary>Appends the new text to the existing non-localized string value.</summary>
        private void AppendLocalizedText(string nonLocalizedValue, params object[] nonLocalizedArgs)
        {
            // Created lazily so appends made before Awake still have a target.
            if (m_localizableText == null)
            {
                m_localizableText = new Localize.Text();
            }
            if (!m_disableFormattingAndLocalization)
            {
                m_localizableText.Append(nonLocalizedValue, nonLocalizedArgs);
            }
            else
            {
                m_text += nonLocalizedValue;
            }
        }
        #endregion

        #region NEW CODE ADAPTED FROM UGUI

        #region LINKS
        /// <summary>
        /// Link clicked event.
        /// </summary>
        [SerializeField]
        private LinkClickedEvent onLinkClicked = new LinkClickedEvent();

        /// <summary>
        /// Link clicked event.
        /// </summary>
        [Serializable]
        public class LinkClickedEvent : UnityEvent<string, PointerEventData> { }



        /// <summary>
        /// Link enter event.
        /// </summary>
        [SerializeField]
        private LinkEnterEvent onLinkEntered = new LinkEnterEvent();

        /// <summary>
        /// Link enter event
        /// </summary>
        [Serializable]
        public class LinkEnterEvent : UnityEvent<string> { }



        /// <summary>
        /// Link Exit event
        /// </summary>
        [SerializeField]
        private LinkExitEvent onLinkExited = new LinkExitEvent();

        /// <summary>
        /// Link Exit event
        /// </summary>
        [Serializable]
        public class LinkExitEvent : UnityEvent<string> { }

        /// <summary>
        /// Format string any link should use
        /// </summary>
        private const string LINK_FORMAT_STRING = "<link={0}>{1}</link>";

        /// <summary>
        /// A last inddex is "invalid" if it is -1
        /// </summary>
        private const int invalidLinkIndex = -1;

        /// <summary>
        /// Local variable to track what link the mouse is currently over
        /// </summary>
        private int lastLinkIndex = invalidLinkIndex;

        /// <summary>Getter for <see cref="onLinkClicked">onLinkClicked</see>.</summary>
        public LinkClickedEvent OnLinkClicked { get { return onLinkClicked; } }

        /// <summary>Getter for <see cref="OnLinkEntered">OnLinkEntered</see>.</summary>
        public LinkEnterEvent OnLinkEntered { get { return onLinkEntered; } }

        /// <summary>Getter for <see cref="OnlinkExited">OnlinkExited</see>.</summary>
        public LinkExitEvent OnLinkExited { get { return onLinkExited; } }

        /// <summary>
        /// Read in Awake. After changing it at runtime, call SetEventHandler to add or remove the
        /// handler.
        /// </summary>
        [Tooltip("determines if hover functionality is enabled")]
        [SerializeField]
        private bool linksEnabled = false;

        /// <summary>
        /// True only while the pointer is over this element. It gates the per-frame link hit test
        /// in Update.
        /// </summary>
        private bool textIsLive = false;

        /// <summary>Getter and Setter for <see cref="linksEnabled"/>.</summary>
        public bool LinksEnabled
        {
            get { return linksEnabled; }
            set { linksEnabled = value; }
        }        

        private LocalizableText _textMesh;
        //Retained so links still work, but probably needs rewrite anyway to make sure links work properly with tooltip system.

        /// <summary>Stores whether we are using a canvas Camera for link detection.</summary>
        public bool useCam { get; private set; }

        /// <summary>Update which is called every frame, if 'interactable' is true.</summary>
        public void Update()
        {

            #region NEW CODE BLOCK: Links with new tooltip behavior
            ZENVORIALinkFunctionality_Update();
            ZENVORIATextTooltipFunctionality_Update();
            #endregion NEW CODE
        }
        #region Functions to hook into Unity/Base code
        private void ZENVORIALinkFunctionality_Awake()
        {
            #region if statement from core ZENVORIA_TextMeshProUGUI.Awake()
            if (onLinkClicked == null)
            {
                onLinkClicked = new LinkClickedEvent();
            }

            if (onLinkEntered == null)
            {
                onLinkEntered = new LinkEnterEvent();
            }

            if (onLinkExited == null)
            {
                onLinkExited = new LinkExitEvent();
            }

            // An existing TooltipEventHandler on the object is reused before a new one is added.
            if (linksEnabled && eventHandler == null)
            {
                eventHandler = this.GetComponent<TooltipEventHandler>();

                // If no reference found, add one
                if (eventHandler == null)
                {
                    eventHandler = this.gameObject.AddComponent<TooltipEventHandler>();
                    // Need to set this to true since the event handler doesn't work otherwise
                    // Any click that makes it to this element will be raised to the handler,
                    raycastTarget = true;

                }
            }
            #endregion

            #region assignment block from ZENVORIA_TextMeshProUGUI.Awake()
            if (linksEnabled)
            {
                // Listeners are only wired when links are enabled and a handler exists.
                SetListeners();
            }

            #endregion

            #region variable init from ZENVORIA_TextMeshProUGUI
            // Self-reference handed to the TMP text utilities for hit testing and link info.
            _textMesh = this;
            #endregion
        }

        private void ZENVORIALinkFunctionality_Update()
        {
            #region code from top of ZENVORIA_TextMeshProUGUI.Update()
            if (!Application.isPlaying) return;
            #endregion

            if (textIsLive)
            {
                LinkHoverUpdate();
            }
        }

        private void ZENVORIALinkFunctionality_OnValidate()
        {
            if (linksEnabled && !raycastTarget)
                Debug.Log("Raycasting is turned off and links enabled for " + this.name + " without this Link's will not function");
        }

        private void ZENVORIALinkFunctionality_OnPointerClick(PointerEventData eventData)
        {
        }

        private void ZENVORIALinkFunctionality_OnPointerEnter(PointerEventData eventData)
        {
            if (linksEnabled)
            {
                textIsLive = true;
            }
        }

        private void ZENVORIALinkFunctionality_OnPointerExit(PointerEventData eventData)
        {
            if (linksEnabled)
            {
                textIsLive = false;

                // An exit fires only if a link was being hovered. Resetting the index stops a
                // second exit from firing for the same link.
                if (onLinkExited != null && lastLinkIndex != invalidLinkIndex)
                {
                    string linkID = GetLinkID(lastLinkIndex);
                    if (linkID != null)
                    {
                        onLinkExited.Invoke(linkID);
                        lastLinkIndex = invalidLinkIndex; // This is to avoid recalling OnExit when OnExit is called (from UIManager :< )
                    }
                }
            }
        }

        void SetListeners()
        {
            if (eventHandler != null)
            {
                eventHandler.Init();
                eventHandler.onPointerEnter.AddListener(ZENVORIALinkFunctionality_OnPointerEnter);
                eventHandler.onPointerExit.AddListener(ZENVORIALinkFunctionality_OnPointerExit);
                eventHandler.onPointerClick.AddListener(ZENVORIALinkFunctionality_OnPointerClick);
            }
        }

        /// <summary>
        /// Brings the handler in line with linksEnabled: adds and wires one when enabled, removes
        /// it at once when disabled. The new handler gets this element's ID.
        /// </summary>
        public void SetEventHandler()
        {
            if (linksEnabled && eventHandler == null)
            {
                eventHandler = this.gameObject.AddComponent<TooltipEventHandler>();
                eventHandler.SetObjectID(ID);
                SetListeners();
            }
            else if (!linksEnabled && eventHandler != null)
            {
                DestroyImmediate(eventHandler);
                eventHandler = null;
            }
        }

        /// <summary>
        /// Continuously checks to see whether the mouse is still over a link or not while it's hovered over the block of text containing links
        /// </summary>
        int FindLinkIndex()
        {
            // A Screen Space - Camera canvas needs the UI camera to map the mouse position. Other
            // render modes pass a null camera.
            if ((canvas!=null) && (canvas.renderMode ==  RenderMode.ScreenSpaceCamera))
            {
                useCam = true;
            }
            else
            {
                useCam = false;
            }

            // useCam is kept because tooltip spawning reuses it. It reflects the most recent hit
            // test.
            Camera cam = useCam ? LazySingletonBehavior<TooltipManager>.Instance.UICamera : null;

            // Returns -1 when no link is under the mouse.
            return TMP_TextUtilities.FindIntersectingLink(_textMesh, Input.mousePosition, cam);
        }

        /// <summary>
        /// Retrieves the ID of the hovered link if it is valid, otherwise return null
        /// </summary>
        string GetLinkID(int linkIndex)
        {
            string linkID;

            // Any index outside the link info array, including -1, yields null.
            if (linkIndex < 0 || linkIndex > _textMesh.textInfo.linkInfo.Length - 1)
            {
                return null;
            }

            linkID = _textMesh.textInfo.linkInfo[linkIndex].GetLinkID();

            return linkID;
        }

        /// <summary>
        /// Hover functionality code.
        /// </summary>
        void LinkHoverUpdate()
        {
            int linkIndex = FindLinkIndex();
            string linkID;

            // When the hovered link changes, the previous link's exit fires first. For example,
            // moving straight from link 2 to link 3 fires exit for 2 and sets linkIndex to -1. The
            // early return then records -1, and enter for 3 fires on the next frame.
            if (linkIndex != lastLinkIndex)
            {
                linkID = GetLinkID(lastLinkIndex);
                if (linkID != null)
                {
                    //if we are hovering off a link, set linkIndex to -1 and invoke the exited action
                    linkIndex = invalidLinkIndex;
                    onLinkExited.Invoke(linkID);
                }
                //if no exiting link was found, do nothing and return
            }

            //if we weren't, but are now hovering over a link, set linkIndex to that link and invoke the entered action
            //need to still check for if linkIndex == lastLinkIndex in case on end hover, we immediately entered a new link
            if (linkIndex == invalidLinkIndex || linkIndex == lastLinkIndex)
            {
                // No link, or the same link as last frame, updates state without raising any
                // event.
                lastLinkIndex = linkIndex;
                return;
            }

            linkID = GetLinkID(linkIndex);

            if (linkID != null)
            {
                onLinkEntered.Invoke(linkID);
            }
            //if no new link was found, do nothing and return

            lastLinkIndex = linkIndex;
        }

        /// <summary>
        /// For example, ("a", "b") gives "&lt;link=a&gt;b&lt;/link&gt;".
        /// </summary>
        public static string GetLinkFormatedString(string link, string linkText)
        {
            return string.Format(LINK_FORMAT_STRING, link, linkText);
        }
        #endregion
        #endregion END LINKS
        #endregion END CODE BLOCK

        #region Context Override

        private GameContext contextOverride;
        /// <summary>
        /// Allows overriding of tooltip behaviors for this element, based on a different context. 
        /// </summary>
        public void SetContextOverride(GameContext contextOverride)
        {
            // Until cleared, the override replaces the global context both when formatting tooltip
            // text and when resolving context items.
            this.contextOverride = contextOverride;
        }

        /// <summary>
        /// Clears out any existing context overrides. 
        /// </summary>
        public void ClearContextOverride()
        {
            this.contextOverride = null;
        }
        #endregion Context Override


        #region Tooltip Behaviors
        /// <summary>ID used for tooltip instances</summary>
        public ulong ID
        {
            // Assigned in Awake at play time by TooltipUtilities.AssignID. It is combined with
            // each link's tooltip ID when spawning.
            get; set;
        }

        #region components
        /// <summary>Event-virtual component that will bring up tooltips, when attached to a component</summary>
        [SerializeField]
        private TooltipEventHandler eventHandler;

        /// <summary>Varient output mode parsing. Output text for UI in different modes.</summary>
        public enum OutputMode
        {
            /// <summary>Normal TMP output.</summary>
            TMP,
            /// <summary>Debug logging version. Used for parser verification.</summary>
            Plus,
            /// <summary>Debug inspector version. Used for parser verification.</summary>
            Debug,
            /// <summary>Source escape code. Used for parser verification.</summary>
            Source
        }

        /// <summary>
        /// Non-TMP modes take effect only when DebugBridge.TestToolsEnabled is set. Otherwise the
        /// TMP path is always used.
        /// </summary>
        [SerializeField]
        [Tooltip("TMP is the default / expected behavior. Other options are for debug purposes. In release mode, all options default to TMP")]
        private OutputMode outputMode = OutputMode.TMP;

        /// <summary>
        /// Merged over the UIManager global options. If those cannot be reached, these options are
        /// used alone.
        /// </summary>
        [SerializeField]
        [Tooltip("Modying these values overrides the UIManager global text tooltip format options.")]
        private TextTooltipFormatOptions overrideFormatOptions;

        #endregion
        // Cached value used during initialization.
        private Localize.Text lastOutputText;
        #endregion 

        #region Functions to hook into Unity/Base code
        private void ZENVORIATextTooltipFunctionality_Awake()
        {
            if (!Application.isPlaying) return;

            TooltipUtilities.AssignID(this);

        }

        private void ZENVORIATextTooltipFunctionality_Start()
        {
            if (!Application.isPlaying) return;

            // Added in Start and removed in OnDestroy, both only in play mode.
            OnLinkEntered.AddListener(OnLinkEnteredHandler);
            OnLinkExited.AddListener(OnLinkExitedHandler);
            OnLinkClicked.AddListener(OnLinkClickedHandler);
            // Parse link syntax if no external class has done so yet
            if (parsedTooltipText.NumGenerated <= 0)
            {
                ParseTMPText();
            }
        }

        private void ZENVORIATextTooltipFunctionality_OnEnable()
        {
            if (!Application.isPlaying) { return; }

            // Rebuilds the output even when the source text has not changed.
            ProcessChangedText(true);
        }

        private void ZENVORIATextTooltipFunctionality_OnDestroy()
        {
            if (!Application.isPlaying) return;

            OnLinkEntered.RemoveListener(OnLinkEnteredHandler);
            OnLinkExited.RemoveListener(OnLinkExitedHandler);
            OnLinkClicked.RemoveListener(OnLinkClickedHandler);
        }

        private void ZENVORIATextTooltipFunctionality_Update()
        {
            if (!Application.isPlaying) { return; }

            // Runs every frame, but the check is a cheap reference comparison.
            ProcessChangedText(false);

        }
        #endregion

        #region Functions to modify/change functionality
        public void ProcessChangedText(bool forceRefresh)
        {
            // Reference comparison, not string equality. After UpdateTMPText, SetText makes
            // m_localizableText the same object as lastOutputText, so later frames skip the
            // reparse until another Text instance is assigned.
            if (m_localizableText == lastOutputText)
            {
                if (forceRefresh)
                {
                    Refresh();
                }
                return;
            }

            ParseTMPText();
            Refresh();
        }

        /// <summary>
        /// Reparses and always rebuilds the output, so the current context and format options are
        /// applied again.
        /// </summary>
        public void RefreshLocalizedTooltips()
        {
            ParseTMPText();
            ProcessChangedText(true);

        }
        private void ParseTMPText()
        {
            // Parse localized tag-defined data
            Localize.Text inputText = m_localizableText;
            parsedTooltipText.Parse(inputText);

            // Tooltip formatting follows LinksEnabled.
            parsedTooltipText.SetFormattingEnabled(LinksEnabled);
        }
        #endregion

        #region PRIVATE FUNCTIONS
        private BattleTech.UI.Tooltips.TextTooltipParser parsedTooltipText = new BattleTech.UI.Tooltips.TextTooltipParser();
        private void OnLinkEnteredHandler(string link)
        {
            Debug.Log("Hover begin in Texttooltip");
            // The same ':' separator is passed in every link handler, so the lookups agree on the
            // link format.
            BattleTech.UI.Tooltips.TextTooltipData tmpTooltipData = parsedTooltipText.GetTooltipFromID(link, ':');
            if (tmpTooltipData == null)
            {
                Debug.Log("No data found with link " + link);
                return;
            }

            // Bitwise OR of this element's ID and the link's tooltip ID. For example, 0x100 | 0x3
            // gives 0x103.
            ulong nextID = ID | tmpTooltipData.ID;
            string prefab = tmpTooltipData.PrefabName;
            object ctx = GetContextItem(tmpTooltipData.ContextString);
            LazySingletonBehavior<TooltipManager>.Instance.SpawnTooltip(ctx, nextID, ID, -1.0f, prefab, useCam);
        }

        private void OnLinkExitedHandler(string link)
        {
            if (parsedTooltipText.GetTooltipFromID(link, ':') == null)
            {
                Debug.Log("No data found with link " + link);
                return;
            }

            LazySingletonBehavior<TooltipManager>.Instance.ClearTooltip();
        }

        private void OnLinkClickedHandler(string link, PointerEventData eventData)
        {
            // Only right-button clicks go further.
            if (eventData.button != PointerEventData.InputButton.Right)
            {
                return;
            }

            BattleTech.UI.Tooltips.TextTooltipData tmpTooltipData = parsedTooltipText.GetTooltipFromID(link, ':');
            if (tmpTooltipData == null)
            {
                Debug.Log("No data found with link " + link);
                return;
            }

            object ctx = GetContextItem(tmpTooltipData.ContextString);
        }

        private void Refresh()
        {
            // With no generated tooltips the text is left untouched. Recording the reference stops
            // ProcessChangedText from reparsing on every frame.
            if (parsedTooltipText.NumGenerated <= 0)
            {
                lastOutputText = m_localizableText;
                return;
            }
            UpdateTMPText();
        }

        private void UpdateTMPText()
        {
            // If the string builder output is being used, then we want to handle formatting on this component as well
            if (DebugBridge.TestToolsEnabled && outputMode == OutputMode.Debug)
            {
                lastOutputText = parsedTooltipText.ToDebug();
            }
            else if (DebugBridge.TestToolsEnabled && outputMode == OutputMode.Plus)
            {
                lastOutputText = parsedTooltipText.ToPlus();
            }
            else if (DebugBridge.TestToolsEnabled && outputMode == OutputMode.Source)
            {
                lastOutputText = new Localize.Text(parsedTooltipText.InputString);
            }
            else
            {
                GameContext eventContext = GetGameContext();
                TextTooltipFormatOptions formatOptions = GetFinalFormatOptions();

                lastOutputText = parsedTooltipText.ToTMP(eventContext, formatOptions);
            }

            // With formatting enabled, this stores lastOutputText as m_localizableText. The next
            // ProcessChangedText then sees no change.
            SetText(lastOutputText);
        }

        private void ResetTMP()
        {
            if (parsedTooltipText == null)
            {
                return;
            }

            SetText(parsedTooltipText.InputString);
        }

        private TextTooltipFormatOptions GetFinalFormatOptions()
        {
            // Logs an error and falls back to this component's own override options.
            if (!LazySingletonBehavior<UIManager>.HasInstance || LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants == null)
            {
                Debug.LogError("Could not access UILookAndColorConstants");
                return overrideFormatOptions;
            }

            return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.GlobalTextTooltipFormatting.ApplyOtherOnToThis(overrideFormatOptions);
        }

        private GameContext GetGameContext()
        {
            if (contextOverride != null)
            {
                return contextOverride;
            }

            return TooltipUtilities.GetGameContext();
        }

        private object GetContextItem(string objectTagString)
        {
            // Resolved against the effective context, so any context override applies here as
            // well.
            return TooltipUtilities.GetContextItem(GetGameContext(), objectTagString);
        }
        #endregion
    }
}
