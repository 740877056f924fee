/*
 * Puts a material built at runtime from the "Hidden/BT-SpaceDisplay" shader on the attached
 * MeshRenderer, and clears spaceCamera's targetTexture on enable, before each render of this
 * object, and on disable. Because the class runs in edit mode, all of this also happens in the
 * editor.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace BattleTech.Rendering
{
	[ExecuteInEditMode]
	public class SpaceRenderer : MonoBehaviour
	{
		public Camera spaceCamera;

		Camera _mainCamera;
		MeshRenderer _spaceRenderer;
		Material _spaceMaterial;

		Camera mainCamera
		{
			get
			{
				if (_mainCamera == null)
				{
					_mainCamera = Camera.main;
				}
				return _mainCamera;
			}
		}

		MeshRenderer spaceRenderer
		{
			get
			{
				if (_spaceRenderer == null)
				{
					_spaceRenderer = GetComponent<MeshRenderer>();
				}
				return _spaceRenderer;
			}
		}

		Material spaceMaterial
		{
			get
			{
				if (_spaceMaterial == null)
				{
					_spaceMaterial = new Material(Shader.Find("Hidden/BT-SpaceDisplay"));
				}
				return _spaceMaterial;
			}
		}

		void OnEnable()
		{
			spaceRenderer.sharedMaterial = spaceMaterial;
			spaceCamera.targetTexture = null;
		}

		void OnWillRenderObject()
		{
			if (spaceCamera == null)
			{
				return;
			}
			spaceCamera.targetTexture = null;
		}

		void OnDisable()
		{
			if (spaceCamera)
			{
				spaceCamera.targetTexture = null;
			}
			if (_spaceMaterial != null)
			{
				// The material is created by this component, so it is destroyed on disable, and
				// the next OnEnable builds a fresh one through spaceMaterial.
				DestroyImmediate(_spaceMaterial);
				_spaceMaterial = null;
			}
		}
	}
}
