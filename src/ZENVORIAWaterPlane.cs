using UnityEngine;

/// <summary>
/// Runs in edit mode but has no behaviour; it only marks an object as the map's water plane.
/// </summary>
[ExecuteInEditMode]
public class ZENVORIAWaterPlane : MonoBehaviour
{
}
