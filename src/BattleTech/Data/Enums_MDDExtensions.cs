/*
 * Reads and writes rows of the metadata database for enum-like game values: the generic EnumValue
 * table plus the ContractType, AmmoCategory, Faction, FactionEnumeration and WeaponCategory
 * tables. Each Select helper runs a parameterized SQL query and returns either the first matching
 * row or a list. Each Insert and Update helper runs one statement and then reads the row back, so
 * the caller gets what the database now holds rather than its own input. The InsertOrUpdate
 * helpers choose between insert and update by first looking the row up. The ContractType,
 * AmmoCategory, Faction and WeaponCategory upserts write the generic EnumValue row for the same
 * value before touching their own table, and Faction can also resolve its ID by name before
 * writing.
 */
using System;
using System.Linq;

namespace BattleTech.Data
{
	/// <summary>
	/// Extension methods on MetadataDatabase, so calls read as mdd.SelectX(...); no state is kept
	/// between calls.
	/// </summary>
	public static class Enums_MDDExtensions
	{
		/// <summary>
		/// Looks up one EnumValue row by the pair of enum type and numeric ID; FirstOrDefault
		/// yields null when no row matches, which InsertOrUpdateEnumValue relies on to choose
		/// between insert and update.
		/// </summary>
		public static EnumValue_MDD SelectEnumValueByEnumValueID(this MetadataDatabase mdd, string enumType, int enumValueID)
		{
			// The anonymous object's property names bind to the @EnumType and @EnumValueID
			// placeholders, so renaming a property without renaming the placeholder breaks the
			// binding.
			return mdd.Query<global::BattleTech.Data.EnumValue_MDD>("SELECT * FROM EnumValue WHERE EnumType=@EnumType AND EnumValueID=@EnumValueID", new
			{
				EnumType = enumType,
				EnumValueID = enumValueID
			}, null, true, null, null).FirstOrDefault<global::BattleTech.Data.EnumValue_MDD>();
		}

		/// <summary>
		/// Same lookup keyed by Name instead of numeric ID; if several rows of one type share a
		/// name, only the first returned is used. InsertOrUpdateFactionValue calls this with type
		/// "Faction" to map a faction name to an ID that already exists.
		/// </summary>
		public static EnumValue_MDD SelectEnumValueByName(this MetadataDatabase mdd, string enumType, string name)
		{
			return mdd.Query<global::BattleTech.Data.EnumValue_MDD>("SELECT * FROM EnumValue WHERE EnumType=@EnumType AND Name=@Name", new
			{
				EnumType = enumType,
				Name = name
			}, null, true, null, null).FirstOrDefault<global::BattleTech.Data.EnumValue_MDD>();
		}

		/// <summary>
		/// Matches on the Faction table's own Name column, not on the name held in the EnumValue
		/// table.
		/// </summary>
		public static Faction_MDD SelectFactionByName(this MetadataDatabase mdd, string name)
		{
			return mdd.Query<global::BattleTech.Data.Faction_MDD>("SELECT * FROM Faction WHERE Name=@Name", new
			{
				Name = name
			}, null, true, null, null).FirstOrDefault<global::BattleTech.Data.Faction_MDD>();
		}

		/// <summary>
		/// Inserts a new EnumValue row whose type comes from GetEnumType() on the value, then
		/// returns the row as re-read by type and ID.
		/// </summary>
		public static EnumValue_MDD InsertEnumValue(this MetadataDatabase mdd, EnumValue enumValue)
		{
			mdd.Execute("INSERT INTO EnumValue (EnumType, EnumValueID, Name, FriendlyName) VALUES(@EnumType, @EnumValueID, @Name, @FriendlyName)", new
			{
				EnumType = enumValue.GetEnumType(),
				EnumValueID = enumValue.ID,
				Name = enumValue.Name,
				FriendlyName = enumValue.FriendlyName
			}, null, null, null);
			return mdd.SelectEnumValueByEnumValueID(enumValue.GetEnumType(), enumValue.ID);
		}

		/// <summary>
		/// Changes only Name and FriendlyName; EnumType and EnumValueID form the WHERE key and are
		/// never rewritten. If no row has that key, the UPDATE changes nothing and the read-back
		/// returns null.
		/// </summary>
		public static EnumValue_MDD UpdateEnumValue(this MetadataDatabase mdd, EnumValue enumValue)
		{
			mdd.Execute("Update EnumValue SET Name=@Name, FriendlyName=@FriendlyName WHERE EnumType=@EnumType AND EnumValueID=@EnumValueID", new
			{
				EnumType = enumValue.GetEnumType(),
				EnumValueID = enumValue.ID,
				Name = enumValue.Name,
				FriendlyName = enumValue.FriendlyName
			}, null, null, null);
			return mdd.SelectEnumValueByEnumValueID(enumValue.GetEnumType(), enumValue.ID);
		}

