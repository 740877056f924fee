using UnityEngine;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using BattleTech;
using BattleTech.Data;
using ZENVORIA.Extensions;

/// <summary>
/// Component with no behaviour; Start and Update do nothing.
/// </summary>
public class MissionResultsStatistics : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
}
