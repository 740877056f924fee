/*
 * Holds the lobby title heading: SetHeader writes a format string with its arguments into the
 * heading text, and Header reads the displayed text back.
 */
using BattleTech.UI.TMProWrapper;
using UnityEngine;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_FE_Skirmish_lobbyTitle")]
    public class SkirmishLobbyTitle : UIModule
    {
        [SerializeField] private LocalizableText _headingText;

        public string Header => _headingText.text;

        public void SetHeader(string value, params object[] args)
        {
            _headingText.SetText(value, args);
        }
    }
}