		/// <summary>
		/// Upsert done as a read followed by a write: an existing row with the same type and ID is
		/// updated, otherwise a new one is inserted, and either way the row is returned as read
		/// back after the write.
		/// </summary>
		public static EnumValue_MDD InsertOrUpdateEnumValue(this MetadataDatabase mdd, EnumValue enumValue)
		{
			EnumValue_MDD enumValue_MDD = mdd.SelectEnumValueByEnumValueID(enumValue.GetEnumType(), enumValue.ID);
			if (enumValue_MDD == null)
			{
				enumValue_MDD = mdd.InsertEnumValue(enumValue);
			}
			else
			{
				enumValue_MDD = mdd.UpdateEnumValue(enumValue);
			}
			return enumValue_MDD;
		}

		/// <summary>
		/// Returns every value of one enum type in ascending EnumValueID order; an unknown type
		/// gives an empty list, not null.
		/// </summary>
		public static global::System.Collections.Generic.List<global::BattleTech.Data.EnumValue_MDD> SelectEnumValueListByEnumType(this MetadataDatabase mdd, string enumType)
		{
			string sql = "SELECT ev.* FROM EnumValue as ev WHERE ev.EnumType=@EnumType ORDER BY EnumValueID";
			return mdd.Query<global::BattleTech.Data.EnumValue_MDD>(sql, new
			{
				EnumType = enumType
			}, null, true, null, null).ToList<global::BattleTech.Data.EnumValue_MDD>();
		}

		/// <summary>
		/// Lists all ContractType rows; the query has no ORDER BY, so row order is whatever the
		/// database returns.
		/// </summary>
		public static global::System.Collections.Generic.List<ContractType_MDD> SelectAllContractTypes(this MetadataDatabase mdd)
		{
			string sql = "SELECT ct.* FROM ContractType as ct";
			return mdd.Query<global::BattleTech.Data.ContractType_MDD>(sql, null, null, true, null, null).ToList<global::BattleTech.Data.ContractType_MDD>();
		}

		/// <summary>
		/// Returns null when no ContractType row has this ID; the Insert, Update and InsertOrUpdate
		/// helpers below all read back through it.
		/// </summary>
		public static ContractType_MDD SelectContractTypeByID(this MetadataDatabase mdd, int contractTypeID)
		{
			return mdd.Query<global::BattleTech.Data.ContractType_MDD>("SELECT * FROM ContractType WHERE ContractTypeID=@ContractTypeID", new
			{
				ContractTypeID = contractTypeID
			}, null, true, null, null).FirstOrDefault<global::BattleTech.Data.ContractType_MDD>();
		}

		/// <summary>
		/// Writes the ContractType-specific columns only; the matching EnumValue row is written
		/// separately by InsertOrUpdateContractTypeValue. Every column named in the statement has a
		/// same-named property in the anonymous object, so adding a column means adding it in both
		/// places.
		/// </summary>
		public static ContractType_MDD InsertContractTypeValue(this MetadataDatabase mdd, ContractTypeValue contractType)
		{
			mdd.Execute("INSERT INTO ContractType (ContractTypeID, Version, IsSinglePlayerProcedural, IsStory, IsRestoration, CustomMusic, IsMultiplayer, UsesFury, ContractRewardMultiplier, Illustration, Icon, IsPublished, UsesSecondScaledStructureValues) values(@ContractTypeID, @Version, @IsSinglePlayerProcedural, @IsStory, @IsRestoration, @CustomMusic, @IsMultiplayer, @UsesFury, @ContractRewardMultiplier, @Illustration, @Icon, @IsPublished, @UsesSecondScaledStructureValues)", new
			{
				ContractTypeID = contractType.ID,
				Version = contractType.Version,
				IsSinglePlayerProcedural = contractType.IsSinglePlayerProcedural,
				IsStory = contractType.IsStory,
				IsRestoration = contractType.IsRestoration,
				CustomMusic = contractType.CustomMusic,
				IsMultiplayer = contractType.IsMultiplayer,
				UsesFury = contractType.UsesFury,
				ContractRewardMultiplier = contractType.ContractRewardMultiplier,
				Illustration = contractType.Illustration,
				Icon = contractType.Icon,
				IsPublished = contractType.IsPublished,
				UsesSecondScaledStructureValues = contractType.UsesSecondScaledStructureValues
			}, null, null, null);
			return mdd.SelectContractTypeByID(contractType.ID);
		}

