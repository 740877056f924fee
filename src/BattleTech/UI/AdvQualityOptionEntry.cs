/*
 * Describes an advanced quality option row as text: its title, or a placeholder when the title
 * field is unset, then every dropdown option's text, comma-separated.
 */
using System.Linq;
using BattleTech.UI.TMProWrapper;
using Localize;
using ZENVORIA.Logging;
using UnityEngine;

namespace BattleTech.UI
{
    public class AdvQualityOptionEntry : MonoBehaviour
    {
        public LocalizableText titleText;
        public ZENVORIA_Dropdown dropdown;

        public override string ToString()
        {
            return string.Format("{0}: {1}", titleText == null ? "NULL NAME" : titleText.text, string.Join(", ", dropdown.options.ConvertAll(x => x.text).ToArray()));
        }
    }
}
