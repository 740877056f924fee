/*
 * Mirrors the object's world position every frame, also while editing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WorldTransform : MonoBehaviour
{
	public Vector3 worldPosition;
	void Start () 
	{
	
	}
	
	void Update () 
	{
		worldPosition = transform.position;
	}
}
