/*
 * Carries one tag's metadata for tooltips and turns itself into a tooltip reference string.
 */
using BattleTech.Data;
using BattleTech.UI;
using BattleTech.UI.Tooltips;
using UnityEngine;

namespace BattleTech
{
    public class TagDataStruct : IToolTipDataStruct
    {
        public bool IsVisible;
        public bool IsImportant;
        public string NameTag;
        public string DescriptionTag;
        public string FriendlyName;
        public string Tag;

        /// <summary>
        /// The arguments come in a different order from the fields: name fills NameTag and
        /// description fills DescriptionTag.
        /// </summary>
        public TagDataStruct(
            string tag,
            bool isVisible,
            bool isImportant,
            string name,
            string friendlyName,
            string description
            )
        {
            IsVisible = isVisible;
            IsImportant = isImportant;
            NameTag = name;
            FriendlyName = friendlyName;
            DescriptionTag = description;
            Tag = tag;
        }

        /// <summary>
        /// Builds a reference of the form prefix[Tag], taking the prefix from the designer name of
        /// the TagDataStructFetcher tag, and passes FriendlyName as the alternate text. For Tag
        /// PLANET_KURITA this gives prefix[PLANET_KURITA].
        /// </summary>
        public Localize.Text ToToolTipString()
        {
            string toolTipType = GameContextEnumTagToDesignerTag.enumToDesignerMap[GameContextObjectTagEnum.TagDataStructFetcher];
            string toolTipString = string.Format("{0}[{1}]", toolTipType, this.Tag);
            string altString = this.FriendlyName;

            return TooltipUtilities.GetGameContextTooltipString(
                toolTipString,
                altString
                );
        }
    }
}