		/// <summary>
		/// Rewrites every ContractType column except the key, which is matched against
		/// contractType.ID.
		/// </summary>
		public static ContractType_MDD UpdateContractTypeValue(this MetadataDatabase mdd, ContractTypeValue contractType)
		{
			mdd.Execute("UPDATE ContractType SET Version=@Version, IsSinglePlayerProcedural=@IsSinglePlayerProcedural, IsStory=@IsStory, IsRestoration=@IsRestoration, CustomMusic=@CustomMusic, IsMultiplayer=@IsMultiplayer, UsesFury=@UsesFury, ContractRewardMultiplier=@ContractRewardMultiplier, Illustration=@Illustration, Icon=@Icon, IsPublished=@IsPublished, UsesSecondScaledStructureValues=@UsesSecondScaledStructureValues WHERE ContractTypeID=@ContractTypeID ", new
			{
				ContractTypeID = contractType.ID,
				Version = contractType.Version,
				IsSinglePlayerProcedural = contractType.IsSinglePlayerProcedural,
				IsStory = contractType.IsStory,
				IsRestoration = contractType.IsRestoration,
				CustomMusic = contractType.CustomMusic,
				IsMultiplayer = contractType.IsMultiplayer,
				UsesFury = contractType.UsesFury,
				ContractRewardMultiplier = contractType.ContractRewardMultiplier,
				Illustration = contractType.Illustration,
				Icon = contractType.Icon,
				IsPublished = contractType.IsPublished,
				UsesSecondScaledStructureValues = contractType.UsesSecondScaledStructureValues
			}, null, null, null);
			return mdd.SelectContractTypeByID(contractType.ID);
		}

		/// <summary>
		/// Writes the EnumValue row first, then inserts or updates the ContractType row with the
		/// same ID, so both tables describe the value after one call. Only the ContractType row is
		/// returned; the EnumValue result is discarded. Example: a new value with ID 7 gets an
		/// EnumValue row for its type and 7, and then, since SelectContractTypeByID(7) is null, a
		/// ContractType row 7 is inserted.
		/// </summary>
		public static ContractType_MDD InsertOrUpdateContractTypeValue(this MetadataDatabase mdd, ContractTypeValue contractType)
		{
			mdd.InsertOrUpdateEnumValue(contractType);
			ContractType_MDD contractType_MDD = mdd.SelectContractTypeByID(contractType.ID);
			if (contractType_MDD == null)
			{
				contractType_MDD = mdd.InsertContractTypeValue(contractType);
			}
			else
			{
				contractType_MDD = mdd.UpdateContractTypeValue(contractType);
			}
			return contractType_MDD;
		}

		/// <summary>
		/// Passes an empty parameter object instead of null; the query has no placeholders, so
		/// nothing is bound either way.
		/// </summary>
		public static global::System.Collections.Generic.List<global::BattleTech.Data.AmmoCategory_MDD> SelectAllAmmoCategories(this MetadataDatabase mdd)
		{
			string sql = "SELECT ac.* FROM AmmoCategory as ac";
			return mdd.Query<global::BattleTech.Data.AmmoCategory_MDD>(sql, new
			{
			}, null, true, null, null).ToList<global::BattleTech.Data.AmmoCategory_MDD>();
		}

		/// <summary>
		/// Returns null when no AmmoCategory row has this ID.
		/// </summary>
		public static AmmoCategory_MDD SelectAmmoCategoryByID(this MetadataDatabase mdd, int ammoCategoryID)
		{
			return mdd.Query<global::BattleTech.Data.AmmoCategory_MDD>("SELECT * FROM AmmoCategory WHERE AmmoCategoryID=@AmmoCategoryID", new
			{
				AmmoCategoryID = ammoCategoryID
			}, null, true, null, null).FirstOrDefault<global::BattleTech.Data.AmmoCategory_MDD>();
		}

		/// <summary>
		/// Inserts the AmmoCategory columns keyed by ammoCategory.ID; the generic EnumValue row is
		/// handled by InsertOrUpdateAmmoCategoryValue.
		/// </summary>
		public static AmmoCategory_MDD InsertAmmoCategoryValue(this MetadataDatabase mdd, AmmoCategoryValue ammoCategory)
		{
			mdd.Execute("INSERT INTO AmmoCategory (AmmoCategoryID, IsBallistic, IsMissile, IsEnergy, IsSupport, UsesInternalAmmo, UIColorRef, FallbackUIColor, Icon, OutOfAmmoAudioVOEvent) values(@AmmoCategoryID, @IsBallistic, @IsMissile, @IsEnergy, @IsSupport, @UsesInternalAmmo, @UIColorRef, @FallbackUIColor, @Icon, @OutOfAmmoAudioVOEvent)", new
			{
				AmmoCategoryID = ammoCategory.ID,
				IsBallistic = ammoCategory.IsBallistic,
				IsMissile = ammoCategory.IsMissile,
				IsEnergy = ammoCategory.IsEnergy,
				IsSupport = ammoCategory.IsSupport,
				UsesInternalAmmo = ammoCategory.UsesInternalAmmo,
				UIColorRef = ammoCategory.UIColorRef,
				FallbackUIColor = ammoCategory.FallbackUIColor,
				Icon = ammoCategory.Icon,
				OutOfAmmoAudioVOEvent = ammoCategory.OutOfAmmoAudioVOEvent
			}, null, null, null);
			return mdd.SelectAmmoCategoryByID(ammoCategory.ID);
		}

