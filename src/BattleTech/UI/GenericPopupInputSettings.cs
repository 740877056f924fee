/*
 * Plain data holder for a popup text-input field: its name, masking and character flags, sample
 * text, length limit and a string callback.
 */
using System;

namespace BattleTech.UI {
    public class GenericPopupInputSettings {
        public string InputFieldName { get; set; }
        public bool ObscureInput { get; set; }
        public bool Alhpanumeric { get; set; }
        public string SampleText { get; set; }
        public int InputLimit { get; set; }
        public Action<string> Callback { get; set; }
    }
}
