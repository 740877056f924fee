/*
 * Collects a pilot's first name, last name, callsign and pronoun. Every input update strips
 * bracket and control characters from the fields. OnNameIsBlank or OnNameIsNotBlank fires only
 * when the blank state changes. The pronoun selector's index maps to a Gender value. Random names
 * come from a lazily created PilotNameGenerator, and the first name depends on the current gender.
 */
namespace BattleTech.UI {
    using System;
    using System.Text;
    using BattleTech.UI.TMProWrapper;
    using Localize;
    using TMPro;
    using UnityEngine;
    using UnityEngine.Events;
    
    
    public class SGCharacterCreationNamePanel : MonoBehaviour {
        
        public ZENVORIA_InputField firstName;

        public ZENVORIA_InputField lastName;

        public ZENVORIA_InputField callsign;

        public HorizontalScrollSelectorText pronounSelector;

        /// <summary>
        /// The localized word is looked up on first use and cached; an empty string marks it as not
        /// yet cached.
        /// </summary>
        private string _hePronoun = "";
        private string hePronoun {
            get {
                if (this._hePronoun == "") {
                    this._hePronoun = Strings.T("he");
                }
                return this._hePronoun;
            }
        }

        private string _shePronoun = "";
        private string shePronoun {
            get {
                if (this._shePronoun == "") {
                    this._shePronoun = Strings.T("she");
                }
                return this._shePronoun;
            }
        }

        private string _theyPronoun = "";
        private string theyPronoun {
            get {
                if (this._theyPronoun == "") {
                    this._theyPronoun = Strings.T("they");
                }
                return this._theyPronoun;
            }
        }

        /// <summary>
        /// Resyncing nameWasBlank with the current fields means the next input update reports only
        /// a real change. The option order he/she/they matches the gender mapping 0 Male, 1 Female,
        /// 2 NonBinary, and index 1 ("she") starts selected.
        /// </summary>
        public void LoadOptions() {
            this.nameWasBlank = this.NameIsBlank;
            this.pronounSelector.SetOptions(new string[] {
                hePronoun,
                shePronoun,
                theyPronoun
            });
            this.pronounSelector.Select(1);
        }
        
        /// <summary>
        /// The name counts as blank if any of the three fields is null, empty or all whitespace.
        /// For example, "Ann", "  ", "Ace" is blank.
        /// </summary>
        private bool NameIsBlank {
            get {
                if (string.IsNullOrEmpty(this.firstName.text) || Utilities.IsStringAllWhitespace(this.firstName.text)) {
                    return true;
                }
                if (string.IsNullOrEmpty(this.lastName.text) || Utilities.IsStringAllWhitespace(this.lastName.text)) {
                    return true;
                }
                if (string.IsNullOrEmpty(this.callsign.text) || Utilities.IsStringAllWhitespace(this.callsign.text)) {
                    return true;
                }
                return false;
            }
        }

        public System.Action OnNameIsBlank;

        public System.Action OnNameIsNotBlank;
        
        public UnityEvent OnPronounChanged;
        
        /// <summary>
        /// A missing selector, or an index outside 0 to 2, yields INVALID_UNSET.
        /// </summary>
        public Gender gender {
            get {
                if (this.pronounSelector == null) {
                    return Gender.INVALID_UNSET;
                }
                switch (this.pronounSelector.selectionIdx) {
                    case 2: { 
                        return Gender.NonBinary;
                    }
                    case 1: {
                        return Gender.Female;
                    }
                    case 0: {
                        return Gender.Male;
                    }
                    default: {
                        return Gender.INVALID_UNSET;
                    }
                }
            }
        }
        
        private bool nameWasBlank;
        
        private void Awake() {
            this.nameWasBlank = true;
        }
        