		/// <summary>
		/// Updates all non-key AmmoCategory columns for the row whose AmmoCategoryID equals
		/// ammoCategory.ID; with no such row, the read-back returns null.
		/// </summary>
		public static AmmoCategory_MDD UpdateAmmoCategoryValue(this MetadataDatabase mdd, AmmoCategoryValue ammoCategory)
		{
			mdd.Execute("UPDATE AmmoCategory SET IsBallistic=@IsBallistic , IsMissile=@IsMissile , IsEnergy=@IsEnergy , IsSupport=@IsSupport , UsesInternalAmmo=@UsesInternalAmmo , UIColorRef=@UIColorRef , FallbackUIColor=@FallbackUIColor , Icon=@Icon , OutOfAmmoAudioVOEvent=@OutOfAmmoAudioVOEvent WHERE AmmoCategoryID=@AmmoCategoryID", new
			{
				AmmoCategoryID = ammoCategory.ID,
				IsBallistic = ammoCategory.IsBallistic,
				IsMissile = ammoCategory.IsMissile,
				IsEnergy = ammoCategory.IsEnergy,
				IsSupport = ammoCategory.IsSupport,
				UsesInternalAmmo = ammoCategory.UsesInternalAmmo,
				UIColorRef = ammoCategory.UIColorRef,
				FallbackUIColor = ammoCategory.FallbackUIColor,
				Icon = ammoCategory.Icon,
				OutOfAmmoAudioVOEvent = ammoCategory.OutOfAmmoAudioVOEvent
			}, null, null, null);
			return mdd.SelectAmmoCategoryByID(ammoCategory.ID);
		}

		/// <summary>
		/// Same two-table order as InsertOrUpdateContractTypeValue: EnumValue row first, then the
		/// AmmoCategory row with the same ID.
		/// </summary>
		public static AmmoCategory_MDD InsertOrUpdateAmmoCategoryValue(this MetadataDatabase mdd, AmmoCategoryValue ammoCategory)
		{
			mdd.InsertOrUpdateEnumValue(ammoCategory);
			AmmoCategory_MDD ammoCategory_MDD = mdd.SelectAmmoCategoryByID(ammoCategory.ID);
			if (ammoCategory_MDD == null)
			{
				ammoCategory_MDD = mdd.InsertAmmoCategoryValue(ammoCategory);
			}
			else
			{
				ammoCategory_MDD = mdd.UpdateAmmoCategoryValue(ammoCategory);
			}
			return ammoCategory_MDD;
		}

		/// <summary>
		/// Lists all Faction rows in the order the database returns them.
		/// </summary>
		public static global::System.Collections.Generic.List<global::BattleTech.Data.Faction_MDD> SelectAllFactions(this MetadataDatabase mdd)
		{
			string sql = "SELECT f.* FROM Faction as f";
			return mdd.Query<global::BattleTech.Data.Faction_MDD>(sql, null, null, true, null, null).ToList<global::BattleTech.Data.Faction_MDD>();
		}

		/// <summary>
		/// Returns the highest FactionID in the Faction table as a long; InsertOrUpdateFactionValue
		/// adds one to it to give a new addendum faction its ID.
		/// </summary>
		public static long SelectMaxFactionID(this MetadataDatabase mdd)
		{
			string sql = "SELECT MAX(f.FactionID) FROM Faction as f";
			return mdd.QueryFirstOrDefault<long>(sql, null, null, null, null);
		}

		/// <summary>
		/// Returns null when no Faction row has this ID.
		/// </summary>
		public static Faction_MDD SelectFactionByID(this MetadataDatabase mdd, int factionID)
		{
			return mdd.Query<global::BattleTech.Data.Faction_MDD>("SELECT * FROM Faction WHERE FactionID=@FactionID", new
			{
				FactionID = factionID
			}, null, true, null, null).FirstOrDefault<global::BattleTech.Data.Faction_MDD>();
		}

