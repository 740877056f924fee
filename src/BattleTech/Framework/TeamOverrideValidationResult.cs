/*
 * Groups lance results under one team name and renders them as text: the name on its own line,
 * then each lance's ToString output in list order, so an empty list yields only the name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BattleTech;
using ZENVORIA.Logging;
using Newtonsoft.Json;
using UnityEngine;

namespace BattleTech.Framework;

[Serializable]
public class TeamOverrideValidationResult
{
	public List<LanceOverrideValidationResult> lanceResultList = new List<LanceOverrideValidationResult>();

	public string teamName;

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.AppendLine(teamName);
		foreach (LanceOverrideValidationResult lanceResult in lanceResultList)
		{
			stringBuilder.AppendLine(lanceResult.ToString());
		}
		return stringBuilder.ToString();
	}
}
