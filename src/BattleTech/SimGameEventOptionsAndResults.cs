using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Math;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using BattleTech;
using BattleTech.Data;
using BattleTech.Serialization;
using BattleTech.Common;
using fastJSON;
using fastJSON.Reflection;
using ZENVORIA;
using ZENVORIA.Util;


namespace BattleTech
{
	/// <summary>
	/// Scope plus optional requirements for a sim game object. It is valid only with a Scope other
	/// than None; a null Requirements counts as no requirement and passes.
	/// </summary>
	public struct SimGameEventObject : IValidator
	{
		public bool Validate()
		{
			if (Scope == EventScope.None)
			{
				return false;
			}
			RequirementDef requirements = Requirements;
			return requirements == null || requirements.Validate();
		}

		/// <summary>
		/// Returns an empty string when valid, so callers can append reports and treat empty as no
		/// problems. A missing scope is the only line reported in that case, even if the
		/// requirement would also fail.
		/// </summary>
		public string ReportValidation(string prefix = "", string tabs = "")
		{
			string result;
			if (Validate())
			{
				result = "";
			}
			else
			{
				StringBuilder stringBuilder = new StringBuilder();
				if (Scope == EventScope.None)
				{
					stringBuilder.AppendLine("" + tabs + prefix + " Sim Game Object has no scope set");
				}
				else
				{
					// Reaching this branch means Scope is set and Validate failed, which can only
					// happen with a non-null Requirements that failed, so the dereference below
					// has an object.
					stringBuilder.AppendLine("" + string.Concat(new object[]
					{
						tabs,
						prefix,
						" Sim Game Object is has a bad requirement."
					}));
					stringBuilder.AppendLine(Requirements.ReportValidation(prefix, tabs + "\t"));
				}
				result = stringBuilder.ToString();
			}
			return result;
		}

		public EventScope Scope;

		public RequirementDef Requirements;
	}

	/// <summary>
	/// One player choice: description, requirement list and the result sets that may follow from
	/// picking it.
	/// </summary>
	public class SimGameEventOption : IValidator
	{
		/// <summary>
		/// Deep-copies requirements and result sets through their own MakeCopy. Description is
		/// shared by reference with the original. Null RequirementList or ResultSets stay null in
		/// the copy rather than becoming empty arrays.
		/// </summary>
		public static SimGameEventOption MakeCopy(SimGameEventOption originalOption)
		{
			SimGameEventOption simGameEventOption = new SimGameEventOption();
			simGameEventOption.Description = originalOption.Description;
			simGameEventOption.Requirements = RequirementDef.MakeCopy(originalOption.Requirements);
			if (originalOption.RequirementList != null)
			{
				List<RequirementDef> requirementCopies = new List<RequirementDef>();
				RequirementDef[] requirementList = originalOption.RequirementList;
				for (int i = 0; i < requirementList.Length; i++)
				{
					requirementCopies.Add(RequirementDef.MakeCopy(requirementList[i]));
				}
				simGameEventOption.RequirementList = requirementCopies.ToArray();
			}
			if (originalOption.ResultSets != null)
			{
				List<SimGameEventResultSet> resultSetCopies = new List<SimGameEventResultSet>();
				SimGameEventResultSet[] resultSets = originalOption.ResultSets;
				for (int j = 0; j < resultSets.Length; j++)
				{
					resultSetCopies.Add(SimGameEventResultSet.MakeCopy(resultSets[j]));
				}
				simGameEventOption.ResultSets = resultSetCopies.ToArray();
			}
			return simGameEventOption;
		}