		/// <summary>
		/// Inserts one Faction row holding the faction's flags and FactionDefID, then returns it as
		/// re-read through SelectFactionByID(faction.ID); the EnumValue side is written by
		/// InsertOrUpdateFactionValue.
		/// </summary>
		public static Faction_MDD InsertFactionValue(this MetadataDatabase mdd, FactionValue faction)
		{
			mdd.Execute("INSERT INTO Faction (FactionID, FactionDefID, IsRealFaction, IsGreatHouse, IsClan, IsMercenary, IsPirate, DoesGainReputation, CanAlly, IsProceduralContractFaction, IsPossibleNeutralToAllFaction, IsPossibleHostileToAllFaction, IsPossibleAllyFallbackFaction, IsCareerScoringFaction, IsCareerIgnoredContractTarget, IsCareerStartingDisplayFaction, IsStoryStartingDisplayFaction, HasAIBehaviorVariableScope) values(@FactionID, @FactionDefID, @IsRealFaction, @IsGreatHouse, @IsClan, @IsMercenary, @IsPirate, @DoesGainReputation, @CanAlly, @IsProceduralContractFaction, @IsPossibleNeutralToAllFaction, @IsPossibleHostileToAllFaction, @IsPossibleAllyFallbackFaction, @IsCareerScoringFaction, @IsCareerIgnoredContractTarget, @IsCareerStartingDisplayFaction, @IsStoryStartingDisplayFaction, @HasAIBehaviorVariableScope)", new
			{
				FactionID = faction.FactionID,
				FactionDefID = faction.FactionDefID,
				IsRealFaction = faction.IsRealFaction,
				IsGreatHouse = faction.IsGreatHouse,
				IsClan = faction.IsClan,
				IsMercenary = faction.IsMercenary,
				IsPirate = faction.IsPirate,
				DoesGainReputation = faction.DoesGainReputation,
				CanAlly = faction.CanAlly,
				IsProceduralContractFaction = faction.IsProceduralContractFaction,
				IsPossibleNeutralToAllFaction = faction.IsPossibleNeutralToAllFaction,
				IsPossibleHostileToAllFaction = faction.IsPossibleHostileToAllFaction,
				IsPossibleAllyFallbackFaction = faction.IsPossibleAllyFallbackFaction,
				IsCareerScoringFaction = faction.IsCareerScoringFaction,
				IsCareerIgnoredContractTarget = faction.IsCareerIgnoredContractTarget,
				IsCareerStartingDisplayFaction = faction.IsCareerStartingDisplayFaction,
				IsStoryStartingDisplayFaction = faction.IsStoryStartingDisplayFaction,
				HasAIBehaviorVariableScope = faction.HasAIBehaviorVariableScope
			}, null, null, null);
			return mdd.SelectFactionByID(faction.ID);
		}

		/// <summary>
		/// Rewrites every non-key Faction column for the row whose FactionID matches
		/// faction.FactionID.
		/// </summary>
		public static Faction_MDD UpdateFactionValue(this MetadataDatabase mdd, FactionValue faction)
		{
			mdd.Execute("UPDATE Faction SET FactionDefID=@FactionDefID, IsRealFaction=@IsRealFaction, IsGreatHouse=@IsGreatHouse, IsClan=@IsClan, IsMercenary=@IsMercenary, IsPirate=@IsPirate, DoesGainReputation=@DoesGainReputation, CanAlly=@CanAlly, IsProceduralContractFaction=@IsProceduralContractFaction, IsPossibleNeutralToAllFaction=@IsPossibleNeutralToAllFaction, IsPossibleHostileToAllFaction=@IsPossibleHostileToAllFaction, IsPossibleAllyFallbackFaction=@IsPossibleAllyFallbackFaction, IsCareerScoringFaction=@IsCareerScoringFaction, IsCareerIgnoredContractTarget=@IsCareerIgnoredContractTarget, IsCareerStartingDisplayFaction=@IsCareerStartingDisplayFaction, IsStoryStartingDisplayFaction=@IsStoryStartingDisplayFaction, HasAIBehaviorVariableScope=@HasAIBehaviorVariableScope WHERE FactionID=@FactionID ", new
			{
				FactionID = faction.FactionID,
				FactionDefID = faction.FactionDefID,
				IsRealFaction = faction.IsRealFaction,
				IsGreatHouse = faction.IsGreatHouse,
				IsClan = faction.IsClan,
				IsMercenary = faction.IsMercenary,
				IsPirate = faction.IsPirate,
				DoesGainReputation = faction.DoesGainReputation,
				CanAlly = faction.CanAlly,
				IsProceduralContractFaction = faction.IsProceduralContractFaction,
				IsPossibleNeutralToAllFaction = faction.IsPossibleNeutralToAllFaction,
				IsPossibleHostileToAllFaction = faction.IsPossibleHostileToAllFaction,
				IsPossibleAllyFallbackFaction = faction.IsPossibleAllyFallbackFaction,
				IsCareerScoringFaction = faction.IsCareerScoringFaction,
				IsCareerIgnoredContractTarget = faction.IsCareerIgnoredContractTarget,
				IsCareerStartingDisplayFaction = faction.IsCareerStartingDisplayFaction,
				IsStoryStartingDisplayFaction = faction.IsStoryStartingDisplayFaction,
				HasAIBehaviorVariableScope = faction.HasAIBehaviorVariableScope
			}, null, null, null);
			return mdd.SelectFactionByID(faction.ID);
		}

