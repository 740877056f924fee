using pb = global::Google.Protobuf;

namespace BattleTech.DataObjects {
    public sealed class PilotDefDataContract : global::Google.Protobuf.IMessage<PilotDefDataContract>, global::System.IEquatable<PilotDefDataContract>, global::Google.Protobuf.IDeepCloneable<PilotDefDataContract> {
        /// <summary>Field number for the "SerializedJSONString1" field.</summary>
        public const int SerializedJSONString1FieldNumber = 1;
        private string serializedJSONString1_ = "";
        /// <summary>Field number for the "Description1" field.</summary>
        public const int Description1FieldNumber = 2;
        private global::BattleTech.DataObjects.NestedClass description1_;
        /// <summary>Field number for the "BaseGunnery1" field.</summary>
        public const int BaseGunnery1FieldNumber = 3;
        private int baseGunnery1_;
        /// <summary>Field number for the "BonusGunnery1" field.</summary>
        public const int BonusGunnery1FieldNumber = 4;
        private int bonusGunnery1_;
        /// <summary>Field number for the "BasePiloting1" field.</summary>
        public const int BasePiloting1FieldNumber = 5;
        private int basePiloting1_;
        /// <summary>Field number for the "BonusPiloting1" field.</summary>
        public const int BonusPiloting1FieldNumber = 6;
        private int bonusPiloting1_;
        /// <summary>Field number for the "BaseGuts1" field.</summary>
        public const int BaseGuts1FieldNumber = 7;
        private int baseGuts1_;
        /// <summary>Field number for the "BonusGuts1" field.</summary>
        public const int BonusGuts1FieldNumber = 8;
        private int bonusGuts1_;
        /// <summary>Field number for the "BaseTactics1" field.</summary>
        public const int BaseTactics1FieldNumber = 9;
        private int baseTactics1_;
        /// <summary>Field number for the "BonusTactics1" field.</summary>
        public const int BonusTactics1FieldNumber = 10;
        private int bonusTactics1_;
        /// <summary>Field number for the "ExperienceUnspent1" field.</summary>
        public const int ExperienceUnspent1FieldNumber = 11;
        private int experienceUnspent1_;
        /// <summary>Field number for the "ExperienceSpent1" field.</summary>
        public const int ExperienceSpent1FieldNumber = 12;
        private int experienceSpent1_;
        /// <summary>Field number for the "Injuries1" field.</summary>
        public const int Injuries1FieldNumber = 13;
        private int injuries1_;
        /// <summary>Field number for the "Morale1" field.</summary>
        public const int Morale1FieldNumber = 14;
        private int morale1_;
        /// <summary>Field number for the "Voice1" field.</summary>
        public const int Voice1FieldNumber = 15;
        private string voice1_ = "";
        /// <summary>Field number for the "AbilityDefNames1" field.</summary>
        public const int AbilityDefNames1FieldNumber = 16;
        private global::BattleTech.DataObjects.FlattenedArray abilityDefNames1_;
        /// <summary>Field number for the "AIPersonality1" field.</summary>
        public const int AIPersonality1FieldNumber = 17;
        private global::BattleTech.DataObjects.EnumMember aIPersonality1_;
        /// <summary>Field number for the "PilotTags1" field.</summary>
        public const int PilotTags1FieldNumber = 18;
        private global::BattleTech.DataObjects.NestedClass pilotTags1_;
        /// <summary>Field number for the "PilotCost1" field.</summary>
        public const int PilotCost1FieldNumber = 19;
        private int pilotCost1_;
        /// <summary>Field number for the "Health1" field.</summary>
        public const int Health1FieldNumber = 20;
        private int health1_;
        /// <summary>Field number for the "LethalInjury1" field.</summary>
        public const int LethalInjury1FieldNumber = 21;
        private bool lethalInjury1_;
        /// <summary>Field number for the "Incapacitated1" field.</summary>
        public const int Incapacitated1FieldNumber = 22;
        private bool incapacitated1_;
        /// <summary>Field number for the "PortraitSettings1" field.</summary>
        public const int PortraitSettings1FieldNumber = 23;
        private global::BattleTech.DataObjects.NestedClass portraitSettings1_;
        /// <summary>Field number for the "PortraitSettingsJson1" field.</summary>
        public const int PortraitSettingsJson1FieldNumber = 24;
        private string portraitSettingsJson1_ = "";
        /// <summary>Field number for the "TimeoutRemaining1" field.</summary>
        public const int TimeoutRemaining1FieldNumber = 25;
        private int timeoutRemaining1_;
        /// <summary>Field number for the "MechKills1" field.</summary>
        public const int MechKills1FieldNumber = 26;
        private int mechKills1_;
        /// <summary>Field number for the "OtherKills1" field.</summary>
        public const int OtherKills1FieldNumber = 27;
        private int otherKills1_;
        /// <summary>Field number for the "MissionsPiloted1" field.</summary>
        public const int MissionsPiloted1FieldNumber = 28;
        private int missionsPiloted1_;
        /// <summary>Field number for the "MissionsEjected1" field.</summary>
        public const int MissionsEjected1FieldNumber = 29;
        private int missionsEjected1_;
        /// <summary>Field number for the "LifetimeInjuries1" field.</summary>
        public const int LifetimeInjuries1FieldNumber = 30;
        private int lifetimeInjuries1_;
        /// <summary>Field number for the "DateOfHire1" field.</summary>
        public const int DateOfHire1FieldNumber = 31;
        private int dateOfHire1_;
        /// <summary>Field number for the "IsImmortal1" field.</summary>
        public const int IsImmortal1FieldNumber = 32;
        private bool isImmortal1_;
        /// <summary>Field number for the "IsFree1" field.</summary>
        public const int IsFree1FieldNumber = 33;
        private bool isFree1_;
        /// <summary>Field number for the "IsExperienceLocked1" field.</summary>
        public const int IsExperienceLocked1FieldNumber = 34;
        private bool isExperienceLocked1_;
        /// <summary>Field number for the "IsRonin1" field.</summary>
        public const int IsRonin1FieldNumber = 35;
        private bool isRonin1_;
        /// <summary>Field number for the "IsVanguard1" field.</summary>
        public const int IsVanguard1FieldNumber = 36;
        private bool isVanguard1_;
        /// <summary>Field number for the "GUID1" field.</summary>
        public const int GUID1FieldNumber = 37;
        private string gUID1_ = "";
        /// <summary>Field number for the "PortraitSettingsID1" field.</summary>
        public const int PortraitSettingsID1FieldNumber = 38;
        private string portraitSettingsID1_ = "";
        /// <summary>Field number for the "RecentInjuryDescription1" field.</summary>
        public const int RecentInjuryDescription1FieldNumber = 39;
        private string recentInjuryDescription1_ = "";
        /// <summary>Field number for the "DateOfDeath1" field.</summary>
        public const int DateOfDeath1FieldNumber = 40;
        private int dateOfDeath1_;
        /// <summary>Field number for the "DiedInSystemID1" field.</summary>
        public const int DiedInSystemID1FieldNumber = 41;
        private string diedInSystemID1_ = "";
        /// <summary>Field number for the "RecentInjuryDamageType1" field.</summary>
        public const int RecentInjuryDamageType1FieldNumber = 42;
        private global::BattleTech.DataObjects.EnumMember recentInjuryDamageType1_;
        /// <summary>Field number for the "RecentInjuryPilotedActorID1" field.</summary>
        public const int RecentInjuryPilotedActorID1FieldNumber = 43;
        private string recentInjuryPilotedActorID1_ = "";
        /// <summary>Field number for the "RecentInjurySourceActorID1" field.</summary>
        public const int RecentInjurySourceActorID1FieldNumber = 44;
        private string recentInjurySourceActorID1_ = "";
        /// <summary>Field number for the "RecentInjurySourceWeaponID1" field.</summary>
        public const int RecentInjurySourceWeaponID1FieldNumber = 45;
        private string recentInjurySourceWeaponID1_ = "";
        /// <summary>Field number for the "RecentInjuryOverrideString1" field.</summary>
        public const int RecentInjuryOverrideString1FieldNumber = 46;
        private string recentInjuryOverrideString1_ = "";
        /// <summary>Field number for the "RoninRequiresWhitelist1" field.</summary>
        public const int RoninRequiresWhitelist1FieldNumber = 47;
        private bool roninRequiresWhitelist1_;

