/*
 * Records a breakable piece's rest state and sorts it by size. Initialize must run first: it
 * caches the piece's components and local pose, sets health to 3, makes sure there is a
 * BoxCollider, and calls DeterminePieceSize, which also passes the result to a DestructibleObject
 * on the same object. CreateStaticChild and DisableStaticChild swap the piece's own renderers for
 * a stripped clone and back. UpdatePosition snaps the piece to its recorded local pose.
 */
using BattleTech;
using UnityEngine;

public class PhysicsExplodeChild : MonoBehaviour
{
	public enum PieceSize
	{
		tiny,
		small,
		medium,
		large,
		huge
	}

	public BoxCollider childCollider;

	public PhysicsExplodeChildren physicsExplodeParent;

	public DestructibleObject destructibleObj;

	public CameraFadeManager.FadeGroup fadeGroup;

	public bool isFlimsyObject;

	public Rigidbody rsRigidbody;

	public Collider rsCollider;

	public Transform rsTransform;

	public Vector3 rsPosition;

	public Quaternion rsRotation;

	public float rsHealth;

	public Renderer[] rsRenderers;

	public MeshRenderer rsMeshRenderer;

	public bool rsCollapsed;

	public bool rsCollapsable;

	public bool rsIsInTerrain;

	public bool isLargePiece;

	public PieceSize pieceSize;

	/// <summary>
	/// These are volume thresholds in cubed world units, checked from largest to smallest.
	/// </summary>
	private static float hugePieceVolume = 750f;

	private static float largePieceVolume = 500f;

	private static float mediumPieceVolume = 250f;

	private static float smallPieceVolume = 100f;

	public GameObject staticChild;

	public GameObject CreateStaticChild(Transform parent)
	{
		// The clone is made while the renderers are still enabled, so it keeps drawing after the
		// loop below hides the originals.
		staticChild = Object.Instantiate(base.gameObject, parent);
		// Destroy waits until the end of the frame, so the clone keeps these components until
		// then.
		Object.Destroy(staticChild.GetComponent<PhysicsExplodeChild>());
		Object.Destroy(staticChild.GetComponent<Rigidbody>());
		Object.Destroy(staticChild.GetComponent<Collider>());
		Renderer[] array = rsRenderers;
		foreach (Renderer pieceRenderer in array)
		{
			pieceRenderer.enabled = false;
		}
		staticChild.name += "_staticCombine";
		return staticChild;
	}

	public void DisableStaticChild()
	{
		// With no clone, nothing changes and the original renderers stay as they are.
		if (!(staticChild == null))
		{
			staticChild.SetActive(value: false);
			Object.Destroy(staticChild);
			staticChild = null;
			Renderer[] array = rsRenderers;
			foreach (Renderer pieceRenderer in array)
			{
				pieceRenderer.enabled = true;
			}
		}
	}

	public void UpdatePosition()
	{
		base.gameObject.transform.localPosition = rsPosition;
		base.gameObject.transform.localRotation = rsRotation;
	}

	public void DeterminePieceSize()
	{
		if (rsRenderers == null || rsRenderers.Length == 0)
		{
			return;
		}
		// Only the first renderer's world-space bounds count; for example 10 by 6 by 9 gives 540,
		// which is above 500, so the piece is large.
		float volume = rsRenderers[0].bounds.size.x * rsRenderers[0].bounds.size.y * rsRenderers[0].bounds.size.z;
		if (volume > hugePieceVolume)
		{
			isLargePiece = true;
			pieceSize = PieceSize.huge;
		}
		else if (volume > largePieceVolume)
		{
			isLargePiece = true;
			pieceSize = PieceSize.large;
		}
		else if (volume > mediumPieceVolume)
		{
			isLargePiece = true;
			pieceSize = PieceSize.medium;
		}
		else if (volume > smallPieceVolume)
		{
			isLargePiece = true;
			pieceSize = PieceSize.small;
		}
		// Below the small threshold, isLargePiece and pieceSize keep their earlier values and
		// nothing is copied to destructibleObj.
		if (!isLargePiece || !(destructibleObj != null))
		{
			return;
		}
		destructibleObj.isLargePiece = true;
		switch (pieceSize)
		{
		case PieceSize.small:
			destructibleObj.pieceSize = DestructibleObject.PieceSize.small;
			break;
		case PieceSize.medium:
			destructibleObj.pieceSize = DestructibleObject.PieceSize.medium;
			break;
		case PieceSize.large:
			destructibleObj.pieceSize = DestructibleObject.PieceSize.large;
			break;
		case PieceSize.huge:
			destructibleObj.pieceSize = DestructibleObject.PieceSize.huge;
			break;
		}
	}

	public bool Initialize()
	{
		rsRigidbody = base.gameObject.GetComponent<Rigidbody>();
		rsMeshRenderer = base.gameObject.GetComponent<MeshRenderer>();
		rsCollider = base.gameObject.GetComponent<Collider>();
		rsTransform = base.gameObject.transform;
		// UpdatePosition restores the local pose saved here.
		rsPosition = base.gameObject.transform.localPosition;
		rsRotation = base.gameObject.transform.localRotation;
		rsHealth = 3f;
		rsRenderers = base.gameObject.GetComponentsInChildren<Renderer>();
		destructibleObj = base.gameObject.GetComponent<DestructibleObject>();
		if (destructibleObj != null)
		{
			destructibleObj.physExplodeChildComponent = this;
		}
		childCollider = base.gameObject.GetComponent<BoxCollider>();
		if (childCollider == null)
		{
			childCollider = base.gameObject.AddComponent<BoxCollider>();
		}
		DeterminePieceSize();
		return true;
	}
}