		/// <summary>
		/// With isDataAddendum false, faction.ID is used as given. With it true, the ID is resolved
		/// by name first: an existing EnumValue row of type "Faction" with the same Name supplies
		/// its EnumValueID, otherwise the new ID is one more than the largest FactionID. Example:
		/// no row with that name and a largest FactionID of 45 gives ID 46. The chosen ID is
		/// written into faction.ID, so the caller's object changes too.
		/// </summary>
		public static Faction_MDD InsertOrUpdateFactionValue(this MetadataDatabase mdd, FactionValue faction, bool isDataAddendum = false)
		{
			if (isDataAddendum)
			{
				EnumValue_MDD enumValue_MDD = mdd.SelectEnumValueByName("Faction", faction.Name);
				if (enumValue_MDD != null)
				{
					// The casts narrow the looked-up and computed values to int before they are
					// assigned to faction.ID.
					faction.ID = (int)enumValue_MDD.EnumValueID;
				}
				else
				{
					// The next ID comes from the Faction table, not the EnumValue table; adding 1L
					// before the cast keeps the sum in long until it is narrowed.
					faction.ID = (int)(mdd.SelectMaxFactionID() + 1L);
				}
			}
			// With the ID settled, the same two-table upsert as the other typed helpers runs:
			// EnumValue row first, then the Faction row.
			mdd.InsertOrUpdateEnumValue(faction);
			Faction_MDD faction_MDD = mdd.SelectFactionByID(faction.ID);
			if (faction_MDD == null)
			{
				faction_MDD = mdd.InsertFactionValue(faction);
			}
			else
			{
				faction_MDD = mdd.UpdateFactionValue(faction);
			}
			return faction_MDD;
		}

		/// <summary>
		/// Lists all FactionEnumeration rows; the helpers below only ever write row 1.
		/// </summary>
		public static global::System.Collections.Generic.List<global::BattleTech.Data.FactionEnumeration_MDD> SelectAllFactionEnumerations(this MetadataDatabase mdd)
		{
			string sql = "SELECT fe.* FROM FactionEnumeration as fe";
			return mdd.Query<global::BattleTech.Data.FactionEnumeration_MDD>(sql, null, null, true, null, null).ToList<global::BattleTech.Data.FactionEnumeration_MDD>();
		}

		/// <summary>
		/// Every caller in this file passes 1, the single FactionEnumeration row these helpers read
		/// and write.
		/// </summary>
		public static FactionEnumeration_MDD SelectFactionEnumerationByID(this MetadataDatabase mdd, int factionEnumerationID)
		{
			return mdd.Query<global::BattleTech.Data.FactionEnumeration_MDD>("SELECT * FROM FactionEnumeration WHERE FactionEnumerationID=@FactionEnumerationID", new
			{
				FactionEnumerationID = factionEnumerationID
			}, null, true, null, null).FirstOrDefault<global::BattleTech.Data.FactionEnumeration_MDD>();
		}

		/// <summary>
		/// The key is always 1, whatever the argument holds; only the travel-contract and
		/// black-market faction IDs come from factionEnumeration.
		/// </summary>
		public static FactionEnumeration_MDD InsertFactionEnumeration(this MetadataDatabase mdd, FactionEnumeration factionEnumeration)
		{
			mdd.Execute("INSERT INTO FactionEnumeration (FactionEnumerationID, TravelContractFactionID, BlackMarketFactionID) values(@FactionEnumerationID, @TravelContractFactionID, @BlackMarketFactionID)", new
			{
				FactionEnumerationID = 1,
				TravelContractFactionID = factionEnumeration.travelContractFactionID,
				BlackMarketFactionID = factionEnumeration.blackMarketFactionID
			}, null, null, null);
			return mdd.SelectFactionEnumerationByID(1);
		}

		/// <summary>
		/// Overwrites the two faction IDs on row 1; it never creates the row, so if row 1 is absent
		/// the read-back returns null.
		/// </summary>
		public static FactionEnumeration_MDD UpdateFactionEnumeration(this MetadataDatabase mdd, FactionEnumeration factionEnumeration)
		{
			mdd.Execute("UPDATE FactionEnumeration SET TravelContractFactionID=@TravelContractFactionID, BlackMarketFactionID=@BlackMarketFactionID WHERE FactionEnumerationID=@FactionEnumerationID ", new
			{
				FactionEnumerationID = 1,
				TravelContractFactionID = factionEnumeration.travelContractFactionID,
				BlackMarketFactionID = factionEnumeration.blackMarketFactionID
			}, null, null, null);
			return mdd.SelectFactionEnumerationByID(1);
		}

