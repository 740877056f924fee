/*
 * Component holding four public text fields that describe a stamp, with no logic.
 */
using UnityEngine;

public class StampInfo : MonoBehaviour
{
	public string stampBiome;
	public string stampFeatureType;
	public string stampSize;
	public string stampName;
}
