/*
 * Moves one nested terrain level in each LateUpdate so it stays centred on a grid-snapped point,
 * with y forced to 0. The point is the parent TerrainClipRoot's cameraFocus if there is one,
 * otherwise the main camera's position. The same point is also snapped to a grid twice as coarse,
 * and which of x and z differ between the two snaps picks one of four preset local positions for
 * trim0 and trim1.
 */
using UnityEngine;

namespace BattleTech.Rendering
{
	public class TerrainClipLevel : MonoBehaviour
	{
		public Transform trim0;
		public Transform trim1;
		public Vector3[] trim0pos;
		public Vector3[] trim1pos;

		Transform _mainCamera;
		Transform _thisTransform;

		TerrainClipRoot _clipRoot;

		/// <summary>
		/// Grid spacing in world units; TerrainClipRoot doubles it on each cloned level.
		/// </summary>
		public float vertexPerMeter = 1;

		Transform mainCamera
		{
			get
			{
				if (_mainCamera != null && !_mainCamera.gameObject.activeInHierarchy)
				{
					_mainCamera = null;
				}
				if (_mainCamera == null && Camera.main != null && Camera.main.isActiveAndEnabled)
				{
					_mainCamera = Camera.main.transform;
				}
				return _mainCamera;
			}
		}

		Transform thisTransform
		{
			get
			{
				if (_thisTransform == null)
				{
					_thisTransform = transform;
				}
				return _thisTransform;
			}
		}

		TerrainClipRoot clipRoot
		{
			get
			{
				if (_clipRoot == null && transform.parent != null)
				{
					_clipRoot = transform.parent.GetComponent<TerrainClipRoot>();
				}
				return _clipRoot;
			}
		}

		/// <summary>
		/// Rounds x and z up to the next multiple of the spacing and zeroes y; e.g. x 5.3 gives 6
		/// with spacing 2, and 8 with spacing 4.
		/// </summary>
		Vector3 CalculatePosition(Vector3 cameraPosition, float vertexPerMeter)
		{
			cameraPosition /= vertexPerMeter;
			cameraPosition.x = Mathf.Ceil(cameraPosition.x);
			cameraPosition.y = 0f;
			cameraPosition.z = Mathf.Ceil(cameraPosition.z);
			cameraPosition *= vertexPerMeter;
			return cameraPosition;
		}

		void LateUpdate()
		{
			if (mainCamera == null)
			{
				return;
			}
			Vector3 cameraPosition = mainCamera.position;
			if (clipRoot != null)
			{
				cameraPosition = clipRoot.cameraFocus;
			}

			var cameraPosition0 = CalculatePosition(cameraPosition, vertexPerMeter);

			var cameraPosition1 = CalculatePosition(cameraPosition, vertexPerMeter * 2);

			thisTransform.position = cameraPosition0;

			if (trim0 == null || trim1 == null)
			{
				return;
			}

			// The four branches cover every equal/unequal pairing of x and z, so both trim arrays
			// need four entries.
			if (cameraPosition0.x == cameraPosition1.x && cameraPosition0.z == cameraPosition1.z)
			{
				trim0.localPosition = trim0pos[0];
				trim1.localPosition = trim1pos[0];
			}
			else if (cameraPosition0.x == cameraPosition1.x && cameraPosition0.z != cameraPosition1.z)
			{
				trim0.localPosition = trim0pos[1];
				trim1.localPosition = trim1pos[1];
			}
			else if (cameraPosition0.x != cameraPosition1.x && cameraPosition0.z != cameraPosition1.z)
			{
				trim0.localPosition = trim0pos[2];
				trim1.localPosition = trim1pos[2];
			}
			else if (cameraPosition0.x != cameraPosition1.x && cameraPosition0.z == cameraPosition1.z)
			{
				trim0.localPosition = trim0pos[3];
				trim1.localPosition = trim1pos[3];
			}
		}
	}
}
