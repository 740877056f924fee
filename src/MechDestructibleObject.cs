using System.Collections;
using BattleTech;
using UnityEngine;

/// <summary>
/// Swaps an intact model for its broken version and scatters the broken pieces.
/// </summary>
public class MechDestructibleObject : MonoBehaviour
{
	public GameObject wholeObj;

	public GameObject destroyedObj;

	private Rigidbody[] destroyedRigidbodies;

	private void Start()
	{
		if (destroyedObj != null)
		{
			destroyedRigidbodies = destroyedObj.GetComponentsInChildren<Rigidbody>();
			// Rigidbodies are cached before hiding, because the default child lookup skips
			// inactive objects.
			destroyedObj.SetActive(false);
		}
		else
		{
			destroyedRigidbodies = new Rigidbody[0];
		}
	}

	public void Collapse(Vector3 forceDirection, float forceMagnitude)
	{
		if (wholeObj != null)
		{
			wholeObj.SetActive(false);
		}
		if (destroyedObj != null)
		{
			destroyedObj.SetActive(true);
			if (destroyedRigidbodies != null)
			{
				for (int i = 0; i < destroyedRigidbodies.Length; i++)
				{
					Rigidbody rigidbody = destroyedRigidbodies[i];
					Collider component = rigidbody.gameObject.GetComponent<Collider>();
					// Unparenting lets each piece move on its own, independent of the destroyed
					// object's transform.
					rigidbody.gameObject.transform.parent = null;
					// Pieces already below the terrain and kinematic pieces are detached but get
					// no force.
					if (!CheckCollisionWithTerrain(component) && !rigidbody.isKinematic)
					{
						rigidbody.gameObject.layer = LayerMask.NameToLayer("VFXPhysicsActive");
						// Force scales with the order of magnitude of the mass. For example, a
						// mass of 250 gives floor(log10) 2, so 9^2 = 81 times forceMagnitude.
						// Masses below 1 get a multiplier below 1.
						int num = Mathf.FloorToInt(Mathf.Log10(rigidbody.mass));
						float num2 = Mathf.Pow(9f, num);
						// The blast centre sits 3 units behind the object along forceDirection,
						// with radius 10 and no upward modifier.
						rigidbody.AddExplosionForce(forceMagnitude * num2, destroyedObj.transform.position - forceDirection * 3f, 0f, 10f, ForceMode.Impulse);
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows the destroyed state without physics: "_explode" children stay hidden, and the
	/// rigidbody pieces are hidden when isDestroyed is true.
	/// </summary>
	public void CollapseSwap(bool isDestroyed)
	{
		if (wholeObj != null)
		{
			wholeObj.SetActive(!isDestroyed);
		}
		if (destroyedObj != null)
		{
			destroyedObj.SetActive(isDestroyed);
			Transform transform = destroyedObj.transform;
			for (int i = 0; i < transform.childCount; i++)
			{
				Transform child = transform.GetChild(i);
				if (child.name.Contains("_explode"))
				{
					child.gameObject.SetActive(value: false);
				}
			}
			if (destroyedRigidbodies != null)
			{
				for (int j = 0; j < destroyedRigidbodies.Length; j++)
				{
					destroyedRigidbodies[j].gameObject.SetActive(!isDestroyed);
				}
			}
		}
	}

	public bool CheckCollisionWithTerrain(Collider col)
	{
		bool result = false;
		Vector3 vector = col.bounds.center;
		Vector3 b = col.bounds.size * 0.5f;
		Vector3 vector2 = new Vector3(vector.x - b.x, vector.y - b.y, vector.z - b.z);
		Vector3 vector3 = new Vector3(vector.x - b.x, vector.y - b.y, vector.z + b.z);
		Vector3 vector4 = new Vector3(vector.x + b.x, vector.y - b.y, vector.z - b.z);
		Vector3 vector5 = new Vector3(vector.x + b.x, vector.y - b.y, vector.z + b.z);
		// Samples the four bottom corners and the bottom centre. Any point below the active
		// terrain height counts as a hit.
		Vector3 vector6 = new Vector3(vector.x, vector.y - b.y, vector.z);
		Vector3[] array = new Vector3[5] { vector2, vector3, vector4, vector5, vector6 };
		foreach (Vector3 vector7 in array)
		{
			float height = Terrain.activeTerrain.SampleHeight(vector7);
			if (vector7.y < height)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	private IEnumerator FadeRoutine()
	{
		yield break;
	}
}
