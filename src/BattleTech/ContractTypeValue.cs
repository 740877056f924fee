/*
 * Carries one contract type's database flags, reward multiplier and art references, plus checks
 * derived from its ID. The database constructor copies every column from the contract-type row.
 * The parameterless constructor leaves all fields at their defaults and is what GetEmptyEnumValue
 * returns. The setters are protected, so only this class and subclasses can change the values.
 */
using System;
using BattleTech.Data;
using ZENVORIA.Util;
using fastJSON;

namespace BattleTech
{
    public class ContractTypeValue : EnumValue
    {
        public ContractTypeValue()
        { }

        public ContractTypeValue(EnumValue_MDD enumValueRow, ContractType_MDD contractTypeRow)
            : base(enumValueRow)
        {
            // The row's Version is cast to int here.
            this.Version = (int)contractTypeRow.Version;
            this.IsSinglePlayerProcedural = contractTypeRow.IsSinglePlayerProcedural;
            this.IsStory = contractTypeRow.IsStory;
            this.IsRestoration = contractTypeRow.IsRestoration;
            this.CustomMusic = contractTypeRow.CustomMusic;
            this.IsMultiplayer = contractTypeRow.IsMultiplayer;
            this.UsesFury = contractTypeRow.UsesFury;
            this.UsesSecondScaledStructureValues = contractTypeRow.UsesSecondScaledStructureValues;
            this.ContractRewardMultiplier = contractTypeRow.ContractRewardMultiplier;
            this.Illustration = contractTypeRow.Illustration;
            this.Icon = contractTypeRow.Icon;
            this.IsPublished = contractTypeRow.IsPublished;
        }

        // DB PROPERTIES
        public int Version { get; protected set; }
        public Boolean IsSinglePlayerProcedural { get; protected set; }
        public Boolean IsStory { get; protected set; }
        public Boolean IsRestoration { get; protected set; }
        public String CustomMusic { get; protected set; }
        public Boolean IsMultiplayer { get; protected set; }
        public Boolean UsesFury { get; protected set; }
        public Boolean UsesSecondScaledStructureValues { get; protected set; }
        public float ContractRewardMultiplier { get; protected set; }
        public String Illustration { get; protected set; }
        public String Icon { get; protected set; }
        public Boolean IsPublished { get; protected set; }

        /// <summary>
        /// Computed from the two stored flags and marked to be left out of JSON output.
        /// </summary>
        [JsonIgnore]
        public Boolean IsStoryOrRestoration => IsStory || IsRestoration;

        /// <summary>
        /// Compares ID with ContractTypeEnumeration.INVALID_UNSET, which is 0.
        /// </summary>
        public Boolean IsInvalidUnsetRow => this.ID == ContractTypeEnumeration.INVALID_UNSET;

        /// <summary>
        /// This check and the two below each match one fixed ID exactly: 4, 16 and 47.
        /// </summary>
        public Boolean IsSkirmish => ID == 4;
        public Boolean IsSinglePlayerArenaSkirmish_DEPRECATED => ID == 16; //DEPRECATED

        public Boolean IsTravelOnly => this.ID == 47;

        public override String GetEnumType()
        {
            return ContractTypeEnumeration.TypeName;
        }

        public override EnumValue GetEmptyEnumValue()
        {
            return new ContractTypeValue();
        }
    }
}
