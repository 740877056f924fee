/*
 * Swaps an intact model for a broken one and scatters the broken pieces. Start caches each
 * Rigidbody under destroyedObj and hides it. Collapse then hides wholeObj, shows the broken
 * version, unparents each piece and pushes the free ones outward, skipping pieces already below
 * the terrain. CollapseSwap only toggles visibility, with no physics.
 */
using System.Collections;
using BattleTech;
using UnityEngine;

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
					rigidbody.gameObject.transform.parent = null;
					if (!CheckCollisionWithTerrain(component) && !rigidbody.isKinematic)
					{
						rigidbody.gameObject.layer = LayerMask.NameToLayer("VFXPhysicsActive");
						// The force scales by 9 to the power of the mass's order of magnitude:
						// mass 250 gives floor(2.39) = 2 and a multiplier of 81, mass 5 gives 1,
						// and mass 0.5 gives 1/9.
						int massMagnitude = Mathf.FloorToInt(Mathf.Log10(rigidbody.mass));
						float forceMultiplier = Mathf.Pow(9f, massMagnitude);
						// The blast origin sits 3 units back from destroyedObj against
						// forceDirection, so pieces are pushed along forceDirection, with an
						// upward bias of 10.
						rigidbody.AddExplosionForce(forceMagnitude * forceMultiplier, destroyedObj.transform.position - forceDirection * 3f, 0f, 10f, ForceMode.Impulse);
					}
				}
			}
		}
	}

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
					// Pieces are active only in the intact state, so a destroyed swap shows
					// destroyedObj without its physics pieces.
					destroyedRigidbodies[j].gameObject.SetActive(!isDestroyed);
				}
			}
		}
	}

	/// <summary>
	/// Tests five points on the bottom face of the collider's world bounds, the four corners and
	/// the centre, against Terrain.activeTerrain heights. Returns true at the first point below the
	/// surface. Needs a non-null collider and an active terrain.
	/// </summary>
	public bool CheckCollisionWithTerrain(Collider col)
	{
		bool result = false;
		Vector3 boxCenter = col.bounds.center;
		Vector3 halfSize = col.bounds.size * 0.5f;
		Vector3 minXMinZCorner = new Vector3(boxCenter.x - halfSize.x, boxCenter.y - halfSize.y, boxCenter.z - halfSize.z);
		Vector3 minXMaxZCorner = new Vector3(boxCenter.x - halfSize.x, boxCenter.y - halfSize.y, boxCenter.z + halfSize.z);
		Vector3 maxXMinZCorner = new Vector3(boxCenter.x + halfSize.x, boxCenter.y - halfSize.y, boxCenter.z - halfSize.z);
		Vector3 maxXMaxZCorner = new Vector3(boxCenter.x + halfSize.x, boxCenter.y - halfSize.y, boxCenter.z + halfSize.z);
		Vector3 bottomCenter = new Vector3(boxCenter.x, boxCenter.y - halfSize.y, boxCenter.z);
		Vector3[] array = new Vector3[5] { minXMinZCorner, minXMaxZCorner, maxXMinZCorner, maxXMaxZCorner, bottomCenter };
		foreach (Vector3 samplePoint in array)
		{
			float height = Terrain.activeTerrain.SampleHeight(samplePoint);
			if (samplePoint.y < height)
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