		/// <summary>
		/// Unlike the typed upserts, this writes no EnumValue row; it only makes sure row 1 exists
		/// and holds the given faction IDs.
		/// </summary>
		public static FactionEnumeration_MDD InsertOrUpdateFactionEnumeration(this MetadataDatabase mdd, FactionEnumeration factionEnumeration)
		{
			FactionEnumeration_MDD factionEnumeration_MDD = mdd.SelectFactionEnumerationByID(1);
			if (factionEnumeration_MDD == null)
			{
				factionEnumeration_MDD = mdd.InsertFactionEnumeration(factionEnumeration);
			}
			else
			{
				factionEnumeration_MDD = mdd.UpdateFactionEnumeration(factionEnumeration);
			}
			return factionEnumeration_MDD;
		}

		/// <summary>
		/// Lists all WeaponCategory rows in the order the database returns them.
		/// </summary>
		public static global::System.Collections.Generic.List<global::BattleTech.Data.WeaponCategory_MDD> SelectAllWeaponCategories(this MetadataDatabase mdd)
		{
			string sql = "SELECT wc.* FROM WeaponCategory as wc";
			return mdd.Query<global::BattleTech.Data.WeaponCategory_MDD>(sql, null, null, true, null, null).ToList<global::BattleTech.Data.WeaponCategory_MDD>();
		}

		/// <summary>
		/// Returns null when no WeaponCategory row has this ID.
		/// </summary>
		public static WeaponCategory_MDD SelectWeaponCategoryByID(this MetadataDatabase mdd, int weaponCategoryID)
		{
			return mdd.Query<global::BattleTech.Data.WeaponCategory_MDD>("SELECT * FROM WeaponCategory WHERE WeaponCategoryID=@WeaponCategoryID", new
			{
				WeaponCategoryID = weaponCategoryID
			}, null, true, null, null).FirstOrDefault<global::BattleTech.Data.WeaponCategory_MDD>();
		}

		/// <summary>
		/// Inserts every WeaponCategory column, including the horizontal and vertical angle limits
		/// and the turret and vehicle damage multipliers, with the key from
		/// weaponCategory.WeaponCategoryID, then reads the row back through
		/// SelectWeaponCategoryByID.
		/// </summary>
		public static WeaponCategory_MDD InsertWeaponCategoryValue(this MetadataDatabase mdd, WeaponCategoryValue weaponCategory)
		{
			mdd.Execute("INSERT INTO WeaponCategory (WeaponCategoryID, IsBallistic, IsMissile, IsEnergy, IsSupport, IsMelee, CanUseInMelee, IsAffectedByEvasive, ForceLightHitReact, DamageReductionMultiplierStat, ToBeHitStat, DesignMaskString, TurretDamageMultiplier, VehicleDamageMultiplier, MinHorizontalAngle, MaxHorizontalAngle, MinVerticalAngle, MaxVerticalAngle, UIColorRef, FallbackUIColor, Icon, HardpointPrefabText, UseHardpointPrefabTextAsSuffix) values(@WeaponCategoryID, @IsBallistic, @IsMissile, @IsEnergy, @IsSupport, @IsMelee, @CanUseInMelee, @IsAffectedByEvasive, @ForceLightHitReact, @DamageReductionMultiplierStat, @ToBeHitStat, @DesignMaskString, @TurretDamageMultiplier, @VehicleDamageMultiplier, @MinHorizontalAngle, @MaxHorizontalAngle, @MinVerticalAngle, @MaxVerticalAngle, @UIColorRef, @FallbackUIColor, @Icon, @HardpointPrefabText, @UseHardpointPrefabTextAsSuffix)", new
			{
				WeaponCategoryID = weaponCategory.WeaponCategoryID,
				IsBallistic = weaponCategory.IsBallistic,
				IsMissile = weaponCategory.IsMissile,
				IsEnergy = weaponCategory.IsEnergy,
				IsSupport = weaponCategory.IsSupport,
				IsMelee = weaponCategory.IsMelee,
				CanUseInMelee = weaponCategory.CanUseInMelee,
				IsAffectedByEvasive = weaponCategory.IsAffectedByEvasive,
				ForceLightHitReact = weaponCategory.ForceLightHitReact,
				DamageReductionMultiplierStat = weaponCategory.DamageReductionMultiplierStat,
				ToBeHitStat = weaponCategory.ToBeHitStat,
				DesignMaskString = weaponCategory.DesignMaskString,
				TurretDamageMultiplier = weaponCategory.TurretDamageMultiplier,
				VehicleDamageMultiplier = weaponCategory.VehicleDamageMultiplier,
				MinHorizontalAngle = weaponCategory.MinHorizontalAngle,
				MaxHorizontalAngle = weaponCategory.MaxHorizontalAngle,
				MinVerticalAngle = weaponCategory.MinVerticalAngle,
				MaxVerticalAngle = weaponCategory.MaxVerticalAngle,
				UIColorRef = weaponCategory.UIColorRef,
				FallbackUIColor = weaponCategory.FallbackUIColor,
				Icon = weaponCategory.Icon,
				HardpointPrefabText = weaponCategory.HardpointPrefabText,
				UseHardpointPrefabTextAsSuffix = weaponCategory.UseHardpointPrefabTextAsSuffix
			}, null, null, null);
			return mdd.SelectWeaponCategoryByID(weaponCategory.ID);
		}

