/*
 * Before each camera renders this object, passes that camera, this object's renderer and the
 * TerrainClipRoot's depthPrepass material to the camera's BTCustomRenderer through
 * AddPrepassRenderer.
 */
using UnityEngine;

namespace BattleTech.Rendering
{
	public class TerrainDepthPass : MonoBehaviour
	{
		TerrainClipRoot clipRoot;
		BTCustomRenderer customRenderer;
		BTCustomRenderer sceneCustomRenderer;
		Renderer thisRenderer;

		Material prepassMaterial;

		TerrainClipRoot _clipRoot
		{
			get
			{
				if (clipRoot == null)
				{
					clipRoot = FindObjectOfType<TerrainClipRoot>();
				}
				return clipRoot;
			}
		}

		BTCustomRenderer _customRenderer
		{
			get
			{
				if (customRenderer == null)
				{
					if (Camera.main != null)
					{
						customRenderer = Camera.main.GetComponent<BTCustomRenderer>();
					}
				}
				return customRenderer;
			}
		}

		Renderer _thisRenderer
		{
			get
			{
				if (thisRenderer == null)
				{
					thisRenderer = GetComponent<Renderer>();
				}
				return thisRenderer;
			}
		}

		void OnWillRenderObject()
		{
			// Scene view cameras use the component from the first scene camera seen, cached after
			// that; other cameras use the one on Camera.main.
			if (Camera.current.cameraType == CameraType.SceneView && sceneCustomRenderer == null)
			{
				sceneCustomRenderer = Camera.current.GetComponent<BTCustomRenderer>();
			}

			var r = Camera.current.cameraType == CameraType.SceneView ? sceneCustomRenderer : _customRenderer;
			// The material is fetched once from the first TerrainClipRoot found, and nothing is
			// added until both it and a renderer exist.
			if (prepassMaterial == null && _clipRoot != null)
			{
				prepassMaterial = _clipRoot.depthPrepass;
			}

			if (prepassMaterial != null && r != null)
			{
				r.AddPrepassRenderer(Camera.current, _thisRenderer, prepassMaterial);
			}
		}
	}
}
