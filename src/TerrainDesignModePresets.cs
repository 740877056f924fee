/*
 * Empty component whose constructor does nothing, so it carries no data or behaviour.
 */
using UnityEngine;

public class TerrainDesignModePresets : MonoBehaviour
{

	public TerrainDesignModePresets() {
	}

}