		/// <summary>
		/// Rewrites every non-key WeaponCategory column for the row whose WeaponCategoryID matches.
		/// </summary>
		public static WeaponCategory_MDD UpdateWeaponCategoryValue(this MetadataDatabase mdd, WeaponCategoryValue weaponCategory)
		{
			mdd.Execute("UPDATE WeaponCategory SET IsBallistic=@IsBallistic, IsMissile=@IsMissile, IsEnergy=@IsEnergy, IsSupport=@IsSupport, IsMelee=@IsMelee, CanUseInMelee=@CanUseInMelee, IsAffectedByEvasive=@IsAffectedByEvasive, ForceLightHitReact=@ForceLightHitReact, DamageReductionMultiplierStat=@DamageReductionMultiplierStat, ToBeHitStat=@ToBeHitStat, DesignMaskString=@DesignMaskString, TurretDamageMultiplier=@TurretDamageMultiplier, VehicleDamageMultiplier=@VehicleDamageMultiplier, MinHorizontalAngle=@MinHorizontalAngle, MaxHorizontalAngle=@MaxHorizontalAngle, MinVerticalAngle=@MinVerticalAngle, MaxVerticalAngle=@MaxVerticalAngle, UIColorRef=@UIColorRef, FallbackUIColor=@FallbackUIColor, Icon=@Icon, HardpointPrefabText=@HardpointPrefabText, UseHardpointPrefabTextAsSuffix=@UseHardpointPrefabTextAsSuffix WHERE WeaponCategoryID=@WeaponCategoryID ", new
			{
				WeaponCategoryID = weaponCategory.WeaponCategoryID,
				IsBallistic = weaponCategory.IsBallistic,
				IsMissile = weaponCategory.IsMissile,
				IsEnergy = weaponCategory.IsEnergy,
				IsSupport = weaponCategory.IsSupport,
				IsMelee = weaponCategory.IsMelee,
				CanUseInMelee = weaponCategory.CanUseInMelee,
				IsAffectedByEvasive = weaponCategory.IsAffectedByEvasive,
				ForceLightHitReact = weaponCategory.ForceLightHitReact,
				DamageReductionMultiplierStat = weaponCategory.DamageReductionMultiplierStat,
				ToBeHitStat = weaponCategory.ToBeHitStat,
				DesignMaskString = weaponCategory.DesignMaskString,
				TurretDamageMultiplier = weaponCategory.TurretDamageMultiplier,
				VehicleDamageMultiplier = weaponCategory.VehicleDamageMultiplier,
				MinHorizontalAngle = weaponCategory.MinHorizontalAngle,
				MaxHorizontalAngle = weaponCategory.MaxHorizontalAngle,
				MinVerticalAngle = weaponCategory.MinVerticalAngle,
				MaxVerticalAngle = weaponCategory.MaxVerticalAngle,
				UIColorRef = weaponCategory.UIColorRef,
				FallbackUIColor = weaponCategory.FallbackUIColor,
				Icon = weaponCategory.Icon,
				HardpointPrefabText = weaponCategory.HardpointPrefabText,
				UseHardpointPrefabTextAsSuffix = weaponCategory.UseHardpointPrefabTextAsSuffix
			}, null, null, null);
			return mdd.SelectWeaponCategoryByID(weaponCategory.ID);
		}

		/// <summary>
		/// EnumValue row first, then the WeaponCategory row with the same ID, as in the other typed
		/// upserts.
		/// </summary>
		public static WeaponCategory_MDD InsertOrUpdateWeaponCategoryValue(this MetadataDatabase mdd, WeaponCategoryValue weaponCategory)
		{
			mdd.InsertOrUpdateEnumValue(weaponCategory);
			WeaponCategory_MDD weaponCategory_MDD = mdd.SelectWeaponCategoryByID(weaponCategory.ID);
			if (weaponCategory_MDD == null)
			{
				weaponCategory_MDD = mdd.InsertWeaponCategoryValue(weaponCategory);
			}
			else
			{
				weaponCategory_MDD = mdd.UpdateWeaponCategoryValue(weaponCategory);
			}
			return weaponCategory_MDD;
		}
	}
}