		/// <summary>
		/// Valid only with a Description whose Id is non-empty, a non-null RequirementList, the
		/// obsolete Requirements unset, a non-null ResultSets, and every element passing its own
		/// Validate. Empty arrays pass.
		/// </summary>
		public bool Validate()
		{
			if (this.Description != null)
			{
				if (string.IsNullOrEmpty(this.Description.Id))
				{
					return false;
				}
			}
			else
			{
				return false;
			}
			bool result;
			if (this.RequirementList == null)
			{
				result = false;
			}
			else
			{
				// Data that still fills the obsolete single Requirements field fails, even when
				// RequirementList is fine.
				if (this.Requirements != null)
				{
					result = false;
				}
				else
				{
					if (this.ResultSets == null)
					{
						result = false;
					}
					else
					{
						RequirementDef[] requirementList = this.RequirementList;
						for (int i = 0; i < requirementList.Length; i++)
						{
							if (!requirementList[i].Validate())
							{
								result = false;
								return result;
							}
						}
						SimGameEventResultSet[] resultSets = this.ResultSets;
						for (int j = 0; j < resultSets.Length; j++)
						{
							if (!resultSets[j].Validate())
							{
								result = false;
								return result;
							}
						}
						result = true;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Unlike Validate, description problems do not stop the report. A missing RequirementList
		/// or ResultSets ends it before any elements are checked. Indices count every element, so
		/// "[REQ: 2]" is the third entry whether or not earlier ones failed. Nested reports get one
		/// more tab.
		/// </summary>
		public string ReportValidation(string prefix = "", string tabs = "")
		{
			StringBuilder stringBuilder = new StringBuilder();
			int index = 0;
			if (this.Description != null)
			{
				if (string.IsNullOrEmpty(this.Description.Id))
				{
					stringBuilder.AppendLine("" + string.Concat(new object[]
					{
						tabs,
						prefix,
						" Sim Game Option needs an Id"
					}));
				}
			}
			else
			{
				stringBuilder.AppendLine("" + string.Concat(new object[]
				{
					tabs,
					prefix,
					" Sim Game Option has no Description Def"
				}));
			}
			string result;
			if (this.RequirementList == null)
			{
				stringBuilder.AppendLine("" + string.Concat(new object[]
				{
					tabs,
					prefix,
					" Sim Game Option has no Requirement List"
				}));
				result = stringBuilder.ToString();
			}
			else
			{
				if (this.Requirements != null)
				{
					stringBuilder.AppendLine("" + string.Concat(new object[]
					{
						tabs,
						prefix,
						" Sim Game Option contains deprecated Requirements field"
					}));
				}
				if (this.ResultSets == null)
				{
					stringBuilder.AppendLine("" + string.Concat(new object[]
					{
						tabs,
						prefix,
						" Sim Game Option has no Result Set Array"
					}));
					result = stringBuilder.ToString();
				}
				else
				{
					foreach(RequirementDef requirementDef in this.RequirementList)
					{
						if (!requirementDef.Validate())
						{
							stringBuilder.AppendLine(requirementDef.ReportValidation(prefix + "[REQ: " + index + "]", tabs + "\t"));
						}
						index++;
					}
					// Restarts the counter so result set indices begin at 0 regardless of how many
					// requirements there were.
					index = 0;
					foreach(SimGameEventResultSet simGameEventResultSet in this.ResultSets)
					{
						if (!simGameEventResultSet.Validate())
						{
							stringBuilder.AppendLine(simGameEventResultSet.ReportValidation(prefix + "[SET: " + index + "]", tabs + "\t"));
						}
						index++;
					}
					result = stringBuilder.ToString();
				}
			}
			return result;
		}

		/// <summary>
		/// Format is "(result set count)-name": three sets and name "Ambush" give "(3)-Ambush". A
		/// null ResultSets counts as 0.
		/// </summary>
		public override string ToString()
		{
			int resultSetCount = 0;
			if (this.ResultSets != null)
			{
				resultSetCount = this.ResultSets.Length;
			}
			return string.Format("({0})-{1}", resultSetCount, this.Description.Name);
		}

		public BaseDescriptionDef Description;

		/// <summary>
		/// Still read from JSON, so data carrying it loads and is then flagged by Validate and
		/// ReportValidation.
		/// </summary>
		[JsonSerialized]
		[Obsolete("Use RequirementList")]
		private RequirementDef Requirements;

		public RequirementDef[] RequirementList;

		public SimGameEventResultSet[] ResultSets;

		/// <summary>
		/// Appends an indented block to the summary. "\line" is the RTF line-break control word,
		/// and each result set is followed by one. Description and ResultSets must be non-null
		/// here.
		/// </summary>
		public void ToEditorSummaryString(StringBuilder editorSummary, int indentLevel)
		{
			string indentionText = SimGameEventDef.GetIndentionText(indentLevel);
			string childIndentText = SimGameEventDef.GetIndentionText(indentLevel + 1);
			editorSummary.Append(SimGameEventDef.GetHeaderLine(indentionText, "Option"));
			// A null or empty list prints one NONE line. Inside a list, each null entry or entry
			// without a requirement prints its own NONE line.
			if (this.RequirementList != null && this.RequirementList.Length != 0)
			{
				foreach(RequirementDef requirementDef in this.RequirementList)
				{
					if (requirementDef != null && requirementDef.HasRequirement())
					{
						requirementDef.ToEditorSummaryString(editorSummary, indentLevel + 1, false);
					}
					else
					{
						editorSummary.Append(SimGameEventDef.GetFieldLine(childIndentText, "Requirement", "NONE"));
					}
				}
			}
			else
			{
				editorSummary.Append(SimGameEventDef.GetFieldLine(childIndentText, "Requirement", "NONE"));
			}
			this.Description.ToEditorSummaryString(editorSummary, indentLevel + 1);
			editorSummary.Append("\\line ");
			foreach(SimGameEventResultSet simGameEventResultSet in this.ResultSets)
			{
				simGameEventResultSet.ToEditorSummaryString(editorSummary, indentLevel + 1);
				editorSummary.Append("\\line ");
			}
		}

		/// <summary>
		/// Interpolates the option description and each result set's description. ResultSets must
		/// be non-null.
		/// </summary>
		public void InlineInterpolate(SimGameContext simGameContext)
		{
			this.Description.InlineInterpolate(simGameContext, true);
			foreach(SimGameEventResultSet simGameEventResultSet in this.ResultSets)
			{
				simGameEventResultSet.InlineInterpolate(simGameContext);
			}
		}
	}

	/// <summary>
	/// One weighted outcome of an option: a description, a weight and the results applied together.
	/// </summary>
	public class SimGameEventResultSet : IValidator
	{
		/// <summary>
		/// Description is shared by reference and each result is duplicated with Copy. A null
		/// Results becomes an empty array here, whereas the option copy keeps null arrays null.
		/// </summary>
		public static SimGameEventResultSet MakeCopy(SimGameEventResultSet originalResultSet)
		{
			SimGameEventResultSet simGameEventResultSet = new SimGameEventResultSet();
			simGameEventResultSet.Description = originalResultSet.Description;
			simGameEventResultSet.Weight = originalResultSet.Weight;
			List<SimGameEventResult> list = new List<SimGameEventResult>();
			if (originalResultSet.Results != null)
			{
				SimGameEventResult[] results = originalResultSet.Results;
				for (int i = 0; i < results.Length; i++)
				{
					SimGameEventResult item = results[i].Copy();
					list.Add(item);
				}
			}
			simGameEventResultSet.Results = list.ToArray();
			return simGameEventResultSet;
		}

		/// <summary>
		/// Valid with a non-null Description, a non-null Results array and a Weight of at least 1.
		/// An empty Results array passes, and the individual results are not validated here.
		/// </summary>
		public bool Validate()
		{
			bool result;
			if (this.Description == null)
			{
				result = false;
			}
			else
			{
				if (this.Results == null)
				{
					result = false;
				}
				else
				{
					if (this.Weight <= 0)
					{
						result = false;
					}
					else
					{
						result = true;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Each failing condition adds its own line, so one report can list weight, description and
		/// array problems together.
		/// </summary>
		public string ReportValidation(string prefix = "", string tabs = "")
		{
			StringBuilder stringBuilder = new StringBuilder();
			string result;
			if (this.Validate())
			{
				result = "";
			}
			else
			{
				if (this.Weight == 0)
				{
					stringBuilder.AppendLine("" + string.Concat(new object[]
					{
						tabs,
						prefix,
						" Weight of 0 will never occur"
					}));
				}
				if (this.Description == null)
				{
					stringBuilder.AppendLine("" + string.Concat(new object[]
					{
						tabs,
						prefix,
						" Set has no description"
					}));
				}
				if (this.Results == null)
				{
					stringBuilder.AppendLine("" + string.Concat(new object[]
					{
						tabs,
						prefix,
						" Set has no result array"
					}));
				}
				int index = 0;
				if (this.Results != null)
				{
					foreach(SimGameEventResult simGameEventResult in this.Results)
					{
						if (!simGameEventResult.Validate())
						{
							stringBuilder.AppendLine(simGameEventResult.ReportValidation(prefix + "[RESULT: " + index + "]", tabs + "\t"));
							index++;
						}
					}
				}
				result = stringBuilder.ToString();
			}
			return result;
		}

		/// <summary>
		/// Format is "(weight)-name": weight 25 and name "Salvage" give "(25)-Salvage".
		/// </summary>
		public override string ToString()
		{
			return string.Format("({0})-{1}", this.Weight, this.Description.Name);
		}

		public BaseDescriptionDef Description;

		public int Weight;

		public SimGameEventResult[] Results;

		/// <summary>
		/// The header line shows the description Id. Weight, Name and Text sit one level deeper,
		/// and every result is followed by an RTF line break. Results must be non-null.
		/// </summary>
		public void ToEditorSummaryString(StringBuilder editorSummary, int indentLevel)
		{
			string indentionText = SimGameEventDef.GetIndentionText(indentLevel);
			string childIndentText = SimGameEventDef.GetIndentionText(indentLevel + 1);
			editorSummary.Append(SimGameEventDef.GetFieldLine(indentionText, "ResultSet", this.Description.Id));
			editorSummary.Append(SimGameEventDef.GetFieldLine(childIndentText, "Weight", this.Weight));
			editorSummary.Append(SimGameEventDef.GetFieldLine(childIndentText, "Name", this.Description.Name));
			editorSummary.Append(SimGameEventDef.GetFieldLine(childIndentText, "Text", this.Description.Details));
			editorSummary.Append("\\line ");
			foreach(SimGameEventResult simGameEventResult in this.Results)
			{
				simGameEventResult.ToEditorSummaryString(editorSummary, indentLevel + 1);
				editorSummary.Append("\\line ");
			}
		}

		/// <summary>
		/// Only the set's description is interpolated; the results are left unchanged.
		/// </summary>
		public void InlineInterpolate(SimGameContext simGameContext)
		{
			this.Description.InlineInterpolate(simGameContext, true);
		}
	}

	/// <summary>
	/// A typed action stored in save games. Its value is kept as a string, with an optional
	/// bracketed constant name and extra positional arguments.
	/// </summary>
	[SerializableContract("SimGameResultAction")]
	[Serializable]
	public class SimGameResultAction : ICopyable<SimGameResultAction>
	{
		[SerializableMember(SerializationTarget.SaveGame)]
		public SimGameResultAction.ActionType Type;

		[SerializableMember(SerializationTarget.SaveGame)]
		public string value;

		[SerializableMember(SerializationTarget.SaveGame)]
		public string valueConstant;

		[SerializableMember(SerializationTarget.SaveGame)]
		public string[] additionalValues;

		/// <summary>
		/// Parses with the invariant culture, so "1.5" reads the same in every locale. A null or
		/// malformed value throws.
		/// </summary>
		public float GetFloatValue()
		{
			return float.Parse(this.value, System.Globalization.NumberFormatInfo.InvariantInfo);
		}

		public int GetIntValue()
		{
			return int.Parse(this.value);
		}

		public SimGameResultAction Copy()
		{
			return new SimGameResultAction
			{
				Type = this.Type,
				value = this.value,
				valueConstant = this.valueConstant,
				additionalValues = Utilities.CopyUtils.CopyArrayByReference<string>(this.additionalValues)
			};
		}

		public override string ToString()
		{
			return string.Format("{0}-{1}", this.Type, this.value);
		}

		/// <summary>
		/// Editor form is "Type|value|extra1|extra2...". A bracketed constant name is written in
		/// place of its resolved value, so re-parsing looks the constant up again. Value "3" with
		/// extras {"a","b"} gives "Type|3|a|b".
		/// </summary>
		public string ToEditorString()
		{
			string text = string.Empty;
			string valueText = string.IsNullOrEmpty(this.value) ? string.Empty : this.value.ToString();
			string shownValue = string.IsNullOrEmpty(this.valueConstant) ? valueText : this.valueConstant;
			text = string.Format("{0}|{1}", this.Type, shownValue);
			if (this.additionalValues != null)
			{
				for (int i = 0; i < this.additionalValues.Length; i++)
				{
					text += string.Format("|{0}", this.additionalValues[i]);
				}
			}
			return text;
		}

		/// <summary>
		/// Returns null for a blank line, fewer than two fields, or any error; warnings alone still
		/// yield an action. Messages are collected locally first so that HasErrors looks only at
		/// this line, not at errors already held by the caller's results.
		/// </summary>
		public static SimGameResultAction FromEditorString(string line, EventEditorValidationResults validationResults)
		{
			SimGameResultAction simGameResultAction = null;
			EventEditorValidationResults eventEditorValidationResults = new EventEditorValidationResults();
			line = line.Trim();
			if (!string.IsNullOrEmpty(line))
			{
				string[] array = line.Split(new char[]
				{
					'|'
				});
				if (array.Length >= 2)
				{
					SimGameResultAction parsedAction = new SimGameResultAction();
					string value = array[0].Trim();
					string text = array[1].Trim();
					SimGameResultAction.ActionType type;
					if (Utilities.EnumTryParse<SimGameResultAction.ActionType>(value, out type))
					{
						parsedAction.Type = type;
					}
					else
					{
						eventEditorValidationResults.AddValidationMessage(EventEditorValidationMessageType.Error, string.Format("Action.Type Unable to parse enum[{0}]", value));
					}
					int intValue = 0;
					// A bracketed value names a sim game constant. value receives the constant's
					// resolved value, and valueConstant keeps the bracketed text for writing back.
					// "[X]" looks up "X".
					if (text.StartsWith("[") && text.EndsWith("]"))
					{
						string constantName = text.Substring(1, text.Length - 2).Trim();
						SimGameSubstitution constant = SimGameEventDef.simGameConstants.GetConstant(constantName);
						if (constant == null)
						{
							eventEditorValidationResults.AddValidationMessage(EventEditorValidationMessageType.Error, string.Format("Comparison.Value - Constant not found [{0}].", constantName));
						}
						else
						{
							parsedAction.value = constant.value;
						}
						parsedAction.valueConstant = text;
					}
					else
					{
						// Text containing a dot must parse as a float or it is an error. Without a
						// dot, any non-empty text is stored as the value. Only a blank value
						// produces a warning, and a warning does not block the action.
						if (text.Contains("."))
						{
							float floatValue = 0f;
							if (float.TryParse(text, out floatValue))
							{
								parsedAction.value = text;
							}
							else
							{
								eventEditorValidationResults.AddValidationMessage(EventEditorValidationMessageType.Error, string.Format("Action.Value Unable to parse float[{0}]", text));
							}
						}
						else
						{
							if (int.TryParse(text, out intValue))
							{
								parsedAction.value = text;
							}
							else
							{
								if (!string.IsNullOrEmpty(text))
								{
									parsedAction.value = text;
								}
								else
								{
									eventEditorValidationResults.AddValidationMessage(EventEditorValidationMessageType.Warning, string.Format("Action.Value can not be blank.", text));
								}
							}
						}
					}
					if (!eventEditorValidationResults.HasErrors())
					{
						simGameResultAction = parsedAction;
					}
					validationResults.AddRange(eventEditorValidationResults);
					// Fields after the second become additionalValues, each trimmed: "A|1|x| y"
					// gives {"x","y"}. With no extra fields additionalValues stays null, not an
					// empty array.
					if (simGameResultAction != null)
					{
						simGameResultAction.additionalValues = null;
						List<string> list = new List<string>();
						for (int i = 2; i < array.Length; i++)
						{
							list.Add(array[i].Trim());
						}
						if (list.Count > 0)
						{
							simGameResultAction.additionalValues = list.ToArray();
						}
					}
				}
				else
				{
					validationResults.AddValidationMessage(EventEditorValidationMessageType.Error, string.Format("Action must have at least two fields [{0}]", line));
				}
			}
			return simGameResultAction;
		}

		public void ToEditorSummaryString(StringBuilder editorSummary, int indentLevel)
		{
			string indentionText = SimGameEventDef.GetIndentionText(indentLevel);
			editorSummary.Append(SimGameEventDef.GetFieldLine(indentionText, "Action", this.ToEditorString()));
		}

		/// <summary>
		/// Editor text refers to these by name, while each numeric value follows declaration order.
		/// Adding members at the end keeps existing numbers unchanged.
		/// </summary>
		[SerializableEnum("ActionType")]
		public enum ActionType
		{
			MechWarrior_AddRoster,
			MechWarrior_AddHiring,
			MechWarrior_Kill,
			MechWarrior_Fire,
			MechWarrior_Callsign,
			MechWarrior_HealAll,
			MechWarrior_SetTimeout,
			Mech_RepairAll,
			Mech_Damage_Location,
			Mech_AddRoster,
			Contract_IgnoreMissionResults,
			Company_TravelTime,
			Company_TravelTo,
			Equipment_AddRandom_POSTLAUNCH,
			Ship_SetRepairState,
			StarSystem_SetActiveDef,
			System_PlayVideo,
			System_StartContract,
			System_AddContract,
			System_StartNonProceduralContract,
			System_CreateCommander,
			System_SimGameCharacterVisible,
			System_UpdateMilestones,
			System_SetContractScope,
			System_SetDropship,
			System_SetTargetBreadcrumbSystem,
			System_SetObjective,
			System_StartConversation,
			System_AddStartingRoster,
			System_PauseNotification,
			System_StartCredits,
			System_ResetContracts,
			System_ShowCampaignResults,
			System_ShowTitleCard,
			StarSystem_SetCurBreadcrumbOverride,
			Ship_AddUpgrade,
			System_ToggleIgnoredContractTargets,
			System_ToggleIgnoredContractEmployers,
			System_AddDisplayedFaction,
			System_RemoveDisplayedFaction,
			System_ShowSummaryOverlay,
			Flashpoint_SetNextMilestone,
			Flashpoint_StartContract,
			Flashpoint_AddContract,
			Flashpoint_FailFlashpoint,
			Flashpoint_CompleteFlashpoint,
			System_WhitelistRonin,
			System_CmdCenter_HoldForNewContract,
			System_ShowRewards,
			System_SetFactionAlly,
			System_ForceDropshipRoom,
			MechWarrior_Heal,
			MechWarrior_AddInjuries,
			MechWarrior_SubtractInjuries,
			MechWarrior_AddInjury,
			MechWarrior_SubtractInjury,
			System_AddFlashpoint
		}
	}

	/// <summary>
	/// Effects applied when a result set is chosen: tag changes, stat changes, actions and forced
	/// follow-up events, optionally temporary.
	/// </summary>
	[Serializable]
	[SerializableContract("SimGameEventResult")]
	public class SimGameEventResult : IValidator, ICopyable<SimGameEventResult>
	{
		/// <summary>
		/// Fields come from a fresh Copy of the source rather than from the source itself, so this
		/// instance gets new TagSet instances and copied requirements.
		/// </summary>
		protected void CopySourceIntoMe(SimGameEventResult copySource)
		{
			SimGameEventResult simGameEventResult = copySource.Copy();
			this.Scope = simGameEventResult.Scope;
			this.Requirements = simGameEventResult.Requirements;
			this.AddedTags = simGameEventResult.AddedTags;
			this.RemovedTags = simGameEventResult.RemovedTags;
			this.Stats = simGameEventResult.Stats;
			this.Actions = simGameEventResult.Actions;
			this.ForceEvents = simGameEventResult.ForceEvents;
			this.TemporaryResult = simGameEventResult.TemporaryResult;
			this.ResultDuration = simGameEventResult.ResultDuration;
		}

		/// <summary>
		/// Requirements are copied only when present, and TagSets are rebuilt through the TagSet
		/// constructor. Stats go through the by-reference array helper, while Actions and
		/// ForceEvents go through CopyArray.
		/// </summary>
		public SimGameEventResult Copy()
		{
			return new SimGameEventResult
			{
				Scope = this.Scope,
				Requirements = ((this.Requirements == null) ? null : this.Requirements.Copy()),
				AddedTags = new TagSet(this.AddedTags),
				RemovedTags = new TagSet(this.RemovedTags),
				Stats = Utilities.CopyUtils.CopyArrayByReference<SimGameStat>(this.Stats),
				Actions = Utilities.CopyUtils.CopyArray<SimGameResultAction>(this.Actions),
				ForceEvents = Utilities.CopyUtils.CopyArray<SimGameForcedEvent>(this.ForceEvents),
				TemporaryResult = this.TemporaryResult,
				ResultDuration = this.ResultDuration
			};
		}

		/// <summary>
		/// Valid when the requirements validate, every stat validates, and a temporary result has a
		/// duration of at least 1. Requirements must be non-null when this is called.
		/// </summary>
		public bool Validate()
		{
			bool result;
			if (!this.Requirements.Validate())
			{
				result = false;
			}
			else
			{
				if (this.Stats != null)
				{
					SimGameStat[] stats = this.Stats;
					for (int i = 0; i < stats.Length; i++)
					{
						if (!stats[i].Validate())
						{
							result = false;
							return result;
						}
					}
				}
				// Duration is checked only for temporary results; a permanent result may carry any
				// duration.
				if (this.TemporaryResult && this.ResultDuration <= 0)
				{
					result = false;
				}
				else
				{
					result = true;
				}
			}
			return result;
		}

		public string ReportValidation(string prefix = "", string tabs = "")
		{
			string result;
			if (this.Validate())
			{
				result = "";
			}
			else
			{
				StringBuilder stringBuilder = new StringBuilder();
				if (!this.Requirements.Validate())
				{
					stringBuilder.AppendLine("" + string.Concat(new object[]
					{
						tabs,
						prefix,
						" Sim Game Event Result has a bad requirement"
					}));
					stringBuilder.AppendLine(this.Requirements.ReportValidation(prefix, tabs + "\t"));
				}
				if (this.Stats != null)
				{
					int index = 0;
					SimGameStat[] stats = this.Stats;
					for (int i = 0; i < stats.Length; i++)
					{
						if (!stats[i].Validate())
						{
							stringBuilder.AppendLine(stats[i].ReportValidation(prefix + "[Stat: " + index + "]", tabs + "\t"));
						}
						index++;
					}
				}
				if (this.TemporaryResult && this.ResultDuration <= 0)
				{
					stringBuilder.AppendLine("" + string.Concat(new object[]
					{
						tabs,
						prefix,
						" A temporary Sim Game Event Result requires a duration"
					}));
				}
				result = stringBuilder.ToString();
			}
			return result;
		}

		/// <summary>
		/// A temporary result is prefixed, as in "(Temp) " followed by the scope name; otherwise
		/// only the scope name is shown.
		/// </summary>
		public override string ToString()
		{
			string result;
			if (this.TemporaryResult)
			{
				result = string.Format("(Temp) {0}", this.Scope);
			}
			else
			{
				result = this.Scope.ToString();
			}
			return result;
		}

		/// <summary>
		/// Requirements appear only for the RandomMech scope; other scopes omit them entirely.
		/// Temporary and Duration lines appear only for temporary results. Null or empty stat,
		/// forced event and action arrays each print a NONE line.
		/// </summary>
		public void ToEditorSummaryString(StringBuilder editorSummary, int indentLevel)
		{
			string indentionText = SimGameEventDef.GetIndentionText(indentLevel);
			string childIndentText = SimGameEventDef.GetIndentionText(indentLevel + 1);
			editorSummary.Append(SimGameEventDef.GetFieldLine(indentionText, "Result", this.Scope));
			if (this.Scope == EventScope.RandomMech)
			{
				if (this.Requirements != null && this.Requirements.HasRequirement())
				{
					this.Requirements.ToEditorSummaryString(editorSummary, indentLevel + 1, false);
				}
				else
				{
					editorSummary.Append(SimGameEventDef.GetFieldLine(childIndentText, "Requirement", "NONE"));
				}
			}
			bool temporaryResult = this.TemporaryResult;
			if (temporaryResult)
			{
				editorSummary.Append(SimGameEventDef.GetFieldLine(childIndentText, "Temporary", this.TemporaryResult));
				editorSummary.Append(SimGameEventDef.GetFieldLine(childIndentText, "Duration", this.ResultDuration));
			}
			editorSummary.Append(SimGameEventDef.GetFieldLine(childIndentText, "Added Tags", this.AddedTags));
			editorSummary.Append(SimGameEventDef.GetFieldLine(childIndentText, "Removed Tags", this.RemovedTags));
			if (this.Stats != null && this.Stats.Length != 0)
			{
				SimGameStat[] stats = this.Stats;
				for (int i = 0; i < stats.Length; i++)
				{
					stats[i].ToEditorSummaryString(editorSummary, indentLevel + 1);
				}
			}
			else
			{
				editorSummary.Append(SimGameEventDef.GetFieldLine(childIndentText, "Stats", "NONE"));
			}
			if (this.ForceEvents != null && this.ForceEvents.Length != 0)
			{
				SimGameForcedEvent[] forceEvents = this.ForceEvents;
				for (int i = 0; i < forceEvents.Length; i++)
				{
					forceEvents[i].ToEditorSummaryString(editorSummary, indentLevel + 1);
				}
			}
			else
			{
				editorSummary.Append(SimGameEventDef.GetFieldLine(childIndentText, "ForceEvents", "NONE"));
			}
			if (this.Actions != null && this.Actions.Length != 0)
			{
				SimGameResultAction[] actions = this.Actions;
				for (int i = 0; i < actions.Length; i++)
				{
					actions[i].ToEditorSummaryString(editorSummary, indentLevel + 1);
				}
			}
			else
			{
				editorSummary.Append(SimGameEventDef.GetFieldLine(childIndentText, "Actions", "NONE"));
			}
		}

		/// <summary>
		/// Returns a new list each call. It is empty when Actions is null.
		/// </summary>
		public List<SimGameResultAction> GetSetNextMilestoneActionList()
		{
			List<SimGameResultAction> list = new List<SimGameResultAction>();
			if (this.Actions != null)
			{
				SimGameResultAction[] actions = this.Actions;
				for (int i = 0; i < actions.Length; i++)
				{
					SimGameResultAction simGameResultAction = actions[i];
					if (simGameResultAction.Type == SimGameResultAction.ActionType.Flashpoint_SetNextMilestone)
					{
						list.Add(simGameResultAction);
					}
				}
			}
			return list;
		}

		internal bool HasSetNextMilestoneAction()
		{
			List<SimGameResultAction> setNextMilestoneActionList = this.GetSetNextMilestoneActionList();
			return setNextMilestoneActionList.Count > 0;
		}

		/// <summary>
		/// Collects milestone ids from several action types. SetNextMilestone uses value,
		/// AddContract and StartContract use the seventh additional value, and CompleteFlashpoint
		/// uses value only when it is non-empty. Those contract actions must carry at least seven
		/// additional values.
		/// </summary>
		public List<string> GetSetNextMilestoneIdList()
		{
			List<string> list = new List<string>();
			if (this.Actions != null)
			{
				SimGameResultAction[] actions = this.Actions;
				for (int i = 0; i < actions.Length; i++)
				{
					SimGameResultAction simGameResultAction = actions[i];
					if (simGameResultAction.Type == SimGameResultAction.ActionType.Flashpoint_SetNextMilestone)
					{
						list.Add(simGameResultAction.value);
					}
					else
					{
						if (simGameResultAction.Type == SimGameResultAction.ActionType.Flashpoint_AddContract)
						{
							list.Add(simGameResultAction.additionalValues[6]);
						}
						else
						{
							if (simGameResultAction.Type == SimGameResultAction.ActionType.Flashpoint_StartContract)
							{
								list.Add(simGameResultAction.additionalValues[6]);
							}
							else
							{
								if (simGameResultAction.Type == SimGameResultAction.ActionType.Flashpoint_CompleteFlashpoint && !string.IsNullOrEmpty(simGameResultAction.value))
								{
									list.Add(simGameResultAction.value);
								}
							}
						}
					}
				}
			}
			return list;
		}

		public bool HasSetNextMilestoneId()
		{
			List<string> setNextMilestoneIdList = this.GetSetNextMilestoneIdList();
			return setNextMilestoneIdList.Count > 0;
		}

		public bool HasActionType(SimGameResultAction.ActionType actionType)
		{
			if (this.Actions != null)
			{
				SimGameResultAction[] actions = this.Actions;
				for (int i = 0; i < actions.Length; i++)
				{
					SimGameResultAction simGameResultAction = actions[i];
					if (simGameResultAction.Type == actionType)
					{
						return true;
					}
				}
			}
			return false;
		}

		[SerializableMember(SerializationTarget.SaveGame)]
		public EventScope Scope;

		[SerializableMember(SerializationTarget.SaveGame)]
		public RequirementDef Requirements;

		[SerializableMember(SerializationTarget.SaveGame)]
		public TagSet AddedTags;

		[SerializableMember(SerializationTarget.SaveGame)]
		public TagSet RemovedTags;

		[SerializableMember(SerializationTarget.SaveGame)]
		public SimGameStat[] Stats;

		[SerializableMember(SerializationTarget.SaveGame)]
		public SimGameResultAction[] Actions;

		[SerializableMember(SerializationTarget.SaveGame)]
		public SimGameForcedEvent[] ForceEvents;

		[SerializableMember(SerializationTarget.SaveGame)]
		public bool TemporaryResult;

		[SerializableMember(SerializationTarget.SaveGame)]
		public int ResultDuration;
	}

	/// <summary>
	/// Schedules a follow-up event within a day range and with a probability.
	/// </summary>
	[Serializable]
	[SerializableContract("SimGameForcedEvent")]
	public class SimGameForcedEvent : ICopyable<SimGameForcedEvent>
	{
		public SimGameForcedEvent Copy()
		{
			return new SimGameForcedEvent
			{
				Scope = this.Scope,
				EventID = this.EventID,
				MinDaysWait = this.MinDaysWait,
				MaxDaysWait = this.MaxDaysWait,
				Probability = this.Probability,
				RetainPilot = this.RetainPilot
			};
		}

		/// <summary>
		/// Editor form is "Scope|EventID|MinDays|MaxDays|Probability", for example "S|evt|2|5|50".
		/// RetainPilot is not part of this text, so parsing it back leaves RetainPilot false.
		/// </summary>
		public string ToEditorString()
		{
			return string.Format("{0}|{1}|{2}|{3}|{4}", new object[]
			{
				this.Scope,
				this.EventID,
				this.MinDaysWait,
				this.MaxDaysWait,
				this.Probability
			});
		}

		/// <summary>
		/// Requires exactly five fields. The scope must parse, EventID must be non-empty and listed
		/// in eventDefList, and the last three fields must be integers. Any error returns null.
		/// Messages are gathered locally so HasErrors judges only this line.
		/// </summary>
		public static SimGameForcedEvent FromEditorString(string line, EventEditorValidationResults validationResults)
		{
			SimGameForcedEvent simGameForcedEvent = null;
			EventEditorValidationResults eventEditorValidationResults = new EventEditorValidationResults();
			line = line.Trim();
			if (!string.IsNullOrEmpty(line))
			{
				string[] array = line.Split(new char[]
				{
					'|'
				});
				// A pipe inside any field changes the count and rejects the whole line.
				if (array.Length == 5)
				{
					SimGameForcedEvent parsedEvent = new SimGameForcedEvent();
					EventScope eventScope = EventScope.None;
					string value = array[0].Trim();
					if (Utilities.EnumTryParse<EventScope>(value, out eventScope))
					{
						parsedEvent.Scope = eventScope;
					}
					else
					{
						eventEditorValidationResults.AddValidationMessage(EventEditorValidationMessageType.Error, string.Format("ForcedEvent.Scope - unable to parse scope [{0}]", value));
					}
					parsedEvent.EventID = array[1].Trim();
					if (string.IsNullOrEmpty(parsedEvent.EventID))
					{
						eventEditorValidationResults.AddRequiredFieldMessage("EventID", EventEditorValidationMessageType.Error);
					}
					else
					{
						// eventDefList is static and starts empty, so it must be filled before
						// parsing or every EventID is reported as missing.
						if (!SimGameForcedEvent.eventDefList.Contains(parsedEvent.EventID))
						{
							eventEditorValidationResults.AddValidationMessage(EventEditorValidationMessageType.Error, string.Format("ForcedEvent.EventID - [{0}] does not seem to exist in the events folder.", parsedEvent.EventID));
						}
					}
					int minDaysWait = 0;
					string minDaysText = array[2].Trim();
					if (int.TryParse(minDaysText, out minDaysWait))
					{
						parsedEvent.MinDaysWait = minDaysWait;
					}
					else
					{
						eventEditorValidationResults.AddValidationMessage(EventEditorValidationMessageType.Error, string.Format("ForcedEvent.MinDays - unable to parse int [{0}]", minDaysText));
					}
					int maxDaysWait = 0;
					string maxDaysText = array[3].Trim();
					if (int.TryParse(maxDaysText, out maxDaysWait))
					{
						parsedEvent.MaxDaysWait = maxDaysWait;
					}
					else
					{
						eventEditorValidationResults.AddValidationMessage(EventEditorValidationMessageType.Error, string.Format("ForcedEvent.MaxDays - unable to parse int [{0}]", maxDaysText));
					}
					int probability = 0;
					string probabilityText = array[4].Trim();
					if (int.TryParse(probabilityText, out probability))
					{
						parsedEvent.Probability = probability;
					}
					else
					{
						eventEditorValidationResults.AddValidationMessage(EventEditorValidationMessageType.Error, string.Format("ForcedEvent.Probability - unable to parse int [{0}]", probabilityText));
					}
					if (!eventEditorValidationResults.HasErrors())
					{
						simGameForcedEvent = parsedEvent;
					}
					validationResults.AddRange(eventEditorValidationResults);
				}
				else
				{
					validationResults.AddValidationMessage(EventEditorValidationMessageType.Error, string.Format("ForcedEvent must have 5 fields. [{0}]", line));
				}
			}
			return simGameForcedEvent;
		}

		public void ToEditorSummaryString(StringBuilder editorSummary, int indentLevel)
		{
			string indentionText = SimGameEventDef.GetIndentionText(indentLevel);
			editorSummary.Append(SimGameEventDef.GetFieldLine(indentionText, "ForcedEvent", this.ToEditorString()));
		}

		[SerializableMember(SerializationTarget.SaveGame)]
		public EventScope Scope;

		[SerializableMember(SerializationTarget.SaveGame)]
		public string EventID;

		[SerializableMember(SerializationTarget.SaveGame)]
		public int MinDaysWait;

		[SerializableMember(SerializationTarget.SaveGame)]
		public int MaxDaysWait;

		[SerializableMember(SerializationTarget.SaveGame)]
		public int Probability;

		[SerializableMember(SerializationTarget.SaveGame)]
		public bool RetainPilot;

		/// <summary>
		/// Kept out of JSON and shared by all instances; it only serves the editor lookup in
		/// FromEditorString.
		/// </summary>
		[JsonIgnore]
		public static List<string> eventDefList = new List<string>();
	}
}
