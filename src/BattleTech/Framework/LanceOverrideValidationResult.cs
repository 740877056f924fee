/*
 * Collects the result of checking one lance override, with per-unit results in unitResultList, and
 * renders it as two-space-indented text lines.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BattleTech;
using ZENVORIA.Collections;
using Newtonsoft.Json;
using UnityEngine;

namespace BattleTech.Framework;

[Serializable]
public class LanceOverrideValidationResult
{
	public List<UnitOverrideValidationResult> unitResultList = new List<UnitOverrideValidationResult>();

	public string lanceName;

	public int adjustedDifficulty;

	public string originalLanceDefId;

	public bool taggedLance;

	public TagSet lanceTagSet;

	public TagSet lanceExcludedTagSet;

	public LanceDef selectedLanceDef;

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.AppendLine($"  {lanceName}");
		stringBuilder.AppendLine($"  Req: {originalLanceDefId}");
		stringBuilder.AppendLine($"  Dif: {adjustedDifficulty}");
		// Tag sets and the chosen lance def print only for a tagged lance; an untagged one shows
		// just name, requested id and difficulty before its units.
		if (taggedLance)
		{
			stringBuilder.AppendLine($"  Tag: {lanceTagSet}");
			stringBuilder.AppendLine($"  Exc: {lanceExcludedTagSet}");
			if (selectedLanceDef != null)
			{
				stringBuilder.AppendLine($"  Cho: {selectedLanceDef.Description.Id}");
				stringBuilder.AppendLine($"  Dif: {selectedLanceDef.Difficulty}");
			}
			else
			{
				// A tagged lance with no selectedLanceDef gets this marker line instead of reading
				// Description from null.
				stringBuilder.AppendLine("NO VALID LANCE DEF CHOSEN!!!");
			}
		}
		foreach (UnitOverrideValidationResult unitResult in unitResultList)
		{
			stringBuilder.AppendLine(unitResult.ToString());
		}
		return stringBuilder.ToString();
	}
}
