/*
 * Enabled flares add themselves to a static list, and FlareManager.GetFlares packs that list into
 * arrays for a caller to draw. Each flare gets a position-and-rotation matrix, a
 * colour-and-intensity vector and a cone-shape vector. The matrix array is reallocated whenever
 * the flare count changes, while the two vector arrays are fixed at 125 entries and reused.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Rendering
{
	[ExecuteInEditMode]
	public class BTFlare : MonoBehaviour
	{

		public float intensity = 0;
		public Color color;
		public bool useCone;
		public float innerAngle = 10f;
		public float outerAngle = 30f;
		void OnEnable()
		{
			FlareManager.Add(this);
		}

		void OnDisable()
		{
			FlareManager.Remove(this);
		}

		private void OnValidate()
		{
			// Clamps inspector edits so intensity is never negative.
			intensity = Mathf.Max(0, intensity);
		}

		public static class FlareManager
		{
			static List<BTFlare> _flareList;

			static List<BTFlare> flareList
			{
				get
				{
					if (_flareList == null)
					{
						_flareList = new List<BTFlare>();
					}
					return _flareList;
				}
			}

			public static int flareCount
			{
				get
				{
					return flareList.Count;
				}
			}

			static readonly int maxInstances = 125;
			static Vector4[] flareProps = new Vector4[maxInstances];
			static Vector4[] flareShape = new Vector4[maxInstances];
			static Matrix4x4[] flareTransforms;
			static Camera _spaceCamera;

			static Camera spaceCamera
			{
				get
				{
					if (_spaceCamera == null)
					{
						// Found by object name on first use, then cached.
						_spaceCamera = GameObject.Find("Camera_Space").GetComponent<Camera>();
					}
					return _spaceCamera;
				}
			}

			internal static void Add(BTFlare flare)
			{
				// The check keeps each flare in the list only once.
				if (!flareList.Contains(flare))
				{
					flareList.Add(flare);
				}
			}

			internal static void Remove(BTFlare flare)
			{
				if (flareList.Contains(flare))
				{
					flareList.Remove(flare);
				}
			}

			public static Matrix4x4[] GetFlares(out Vector4[] props, out Vector4[] shape)
			{
				if (flareTransforms == null || flareTransforms.Length != flareList.Count)
				{
					flareTransforms = new Matrix4x4[flareList.Count];
				}

				for (int i = 0; i < flareList.Count; i++)
				{
					var flare = flareList[i];
					var flareTransform = flare.transform;
					flareTransforms[i] = Matrix4x4.TRS(flareTransform.position, flareTransform.rotation, Vector3.one);
					flareProps[i] = new Vector4(flare.color.r, flare.color.g, flare.color.b, flare.intensity);
					// x is 1 for a cone, and y and z are cosines of twice each angle; for example,
					// inner 10 gives cos 20° ≈ 0.94 and outer 30 gives cos 60° = 0.5.
					flareShape[i] = new Vector4(flare.useCone ? 1 : 0, Mathf.Cos(flare.innerAngle * Mathf.Deg2Rad * 2), Mathf.Cos(flare.outerAngle * Mathf.Deg2Rad * 2), 0);
				}
				// These are shared static buffers, overwritten by the next call.
				props = flareProps;
				shape = flareShape;

				return flareTransforms;
			}
		}
	}
}
