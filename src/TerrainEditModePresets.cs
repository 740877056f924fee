/*
 * Component holding a current TerrainEditMode value and a last painted mode name, with no logic.
 */
using UnityEngine;

public class TerrainEditModePresets : MonoBehaviour
{
	public TerrainEditMode currentEditMode;
	public string lastPaintedMode;
}
