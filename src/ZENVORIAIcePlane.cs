/*
 * Empty component marked to run in edit mode, with no members at all.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ZENVORIAIcePlane : MonoBehaviour
{
}