        /// <summary>
        /// The handler is chained onto the selector's existing onValueChanged, not swapped in. The
        /// initial state is then reported once, with no null check, so both callbacks must be
        /// assigned before Start runs.
        /// </summary>
        private void Start() {
            if (this.pronounSelector != null) {
                this.pronounSelector.onValueChanged = (UnityAction) System.Delegate.Combine(this.pronounSelector.onValueChanged, new UnityAction(() => {
                    if (this.OnPronounChanged != null) {
                        this.OnPronounChanged.Invoke();
                    }
                }));
            }
            if (!this.NameIsBlank) {
                this.OnNameIsNotBlank();
                return;
            }
            this.OnNameIsBlank();
        }
        
        /// <summary>
        /// The fields are sanitized first. A callback fires only on a transition: if the name was
        /// blank and all three fields are now filled, nameWasBlank turns false and OnNameIsNotBlank
        /// fires. Further edits that stay in the same state fire nothing.
        /// </summary>
        public void OnInputFieldsUpdated() {
            this.firstName.SetText(RemoveInvalidCharactersFrom(this.firstName.text));
            this.lastName.SetText(RemoveInvalidCharactersFrom(this.lastName.text));
            this.callsign.SetText(RemoveInvalidCharactersFrom(this.callsign.text));
            if ((this.nameWasBlank == false) && this.NameIsBlank) {
                this.nameWasBlank = true;
                if (this.OnNameIsBlank != null) {
                    this.OnNameIsBlank.Invoke();
                    return;
                }
            } else if (this.nameWasBlank && (this.NameIsBlank == false)) {
                this.nameWasBlank = false;
                if (this.OnNameIsNotBlank != null) {
                    this.OnNameIsNotBlank.Invoke();
                }
            }
        }
        
        /// <summary>
        /// Drops angle, square and curly brackets plus CR, LF and tab. For example,
        /// "&lt;b&gt;Ace&lt;/b&gt;" becomes "bAce/b".
        /// </summary>
        private string RemoveInvalidCharactersFrom(string name) {
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < name.Length; i++) {
                char c = name[i];
                if (c != '<' && c != '>' && c != '[' &&  c != ']' && c != '{' &&  c != '}' && c != '\r' && c != '\n' && c != '\t'){
                    stringBuilder.Append(name[i]);
                }
            }
            return stringBuilder.ToString();
        }
        
        /// <summary>
        /// The first name depends on the current gender, so the pronoun should be chosen before
        /// randomizing.
        /// </summary>
        public void GenerateRandomName() {
            this.RandomizeFirstName();
            this.RandomizeLastName();
            this.RandomizeCallsign();
        }
        
        /// <summary>
        /// This is the inverse of the gender mapping; any other Gender value leaves the selector
        /// unchanged.
        /// </summary>
        private void SelectPronoun(Gender gender) {
            switch (gender) {
                case Gender.Male: {
                    this.pronounSelector.SelectOption(0);
                    break;
                }
                case Gender.Female: {
                    this.pronounSelector.SelectOption(1);
                    break;
                }
                case Gender.NonBinary: {
                    this.pronounSelector.SelectOption(2);
                    break;
                }
            }
        }
        
        public void RandomizeFirstName() {
            this.firstName.SetText(this.RandomFirstName);
        }
        
        public void RandomizeLastName() {
            this.lastName.SetText(this.RandomLastName);
        }
        
        public void RandomizeCallsign() {
            this.callsign.SetText(this.RandomCallsign);
        }
        
        private string RandomFirstName {
            get {
                return this.pilotNameGenerator.GetFirstName(this.gender);
            }
        }
        
        private string RandomLastName {
            get {
                return this.pilotNameGenerator.GetLastName();
            }
        }
        
        private string RandomCallsign {
            get {
                return this.pilotNameGenerator.GetCallsign();
            }
        }

        private PilotNameGenerator _pilotNameGenerator;
        
        /// <summary>
        /// The generator is created on first use and then reused.
        /// </summary>
        private PilotNameGenerator pilotNameGenerator {
            get {
                if (this._pilotNameGenerator == null) {
                    this._pilotNameGenerator = new PilotNameGenerator();
                }
                return this._pilotNameGenerator;
            }
        }
    }
}
