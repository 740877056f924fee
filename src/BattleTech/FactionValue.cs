/*
 * Represents a faction value that carries the flags copied from a faction database row. It adds
 * checks for fixed faction IDs and resolves the faction's FactionDef. Identity and ordering come
 * from the base class, so two FactionValue objects with the same ID are equal whatever their
 * flags. The FactionDef is looked up lazily by FactionDefID through the game's DataManager and
 * cached once found. The map color getters fall back to black when no def is found.
 */
using BattleTech.Data;
using UnityEngine;
using System;
using System.Linq;
using fastJSON;

namespace BattleTech
{
    public class FactionValue : EnumValue
    {
        public FactionValue()
            : base()
        {

        }

        /// <summary>
        /// Name and friendly name come from the enum row through the base constructor, while the
        /// flags and the def ID come from the faction row; their private setters keep other classes
        /// from changing them.
        /// </summary>
        public FactionValue(EnumValue_MDD enumValueRow, Faction_MDD factionRow)
            : base(enumValueRow)
        {
            FactionDefID = factionRow.FactionDefID;
            IsRealFaction = factionRow.IsRealFaction;
            IsGreatHouse = factionRow.IsGreatHouse;
            IsClan = factionRow.IsClan;
            IsMercenary = factionRow.IsMercenary;
            IsPirate = factionRow.IsPirate;
            DoesGainReputation = factionRow.DoesGainReputation;
            CanAlly = factionRow.CanAlly;
            IsProceduralContractFaction = factionRow.IsProceduralContractFaction;
            IsPossibleNeutralToAllFaction = factionRow.IsPossibleNeutralToAllFaction;
            IsPossibleHostileToAllFaction = factionRow.IsPossibleHostileToAllFaction;
            IsPossibleAllyFallbackFaction = factionRow.IsPossibleAllyFallbackFaction;
            IsCareerScoringFaction = factionRow.IsCareerScoringFaction;
            IsCareerIgnoredContractTarget = factionRow.IsCareerIgnoredContractTarget;
            IsCareerStartingDisplayFaction = factionRow.IsCareerStartingDisplayFaction;
            IsStoryStartingDisplayFaction = factionRow.IsStoryStartingDisplayFaction;
            HasAIBehaviorVariableScope = factionRow.HasAIBehaviorVariableScope;
        }


        public string FactionDefID { get; private set; }

        public Boolean IsRealFaction { get; private set; }

        public Boolean IsGreatHouse { get; private set; }

        public Boolean IsClan { get; private set; }

        public Boolean IsMercenary { get; private set; }

        public Boolean IsPirate { get; private set; }

        public Boolean DoesGainReputation { get; private set; }

        public Boolean CanAlly { get; private set; }

        public Boolean IsProceduralContractFaction { get; private set; }

        public Boolean IsPossibleNeutralToAllFaction { get; private set; }

        public Boolean IsPossibleHostileToAllFaction { get; private set; }

        public Boolean IsPossibleAllyFallbackFaction { get; private set; }

        public Boolean IsCareerScoringFaction { get; private set; }

        public Boolean IsCareerIgnoredContractTarget { get; private set; }

        public Boolean IsCareerStartingDisplayFaction { get; private set; }

        public Boolean IsStoryStartingDisplayFaction { get; private set; }

        public Boolean HasAIBehaviorVariableScope { get; private set; }

        /// <summary>
        /// A read-only alias for the base ID widened to long; FactionEnumeration casts it back to
        /// int for its dictionary key.
        /// </summary>
        public long FactionID { get { return ID; } }

        public override string GetEnumType()
        {
            return FactionEnumeration.TypeName;
        }

        public override EnumValue GetEmptyEnumValue()
        {
            return new FactionValue();
        }


        #region Common Functions

        /// <summary>
        /// These checks compare ID against hard-coded values, several of which match the getters in
        /// FactionEnumeration; for example, ID 0 here pairs with GetInvalidUnsetFactionValue.
        /// </summary>
        public Boolean IsInvalidUnset
        {
            get { return ID == 0; }
        }

        public Boolean IsMercenaryReviewBoard
        {
            get { return ID == 12; }
        }

        public Boolean IsPlayer1sMercUnit
        {
            get { return ID == 15; }
        }

        public Boolean IsPlayer2sMercUnit
        {
            get { return ID == 16; }
        }
        
        public Boolean IsOwner
        {
            get { return ID == 1000; }
        }

        public Boolean IsAuriganDirectorate
        {
            get { return ID == 9; }
        }

        public Boolean IsAuriganRestoration
        {
            get { return ID == 10; }
        }

        public Boolean IsAuriganPirates
        {
            get { return ID == 13; }
        }

        public Boolean IsTaurianConcordatr
        {
            get { return ID == 7; }
        }

        public Boolean IsLiao
        {
            get { return ID == 3; }
        }

        public Boolean IsDavion
        {
            get { return ID == 2; }
        }

        public Boolean IsMarik
        {
            get { return ID == 5; }
        }


        /// <summary>
        /// Caches the manager only once the game object exists; until then it returns null and
        /// retries on the next read.
        /// </summary>
        private BattleTech.Data.DataManager DataManager
        {
            get
            {
                if (dataManager == null && UnityGameInstance.BattleTechGame != null)
                {
                    dataManager = UnityGameInstance.BattleTechGame.DataManager;
                }

                return dataManager;
            }
        }
        private BattleTech.Data.DataManager dataManager;

        /// <summary>
        /// Once set, the cached def is never cleared, so it stays tied to the manager that first
        /// supplied it.
        /// </summary>
        private FactionDef factionDef;
        [JsonIgnore]
        public FactionDef FactionDef
        {
            get
            {
                // A missing def leaves the field null, so the lookup is retried on every read
                // until it succeeds.
                if (factionDef == null && DataManager != null)
                {
                    if (DataManager.Factions.Keys.Contains(FactionDefID))
                    {
                        factionDef = DataManager.Factions.Get(FactionDefID);
                    }
                }

                return factionDef;
            }
        }

        public Color GetMapColor()
        {
            // Black is returned when no def is found; otherwise the def sets the color through its
            // out parameter.
            Color mapColor = Color.black;
            if (FactionDef != null)
            {
                FactionDef.GetFactionMapColor(out mapColor);
            }
            return mapColor;
        }

        public Color GetMapBorderColor()
        {
            Color mapBorderColor = Color.black;
            if (FactionDef != null)
            {
                FactionDef.GetFactionMapBorderColor(out mapBorderColor);
            }
            return mapBorderColor;
        }

        #endregion
    }
}
