/*
 * Base for one difficulty setting row, holding the setting, the default and current option
 * indices, the header, the tooltip and the career score modifier text. Subclasses call Initialize
 * first, then move curIdx as the player edits. A row counts as modified when curIdx differs from
 * defaultIdx, which Reset relies on to decide whether anything needs undoing.
 */
using BattleTech.UI.TMProWrapper;
using BattleTech.UI.Tooltips;
using UnityEngine;

namespace BattleTech.UI
{
    public abstract class SGDifficultySettingObject : MonoBehaviour
    {
        public SimGameDifficulty.DifficultySetting Setting { get; protected set; }
        [SerializeField] protected LocalizableText header;
        [SerializeField] protected ZENVORIATooltip tooltip;
        [SerializeField] protected LocalizableText careerScoreModText;
        /// <summary>
        /// Index into Setting.Options that Reset returns to; RestoreDefaultSetting replaces it with
        /// the setting's own default.
        /// </summary>
        protected int defaultIdx = 0;
        protected int curIdx = 0;
        private const float InvalidModifier = -1f;
        protected SimGameDifficultySettingsModule thisModule;
        protected bool initialized = false;
        public bool Initialized => initialized;
        public abstract bool Reset();
        public abstract bool RestoreDefaultSetting();
        public abstract void OnPooled();

        public virtual void Initialize(SimGameDifficultySettingsModule module, SimGameDifficulty.DifficultySetting setting,
            int defaultIndex)
        {
            thisModule = module;
            Setting = setting;
            defaultIdx = defaultIndex;
            curIdx = defaultIndex;
            header.SetText(setting.Name);
            // The tooltip is rebuilt from the setting's ID, name and tooltip text, after clearing
            // any data left from earlier use.
            var description = new BaseDescriptionDef(setting.ID, setting.Name, setting.Tooltip, null);
            tooltip.ClearObjects();
            tooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(description));
            UpdateCareerModifierText();
            initialized = true;
        }

        public virtual void SetDefaultIndex(int i)
        {
            defaultIdx = i;
        }

        public virtual void SetCurIndex(int i)
        {
            curIdx = i;
            UpdateCareerModifierText();
        }

        public virtual int GetCurIndex()
        {
            return curIdx;
        }

        public virtual bool IsModified()
        {
            return defaultIdx != curIdx;
        }

        public virtual void UpdateCareerModifierText()
        {
            if (careerScoreModText == null)
                return;
            float currentModifier = CurCareerModifier();
            // The label is hidden when the module says difficulty data should not be shown, but
            // its text is still updated below.
            if (currentModifier == InvalidModifier || (thisModule != null && !thisModule.ShouldShowDifficultyData()))
            {
                careerScoreModText.gameObject.SetActive(false);
            }
            else
            {
                careerScoreModText.gameObject.SetActive(true);
            }

            // Formatted with two decimals, so 0.25 reads as 0.25 and 1 reads as 1.00.
            careerScoreModText.SetText(string.Format("{0:n2}", currentModifier));
        }

        public virtual float CurCareerModifier()
        {
            // curIdx must lie within Setting.Options, or the indexer throws.
            float modifier = Setting.Options[curIdx].CareerScoreModifier;
            // Values of -1 or below collapse to 0, so -1.5 gives 0, while -0.5 is returned
            // unchanged.
            if (modifier <= InvalidModifier)
                return 0;
            return modifier;
        }
    }
}