        private static readonly global::Google.Protobuf.MessageParser<PilotDefDataContract> _parser = new global::Google.Protobuf.MessageParser<PilotDefDataContract>(() => new PilotDefDataContract());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public PilotDefDataContract() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public PilotDefDataContract(PilotDefDataContract other) : this() {
            serializedJSONString1_ = other.serializedJSONString1_;
            Description1 = other.description1_ != null ? other.Description1.Clone() : null;
            baseGunnery1_ = other.baseGunnery1_;
            bonusGunnery1_ = other.bonusGunnery1_;
            basePiloting1_ = other.basePiloting1_;
            bonusPiloting1_ = other.bonusPiloting1_;
            baseGuts1_ = other.baseGuts1_;
            bonusGuts1_ = other.bonusGuts1_;
            baseTactics1_ = other.baseTactics1_;
            bonusTactics1_ = other.bonusTactics1_;
            experienceUnspent1_ = other.experienceUnspent1_;
            experienceSpent1_ = other.experienceSpent1_;
            injuries1_ = other.injuries1_;
            morale1_ = other.morale1_;
            voice1_ = other.voice1_;
            AbilityDefNames1 = other.abilityDefNames1_ != null ? other.AbilityDefNames1.Clone() : null;
            AIPersonality1 = other.aIPersonality1_ != null ? other.AIPersonality1.Clone() : null;
            PilotTags1 = other.pilotTags1_ != null ? other.PilotTags1.Clone() : null;
            pilotCost1_ = other.pilotCost1_;
            health1_ = other.health1_;
            lethalInjury1_ = other.lethalInjury1_;
            incapacitated1_ = other.incapacitated1_;
            PortraitSettings1 = other.portraitSettings1_ != null ? other.PortraitSettings1.Clone() : null;
            portraitSettingsJson1_ = other.portraitSettingsJson1_;
            timeoutRemaining1_ = other.timeoutRemaining1_;
            mechKills1_ = other.mechKills1_;
            otherKills1_ = other.otherKills1_;
            missionsPiloted1_ = other.missionsPiloted1_;
            missionsEjected1_ = other.missionsEjected1_;
            lifetimeInjuries1_ = other.lifetimeInjuries1_;
            dateOfHire1_ = other.dateOfHire1_;
            isImmortal1_ = other.isImmortal1_;
            isFree1_ = other.isFree1_;
            isExperienceLocked1_ = other.isExperienceLocked1_;
            isRonin1_ = other.isRonin1_;
            isVanguard1_ = other.isVanguard1_;
            gUID1_ = other.gUID1_;
            portraitSettingsID1_ = other.portraitSettingsID1_;
            recentInjuryDescription1_ = other.recentInjuryDescription1_;
            dateOfDeath1_ = other.dateOfDeath1_;
            diedInSystemID1_ = other.diedInSystemID1_;
            RecentInjuryDamageType1 = other.recentInjuryDamageType1_ != null ? other.RecentInjuryDamageType1.Clone() : null;
            recentInjuryPilotedActorID1_ = other.recentInjuryPilotedActorID1_;
            recentInjurySourceActorID1_ = other.recentInjurySourceActorID1_;
            recentInjurySourceWeaponID1_ = other.recentInjurySourceWeaponID1_;
            recentInjuryOverrideString1_ = other.recentInjuryOverrideString1_;
            roninRequiresWhitelist1_ = other.roninRequiresWhitelist1_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public PilotDefDataContract Clone() {
            return new PilotDefDataContract(this);
        }

        [global::System.ObsoleteAttribute] [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string SerializedJSONString1 {
            get { return serializedJSONString1_; }
            set {
                serializedJSONString1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::BattleTech.DataObjects.NestedClass Description1 {
            get { return description1_; }
            set {
                description1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int BaseGunnery1 {
            get { return baseGunnery1_; }
            set {
                baseGunnery1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int BonusGunnery1 {
            get { return bonusGunnery1_; }
            set {
                bonusGunnery1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int BasePiloting1 {
            get { return basePiloting1_; }
            set {
                basePiloting1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int BonusPiloting1 {
            get { return bonusPiloting1_; }
            set {
                bonusPiloting1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int BaseGuts1 {
            get { return baseGuts1_; }
            set {
                baseGuts1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int BonusGuts1 {
            get { return bonusGuts1_; }
            set {
                bonusGuts1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int BaseTactics1 {
            get { return baseTactics1_; }
            set {
                baseTactics1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int BonusTactics1 {
            get { return bonusTactics1_; }
            set {
                bonusTactics1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int ExperienceUnspent1 {
            get { return experienceUnspent1_; }
            set {
                experienceUnspent1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int ExperienceSpent1 {
            get { return experienceSpent1_; }
            set {
                experienceSpent1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Injuries1 {
            get { return injuries1_; }
            set {
                injuries1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Morale1 {
            get { return morale1_; }
            set {
                morale1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Voice1 {
            get { return voice1_; }
            set {
                voice1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::BattleTech.DataObjects.FlattenedArray AbilityDefNames1 {
            get { return abilityDefNames1_; }
            set {
                abilityDefNames1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::BattleTech.DataObjects.EnumMember AIPersonality1 {
            get { return aIPersonality1_; }
            set {
                aIPersonality1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::BattleTech.DataObjects.NestedClass PilotTags1 {
            get { return pilotTags1_; }
            set {
                pilotTags1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int PilotCost1 {
            get { return pilotCost1_; }
            set {
                pilotCost1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Health1 {
            get { return health1_; }
            set {
                health1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool LethalInjury1 {
            get { return lethalInjury1_; }
            set {
                lethalInjury1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Incapacitated1 {
            get { return incapacitated1_; }
            set {
                incapacitated1_ = value;
            }
        }

        [global::System.ObsoleteAttribute] [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::BattleTech.DataObjects.NestedClass PortraitSettings1 {
            get { return portraitSettings1_; }
            set {
                portraitSettings1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string PortraitSettingsJson1 {
            get { return portraitSettingsJson1_; }
            set {
                portraitSettingsJson1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int TimeoutRemaining1 {
            get { return timeoutRemaining1_; }
            set {
                timeoutRemaining1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int MechKills1 {
            get { return mechKills1_; }
            set {
                mechKills1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int OtherKills1 {
            get { return otherKills1_; }
            set {
                otherKills1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int MissionsPiloted1 {
            get { return missionsPiloted1_; }
            set {
                missionsPiloted1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int MissionsEjected1 {
            get { return missionsEjected1_; }
            set {
                missionsEjected1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int LifetimeInjuries1 {
            get { return lifetimeInjuries1_; }
            set {
                lifetimeInjuries1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int DateOfHire1 {
            get { return dateOfHire1_; }
            set {
                dateOfHire1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsImmortal1 {
            get { return isImmortal1_; }
            set {
                isImmortal1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsFree1 {
            get { return isFree1_; }
            set {
                isFree1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsExperienceLocked1 {
            get { return isExperienceLocked1_; }
            set {
                isExperienceLocked1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsRonin1 {
            get { return isRonin1_; }
            set {
                isRonin1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsVanguard1 {
            get { return isVanguard1_; }
            set {
                isVanguard1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string GUID1 {
            get { return gUID1_; }
            set {
                gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string PortraitSettingsID1 {
            get { return portraitSettingsID1_; }
            set {
                portraitSettingsID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.ObsoleteAttribute] [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string RecentInjuryDescription1 {
            get { return recentInjuryDescription1_; }
            set {
                recentInjuryDescription1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int DateOfDeath1 {
            get { return dateOfDeath1_; }
            set {
                dateOfDeath1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string DiedInSystemID1 {
            get { return diedInSystemID1_; }
            set {
                diedInSystemID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::BattleTech.DataObjects.EnumMember RecentInjuryDamageType1 {
            get { return recentInjuryDamageType1_; }
            set {
                recentInjuryDamageType1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string RecentInjuryPilotedActorID1 {
            get { return recentInjuryPilotedActorID1_; }
            set {
                recentInjuryPilotedActorID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string RecentInjurySourceActorID1 {
            get { return recentInjurySourceActorID1_; }
            set {
                recentInjurySourceActorID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string RecentInjurySourceWeaponID1 {
            get { return recentInjurySourceWeaponID1_; }
            set {
                recentInjurySourceWeaponID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string RecentInjuryOverrideString1 {
            get { return recentInjuryOverrideString1_; }
            set {
                recentInjuryOverrideString1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool RoninRequiresWhitelist1 {
            get { return roninRequiresWhitelist1_; }
            set {
                roninRequiresWhitelist1_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            return Equals(other as PilotDefDataContract);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(PilotDefDataContract other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (SerializedJSONString1 != other.SerializedJSONString1) return false;
            if (!object.Equals(Description1, other.Description1)) return false;
            if (BaseGunnery1 != other.BaseGunnery1) return false;
            if (BonusGunnery1 != other.BonusGunnery1) return false;
            if (BasePiloting1 != other.BasePiloting1) return false;
            if (BonusPiloting1 != other.BonusPiloting1) return false;
            if (BaseGuts1 != other.BaseGuts1) return false;
            if (BonusGuts1 != other.BonusGuts1) return false;
            if (BaseTactics1 != other.BaseTactics1) return false;
            if (BonusTactics1 != other.BonusTactics1) return false;
            if (ExperienceUnspent1 != other.ExperienceUnspent1) return false;
            if (ExperienceSpent1 != other.ExperienceSpent1) return false;
            if (Injuries1 != other.Injuries1) return false;
            if (Morale1 != other.Morale1) return false;
            if (Voice1 != other.Voice1) return false;
            if (!object.Equals(AbilityDefNames1, other.AbilityDefNames1)) return false;
            if (!object.Equals(AIPersonality1, other.AIPersonality1)) return false;
            if (!object.Equals(PilotTags1, other.PilotTags1)) return false;
            if (PilotCost1 != other.PilotCost1) return false;
            if (Health1 != other.Health1) return false;
            if (LethalInjury1 != other.LethalInjury1) return false;
            if (Incapacitated1 != other.Incapacitated1) return false;
            if (!object.Equals(PortraitSettings1, other.PortraitSettings1)) return false;
            if (PortraitSettingsJson1 != other.PortraitSettingsJson1) return false;
            if (TimeoutRemaining1 != other.TimeoutRemaining1) return false;
            if (MechKills1 != other.MechKills1) return false;
            if (OtherKills1 != other.OtherKills1) return false;
            if (MissionsPiloted1 != other.MissionsPiloted1) return false;
            if (MissionsEjected1 != other.MissionsEjected1) return false;
            if (LifetimeInjuries1 != other.LifetimeInjuries1) return false;
            if (DateOfHire1 != other.DateOfHire1) return false;
            if (IsImmortal1 != other.IsImmortal1) return false;
            if (IsFree1 != other.IsFree1) return false;
            if (IsExperienceLocked1 != other.IsExperienceLocked1) return false;
            if (IsRonin1 != other.IsRonin1) return false;
            if (IsVanguard1 != other.IsVanguard1) return false;
            if (GUID1 != other.GUID1) return false;
            if (PortraitSettingsID1 != other.PortraitSettingsID1) return false;
            if (RecentInjuryDescription1 != other.RecentInjuryDescription1) return false;
            if (DateOfDeath1 != other.DateOfDeath1) return false;
            if (DiedInSystemID1 != other.DiedInSystemID1) return false;
            if (!object.Equals(RecentInjuryDamageType1, other.RecentInjuryDamageType1)) return false;
            if (RecentInjuryPilotedActorID1 != other.RecentInjuryPilotedActorID1) return false;
            if (RecentInjurySourceActorID1 != other.RecentInjurySourceActorID1) return false;
            if (RecentInjurySourceWeaponID1 != other.RecentInjurySourceWeaponID1) return false;
            if (RecentInjuryOverrideString1 != other.RecentInjuryOverrideString1) return false;
            if (RoninRequiresWhitelist1 != other.RoninRequiresWhitelist1) return false;
            return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            int hash = 1;
            if (SerializedJSONString1.Length != 0) hash ^= SerializedJSONString1.GetHashCode();
            if (description1_ != null) hash ^= Description1.GetHashCode();
            if (BaseGunnery1 != 0) hash ^= BaseGunnery1.GetHashCode();
            if (BonusGunnery1 != 0) hash ^= BonusGunnery1.GetHashCode();
            if (BasePiloting1 != 0) hash ^= BasePiloting1.GetHashCode();
            if (BonusPiloting1 != 0) hash ^= BonusPiloting1.GetHashCode();
            if (BaseGuts1 != 0) hash ^= BaseGuts1.GetHashCode();
            if (BonusGuts1 != 0) hash ^= BonusGuts1.GetHashCode();
            if (BaseTactics1 != 0) hash ^= BaseTactics1.GetHashCode();
            if (BonusTactics1 != 0) hash ^= BonusTactics1.GetHashCode();
            if (ExperienceUnspent1 != 0) hash ^= ExperienceUnspent1.GetHashCode();
            if (ExperienceSpent1 != 0) hash ^= ExperienceSpent1.GetHashCode();
            if (Injuries1 != 0) hash ^= Injuries1.GetHashCode();
            if (Morale1 != 0) hash ^= Morale1.GetHashCode();
            if (Voice1.Length != 0) hash ^= Voice1.GetHashCode();
            if (abilityDefNames1_ != null) hash ^= AbilityDefNames1.GetHashCode();
            if (aIPersonality1_ != null) hash ^= AIPersonality1.GetHashCode();
            if (pilotTags1_ != null) hash ^= PilotTags1.GetHashCode();
            if (PilotCost1 != 0) hash ^= PilotCost1.GetHashCode();
            if (Health1 != 0) hash ^= Health1.GetHashCode();
            if (LethalInjury1 != false) hash ^= LethalInjury1.GetHashCode();
            if (Incapacitated1 != false) hash ^= Incapacitated1.GetHashCode();
            if (portraitSettings1_ != null) hash ^= PortraitSettings1.GetHashCode();
            if (PortraitSettingsJson1.Length != 0) hash ^= PortraitSettingsJson1.GetHashCode();
            if (TimeoutRemaining1 != 0) hash ^= TimeoutRemaining1.GetHashCode();
            if (MechKills1 != 0) hash ^= MechKills1.GetHashCode();
            if (OtherKills1 != 0) hash ^= OtherKills1.GetHashCode();
            if (MissionsPiloted1 != 0) hash ^= MissionsPiloted1.GetHashCode();
            if (MissionsEjected1 != 0) hash ^= MissionsEjected1.GetHashCode();
            if (LifetimeInjuries1 != 0) hash ^= LifetimeInjuries1.GetHashCode();
            if (DateOfHire1 != 0) hash ^= DateOfHire1.GetHashCode();
            if (IsImmortal1 != false) hash ^= IsImmortal1.GetHashCode();
            if (IsFree1 != false) hash ^= IsFree1.GetHashCode();
            if (IsExperienceLocked1 != false) hash ^= IsExperienceLocked1.GetHashCode();
            if (IsRonin1 != false) hash ^= IsRonin1.GetHashCode();
            if (IsVanguard1 != false) hash ^= IsVanguard1.GetHashCode();
            if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
            if (PortraitSettingsID1.Length != 0) hash ^= PortraitSettingsID1.GetHashCode();
            if (RecentInjuryDescription1.Length != 0) hash ^= RecentInjuryDescription1.GetHashCode();
            if (DateOfDeath1 != 0) hash ^= DateOfDeath1.GetHashCode();
            if (DiedInSystemID1.Length != 0) hash ^= DiedInSystemID1.GetHashCode();
            if (recentInjuryDamageType1_ != null) hash ^= RecentInjuryDamageType1.GetHashCode();
            if (RecentInjuryPilotedActorID1.Length != 0) hash ^= RecentInjuryPilotedActorID1.GetHashCode();
            if (RecentInjurySourceActorID1.Length != 0) hash ^= RecentInjurySourceActorID1.GetHashCode();
            if (RecentInjurySourceWeaponID1.Length != 0) hash ^= RecentInjurySourceWeaponID1.GetHashCode();
            if (RecentInjuryOverrideString1.Length != 0) hash ^= RecentInjuryOverrideString1.GetHashCode();
            if (RoninRequiresWhitelist1 != false) hash ^= RoninRequiresWhitelist1.GetHashCode();
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            if (SerializedJSONString1.Length != 0) {
                output.WriteRawTag(10);
                output.WriteString(SerializedJSONString1);
            }
            if (description1_ != null) {
                output.WriteRawTag(18);
                output.WriteMessage(Description1);
            }
            if (BaseGunnery1 != 0) {
                output.WriteRawTag(24);
                output.WriteInt32(BaseGunnery1);
            }
            if (BonusGunnery1 != 0) {
                output.WriteRawTag(32);
                output.WriteInt32(BonusGunnery1);
            }
            if (BasePiloting1 != 0) {
                output.WriteRawTag(40);
                output.WriteInt32(BasePiloting1);
            }
            if (BonusPiloting1 != 0) {
                output.WriteRawTag(48);
                output.WriteInt32(BonusPiloting1);
            }
            if (BaseGuts1 != 0) {
                output.WriteRawTag(56);
                output.WriteInt32(BaseGuts1);
            }
            if (BonusGuts1 != 0) {
                output.WriteRawTag(64);
                output.WriteInt32(BonusGuts1);
            }
            if (BaseTactics1 != 0) {
                output.WriteRawTag(72);
                output.WriteInt32(BaseTactics1);
            }
            if (BonusTactics1 != 0) {
                output.WriteRawTag(80);
                output.WriteInt32(BonusTactics1);
            }
            if (ExperienceUnspent1 != 0) {
                output.WriteRawTag(88);
                output.WriteInt32(ExperienceUnspent1);
            }
            if (ExperienceSpent1 != 0) {
                output.WriteRawTag(96);
                output.WriteInt32(ExperienceSpent1);
            }
            if (Injuries1 != 0) {
                output.WriteRawTag(104);
                output.WriteInt32(Injuries1);
            }
            if (Morale1 != 0) {
                output.WriteRawTag(112);
                output.WriteInt32(Morale1);
            }
            if (Voice1.Length != 0) {
                output.WriteRawTag(122);
                output.WriteString(Voice1);
            }
            if (abilityDefNames1_ != null) {
                output.WriteRawTag(130, 1);
                output.WriteMessage(AbilityDefNames1);
            }
            if (aIPersonality1_ != null) {
                output.WriteRawTag(138, 1);
                output.WriteMessage(AIPersonality1);
            }
            if (pilotTags1_ != null) {
                output.WriteRawTag(146, 1);
                output.WriteMessage(PilotTags1);
            }
            if (PilotCost1 != 0) {
                output.WriteRawTag(152, 1);
                output.WriteInt32(PilotCost1);
            }
            if (Health1 != 0) {
                output.WriteRawTag(160, 1);
                output.WriteInt32(Health1);
            }
            if (LethalInjury1 != false) {
                output.WriteRawTag(168, 1);
                output.WriteBool(LethalInjury1);
            }
            if (Incapacitated1 != false) {
                output.WriteRawTag(176, 1);
                output.WriteBool(Incapacitated1);
            }
            if (portraitSettings1_ != null) {
                output.WriteRawTag(186, 1);
                output.WriteMessage(PortraitSettings1);
            }
            if (PortraitSettingsJson1.Length != 0) {
                output.WriteRawTag(194, 1);
                output.WriteString(PortraitSettingsJson1);
            }
            if (TimeoutRemaining1 != 0) {
                output.WriteRawTag(200, 1);
                output.WriteInt32(TimeoutRemaining1);
            }
            if (MechKills1 != 0) {
                output.WriteRawTag(208, 1);
                output.WriteInt32(MechKills1);
            }
            if (OtherKills1 != 0) {
                output.WriteRawTag(216, 1);
                output.WriteInt32(OtherKills1);
            }
            if (MissionsPiloted1 != 0) {
                output.WriteRawTag(224, 1);
                output.WriteInt32(MissionsPiloted1);
            }
            if (MissionsEjected1 != 0) {
                output.WriteRawTag(232, 1);
                output.WriteInt32(MissionsEjected1);
            }
            if (LifetimeInjuries1 != 0) {
                output.WriteRawTag(240, 1);
                output.WriteInt32(LifetimeInjuries1);
            }
            if (DateOfHire1 != 0) {
                output.WriteRawTag(248, 1);
                output.WriteInt32(DateOfHire1);
            }
            if (IsImmortal1 != false) {
                output.WriteRawTag(128, 2);
                output.WriteBool(IsImmortal1);
            }
            if (IsFree1 != false) {
                output.WriteRawTag(136, 2);
                output.WriteBool(IsFree1);
            }
            if (IsExperienceLocked1 != false) {
                output.WriteRawTag(144, 2);
                output.WriteBool(IsExperienceLocked1);
            }
            if (IsRonin1 != false) {
                output.WriteRawTag(152, 2);
                output.WriteBool(IsRonin1);
            }
            if (IsVanguard1 != false) {
                output.WriteRawTag(160, 2);
                output.WriteBool(IsVanguard1);
            }
            if (GUID1.Length != 0) {
                output.WriteRawTag(170, 2);
                output.WriteString(GUID1);
            }
            if (PortraitSettingsID1.Length != 0) {
                output.WriteRawTag(178, 2);
                output.WriteString(PortraitSettingsID1);
            }
            if (RecentInjuryDescription1.Length != 0) {
                output.WriteRawTag(186, 2);
                output.WriteString(RecentInjuryDescription1);
            }
            if (DateOfDeath1 != 0) {
                output.WriteRawTag(192, 2);
                output.WriteInt32(DateOfDeath1);
            }
            if (DiedInSystemID1.Length != 0) {
                output.WriteRawTag(202, 2);
                output.WriteString(DiedInSystemID1);
            }
            if (recentInjuryDamageType1_ != null) {
                output.WriteRawTag(210, 2);
                output.WriteMessage(RecentInjuryDamageType1);
            }
            if (RecentInjuryPilotedActorID1.Length != 0) {
                output.WriteRawTag(218, 2);
                output.WriteString(RecentInjuryPilotedActorID1);
            }
            if (RecentInjurySourceActorID1.Length != 0) {
                output.WriteRawTag(226, 2);
                output.WriteString(RecentInjurySourceActorID1);
            }
            if (RecentInjurySourceWeaponID1.Length != 0) {
                output.WriteRawTag(234, 2);
                output.WriteString(RecentInjurySourceWeaponID1);
            }
            if (RecentInjuryOverrideString1.Length != 0) {
                output.WriteRawTag(242, 2);
                output.WriteString(RecentInjuryOverrideString1);
            }
            if (RoninRequiresWhitelist1 != false) {
                output.WriteRawTag(248, 2);
                output.WriteBool(RoninRequiresWhitelist1);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (SerializedJSONString1.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(SerializedJSONString1);
            }
            if (description1_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description1);
            }
            if (BaseGunnery1 != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(BaseGunnery1);
            }
            if (BonusGunnery1 != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(BonusGunnery1);
            }
            if (BasePiloting1 != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(BasePiloting1);
            }
            if (BonusPiloting1 != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(BonusPiloting1);
            }
            if (BaseGuts1 != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(BaseGuts1);
            }
            if (BonusGuts1 != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(BonusGuts1);
            }
            if (BaseTactics1 != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(BaseTactics1);
            }
            if (BonusTactics1 != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(BonusTactics1);
            }
            if (ExperienceUnspent1 != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(ExperienceUnspent1);
            }
            if (ExperienceSpent1 != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(ExperienceSpent1);
            }
            if (Injuries1 != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Injuries1);
            }
            if (Morale1 != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Morale1);
            }
            if (Voice1.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Voice1);
            }
            if (abilityDefNames1_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(AbilityDefNames1);
            }
            if (aIPersonality1_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(AIPersonality1);
            }
            if (pilotTags1_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(PilotTags1);
            }
            if (PilotCost1 != 0) {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(PilotCost1);
            }
            if (Health1 != 0) {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(Health1);
            }
            if (LethalInjury1 != false) {
                size += 2 + 1;
            }
            if (Incapacitated1 != false) {
                size += 2 + 1;
            }
            if (portraitSettings1_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(PortraitSettings1);
            }
            if (PortraitSettingsJson1.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(PortraitSettingsJson1);
            }
            if (TimeoutRemaining1 != 0) {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(TimeoutRemaining1);
            }
            if (MechKills1 != 0) {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(MechKills1);
            }
            if (OtherKills1 != 0) {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(OtherKills1);
            }
            if (MissionsPiloted1 != 0) {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(MissionsPiloted1);
            }
            if (MissionsEjected1 != 0) {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(MissionsEjected1);
            }
            if (LifetimeInjuries1 != 0) {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(LifetimeInjuries1);
            }
            if (DateOfHire1 != 0) {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(DateOfHire1);
            }
            if (IsImmortal1 != false) {
                size += 2 + 1;
            }
            if (IsFree1 != false) {
                size += 2 + 1;
            }
            if (IsExperienceLocked1 != false) {
                size += 2 + 1;
            }
            if (IsRonin1 != false) {
                size += 2 + 1;
            }
            if (IsVanguard1 != false) {
                size += 2 + 1;
            }
            if (GUID1.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(GUID1);
            }
            if (PortraitSettingsID1.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(PortraitSettingsID1);
            }
            if (RecentInjuryDescription1.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(RecentInjuryDescription1);
            }
            if (DateOfDeath1 != 0) {
                size += 2 + pb::CodedOutputStream.ComputeInt32Size(DateOfDeath1);
            }
            if (DiedInSystemID1.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(DiedInSystemID1);
            }
            if (recentInjuryDamageType1_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(RecentInjuryDamageType1);
            }
            if (RecentInjuryPilotedActorID1.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(RecentInjuryPilotedActorID1);
            }
            if (RecentInjurySourceActorID1.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(RecentInjurySourceActorID1);
            }
            if (RecentInjurySourceWeaponID1.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(RecentInjurySourceWeaponID1);
            }
            if (RecentInjuryOverrideString1.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(RecentInjuryOverrideString1);
            }
            if (RoninRequiresWhitelist1 != false) {
                size += 2 + 1;
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(PilotDefDataContract other) {
            if (other == null) {
                return;
            }
            if (other.SerializedJSONString1.Length != 0) {
                SerializedJSONString1 = other.SerializedJSONString1;
            }
            if (other.description1_ != null) {
                if (description1_ == null) {
                    description1_ = new global::BattleTech.DataObjects.NestedClass();
                }
                Description1.MergeFrom(other.Description1);
            }
            if (other.BaseGunnery1 != 0) {
                BaseGunnery1 = other.BaseGunnery1;
            }
            if (other.BonusGunnery1 != 0) {
                BonusGunnery1 = other.BonusGunnery1;
            }
            if (other.BasePiloting1 != 0) {
                BasePiloting1 = other.BasePiloting1;
            }
            if (other.BonusPiloting1 != 0) {
                BonusPiloting1 = other.BonusPiloting1;
            }
            if (other.BaseGuts1 != 0) {
                BaseGuts1 = other.BaseGuts1;
            }
            if (other.BonusGuts1 != 0) {
                BonusGuts1 = other.BonusGuts1;
            }
            if (other.BaseTactics1 != 0) {
                BaseTactics1 = other.BaseTactics1;
            }
            if (other.BonusTactics1 != 0) {
                BonusTactics1 = other.BonusTactics1;
            }
            if (other.ExperienceUnspent1 != 0) {
                ExperienceUnspent1 = other.ExperienceUnspent1;
            }
            if (other.ExperienceSpent1 != 0) {
                ExperienceSpent1 = other.ExperienceSpent1;
            }
            if (other.Injuries1 != 0) {
                Injuries1 = other.Injuries1;
            }
            if (other.Morale1 != 0) {
                Morale1 = other.Morale1;
            }
            if (other.Voice1.Length != 0) {
                Voice1 = other.Voice1;
            }
            if (other.abilityDefNames1_ != null) {
                if (abilityDefNames1_ == null) {
                    abilityDefNames1_ = new global::BattleTech.DataObjects.FlattenedArray();
                }
                AbilityDefNames1.MergeFrom(other.AbilityDefNames1);
            }
            if (other.aIPersonality1_ != null) {
                if (aIPersonality1_ == null) {
                    aIPersonality1_ = new global::BattleTech.DataObjects.EnumMember();
                }
                AIPersonality1.MergeFrom(other.AIPersonality1);
            }
            if (other.pilotTags1_ != null) {
                if (pilotTags1_ == null) {
                    pilotTags1_ = new global::BattleTech.DataObjects.NestedClass();
                }
                PilotTags1.MergeFrom(other.PilotTags1);
            }
            if (other.PilotCost1 != 0) {
                PilotCost1 = other.PilotCost1;
            }
            if (other.Health1 != 0) {
                Health1 = other.Health1;
            }
            if (other.LethalInjury1 != false) {
                LethalInjury1 = other.LethalInjury1;
            }
            if (other.Incapacitated1 != false) {
                Incapacitated1 = other.Incapacitated1;
            }
            if (other.portraitSettings1_ != null) {
                if (portraitSettings1_ == null) {
                    portraitSettings1_ = new global::BattleTech.DataObjects.NestedClass();
                }
                PortraitSettings1.MergeFrom(other.PortraitSettings1);
            }
            if (other.PortraitSettingsJson1.Length != 0) {
                PortraitSettingsJson1 = other.PortraitSettingsJson1;
            }
            if (other.TimeoutRemaining1 != 0) {
                TimeoutRemaining1 = other.TimeoutRemaining1;
            }
            if (other.MechKills1 != 0) {
                MechKills1 = other.MechKills1;
            }
            if (other.OtherKills1 != 0) {
                OtherKills1 = other.OtherKills1;
            }
            if (other.MissionsPiloted1 != 0) {
                MissionsPiloted1 = other.MissionsPiloted1;
            }
            if (other.MissionsEjected1 != 0) {
                MissionsEjected1 = other.MissionsEjected1;
            }
            if (other.LifetimeInjuries1 != 0) {
                LifetimeInjuries1 = other.LifetimeInjuries1;
            }
            if (other.DateOfHire1 != 0) {
                DateOfHire1 = other.DateOfHire1;
            }
            if (other.IsImmortal1 != false) {
                IsImmortal1 = other.IsImmortal1;
            }
            if (other.IsFree1 != false) {
                IsFree1 = other.IsFree1;
            }
            if (other.IsExperienceLocked1 != false) {
                IsExperienceLocked1 = other.IsExperienceLocked1;
            }
            if (other.IsRonin1 != false) {
                IsRonin1 = other.IsRonin1;
            }
            if (other.IsVanguard1 != false) {
                IsVanguard1 = other.IsVanguard1;
            }
            if (other.GUID1.Length != 0) {
                GUID1 = other.GUID1;
            }
            if (other.PortraitSettingsID1.Length != 0) {
                PortraitSettingsID1 = other.PortraitSettingsID1;
            }
            if (other.RecentInjuryDescription1.Length != 0) {
                RecentInjuryDescription1 = other.RecentInjuryDescription1;
            }
            if (other.DateOfDeath1 != 0) {
                DateOfDeath1 = other.DateOfDeath1;
            }
            if (other.DiedInSystemID1.Length != 0) {
                DiedInSystemID1 = other.DiedInSystemID1;
            }
            if (other.recentInjuryDamageType1_ != null) {
                if (recentInjuryDamageType1_ == null) {
                    recentInjuryDamageType1_ = new global::BattleTech.DataObjects.EnumMember();
                }
                RecentInjuryDamageType1.MergeFrom(other.RecentInjuryDamageType1);
            }
            if (other.RecentInjuryPilotedActorID1.Length != 0) {
                RecentInjuryPilotedActorID1 = other.RecentInjuryPilotedActorID1;
            }
            if (other.RecentInjurySourceActorID1.Length != 0) {
                RecentInjurySourceActorID1 = other.RecentInjurySourceActorID1;
            }
            if (other.RecentInjurySourceWeaponID1.Length != 0) {
                RecentInjurySourceWeaponID1 = other.RecentInjurySourceWeaponID1;
            }
            if (other.RecentInjuryOverrideString1.Length != 0) {
                RecentInjuryOverrideString1 = other.RecentInjuryOverrideString1;
            }
            if (other.RoninRequiresWhitelist1 != false) {
                RoninRequiresWhitelist1 = other.RoninRequiresWhitelist1;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
                default:
                    input.SkipLastField();
                    break;
                case 10: {
                    SerializedJSONString1 = input.ReadString();
                    break;
                }
                case 18: {
                    if (description1_ == null) {
                        description1_ = new global::BattleTech.DataObjects.NestedClass();
                    }
                    input.ReadMessage(description1_);
                    break;
                }
                case 24: {
                    BaseGunnery1 = input.ReadInt32();
                    break;
                }
                case 32: {
                    BonusGunnery1 = input.ReadInt32();
                    break;
                }
                case 40: {
                    BasePiloting1 = input.ReadInt32();
                    break;
                }
                case 48: {
                    BonusPiloting1 = input.ReadInt32();
                    break;
                }
                case 56: {
                    BaseGuts1 = input.ReadInt32();
                    break;
                }
                case 64: {
                    BonusGuts1 = input.ReadInt32();
                    break;
                }
                case 72: {
                    BaseTactics1 = input.ReadInt32();
                    break;
                }
                case 80: {
                    BonusTactics1 = input.ReadInt32();
                    break;
                }
                case 88: {
                    ExperienceUnspent1 = input.ReadInt32();
                    break;
                }
                case 96: {
                    ExperienceSpent1 = input.ReadInt32();
                    break;
                }
                case 104: {
                    Injuries1 = input.ReadInt32();
                    break;
                }
                case 112: {
                    Morale1 = input.ReadInt32();
                    break;
                }
                case 122: {
                    Voice1 = input.ReadString();
                    break;
                }
                case 130: {
                    if (abilityDefNames1_ == null) {
                        abilityDefNames1_ = new global::BattleTech.DataObjects.FlattenedArray();
                    }
                    input.ReadMessage(abilityDefNames1_);
                    break;
                }
                case 138: {
                    if (aIPersonality1_ == null) {
                        aIPersonality1_ = new global::BattleTech.DataObjects.EnumMember();
                    }
                    input.ReadMessage(aIPersonality1_);
                    break;
                }
                case 146: {
                    if (pilotTags1_ == null) {
                        pilotTags1_ = new global::BattleTech.DataObjects.NestedClass();
                    }
                    input.ReadMessage(pilotTags1_);
                    break;
                }
                case 152: {
                    PilotCost1 = input.ReadInt32();
                    break;
                }
                case 160: {
                    Health1 = input.ReadInt32();
                    break;
                }
                case 168: {
                    LethalInjury1 = input.ReadBool();
                    break;
                }
                case 176: {
                    Incapacitated1 = input.ReadBool();
                    break;
                }
                case 186: {
                    if (portraitSettings1_ == null) {
                        portraitSettings1_ = new global::BattleTech.DataObjects.NestedClass();
                    }
                    input.ReadMessage(portraitSettings1_);
                    break;
                }
                case 194: {
                    PortraitSettingsJson1 = input.ReadString();
                    break;
                }
                case 200: {
                    TimeoutRemaining1 = input.ReadInt32();
                    break;
                }
                case 208: {
                    MechKills1 = input.ReadInt32();
                    break;
                }
                case 216: {
                    OtherKills1 = input.ReadInt32();
                    break;
                }
                case 224: {
                    MissionsPiloted1 = input.ReadInt32();
                    break;
                }
                case 232: {
                    MissionsEjected1 = input.ReadInt32();
                    break;
                }
                case 240: {
                    LifetimeInjuries1 = input.ReadInt32();
                    break;
                }
                case 248: {
                    DateOfHire1 = input.ReadInt32();
                    break;
                }
                case 256: {
                    IsImmortal1 = input.ReadBool();
                    break;
                }
                case 264: {
                    IsFree1 = input.ReadBool();
                    break;
                }
                case 272: {
                    IsExperienceLocked1 = input.ReadBool();
                    break;
                }
                case 280: {
                    IsRonin1 = input.ReadBool();
                    break;
                }
                case 288: {
                    IsVanguard1 = input.ReadBool();
                    break;
                }
                case 298: {
                    GUID1 = input.ReadString();
                    break;
                }
                case 306: {
                    PortraitSettingsID1 = input.ReadString();
                    break;
                }
                case 314: {
                    RecentInjuryDescription1 = input.ReadString();
                    break;
                }
                case 320: {
                    DateOfDeath1 = input.ReadInt32();
                    break;
                }
                case 330: {
                    DiedInSystemID1 = input.ReadString();
                    break;
                }
                case 338: {
                    if (recentInjuryDamageType1_ == null) {
                        recentInjuryDamageType1_ = new global::BattleTech.DataObjects.EnumMember();
                    }
                    input.ReadMessage(recentInjuryDamageType1_);
                    break;
                }
                case 346: {
                    RecentInjuryPilotedActorID1 = input.ReadString();
                    break;
                }
                case 354: {
                    RecentInjurySourceActorID1 = input.ReadString();
                    break;
                }
                case 362: {
                    RecentInjurySourceWeaponID1 = input.ReadString();
                    break;
                }
                case 370: {
                    RecentInjuryOverrideString1 = input.ReadString();
                    break;
                }
                case 376: {
                    RoninRequiresWhitelist1 = input.ReadBool();
                    break;
                }
            }
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static global::Google.Protobuf.MessageParser<PilotDefDataContract> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[361]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        global::Google.Protobuf.Reflection.MessageDescriptor global::Google.Protobuf.IMessage.Descriptor {
            get { return Descriptor; }
        }
    }
}
