using UnityEngine;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using UnityEngine.UI;
using SVGImporter;
using BattleTech.Data;

/// <summary>
/// Component with no behaviour; Start and Update do nothing.
/// </summary>
public class MissionResultsSalvageEntry: MonoBehaviour
{
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
}
