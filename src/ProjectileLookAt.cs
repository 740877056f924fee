/*
 * Turns this object every frame, after updates, to face the world point endPos.
 */
using UnityEngine;

public class ProjectileLookAt : MonoBehaviour
{
	public Vector3 endPos;

	private Transform thisTransform;

	private void Awake()
	{
		thisTransform = base.transform;
	}

	private void LateUpdate()
	{
		thisTransform.LookAt(endPos);
	}
}
