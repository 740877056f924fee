/*
 * Sets up a disabled orthographic camera that looks straight down and sees only the Terrain layer,
 * and renders it once on demand with the terrain temporarily forced to full detail. The active
 * terrain and a hidden shader are looked up when first read and then cached. SetupCamera must run
 * before RenderTerrainCamera, which uses the camera it creates.
 */
using UnityEngine;

namespace BattleTech.Rendering {
	public class TerrainTextureContainer : MonoBehaviour {
		public int size = 2048;

		public Texture2D albedoTexture;
		public Texture2D normalTexture;
		public Texture2D splat0Texture;
		public Texture2D splat1Texture;

		Terrain _activeTerrain;

		Terrain activeTerrain {
			get {
				// Unity's overloaded null check also treats a destroyed terrain as null, so it is
				// fetched again.
				if (_activeTerrain == null) {
					_activeTerrain = Terrain.activeTerrain;
				}
				return _activeTerrain;
			}
		}

		#region Texture Rendering

		Shader _albedoNormalShader;

		Shader albedoNormalShader {
			get {
				if (_albedoNormalShader == null) {
					_albedoNormalShader = Shader.Find("Hidden/BT-Terrain-PrePass3");
				}
				return _albedoNormalShader;
			}
		}

		GameObject terrainCameraGO;

		Camera terrainCamera;

		void SetupCamera() {
			// Setup Terrain camera
			terrainCameraGO = new GameObject();
			terrainCameraGO.name = "Terrain Camera";

			terrainCamera = terrainCameraGO.AddComponent<Camera>();

			// At height 2048 with far plane 4096, the view reaches down to y = -2048.
			terrainCameraGO.transform.position = new Vector3(0, 2048, 0);
			terrainCameraGO.transform.LookAt(Vector3.zero);

			terrainCamera.enabled = false;
			terrainCamera.orthographic = true;
			terrainCamera.renderingPath = RenderingPath.Forward;
			terrainCamera.allowHDR = true;
			terrainCamera.clearFlags = CameraClearFlags.Color;
			terrainCamera.backgroundColor = Color.black;
			terrainCamera.nearClipPlane = 1;
			terrainCamera.farClipPlane = 4096;
			terrainCamera.cullingMask = 1 << LayerMask.NameToLayer("Terrain");
			terrainCamera.useOcclusionCulling = false;
			// Orthographic size is half the view height, so the camera covers 2048 units centred
			// on the origin.
			terrainCamera.orthographicSize = 1024;

		}

		void RenderTerrainCamera() {
			// Trees are hidden, heightmap error is set to zero for full detail and the heightmap
			// is forced on, then all three values are restored after the render.
			float treeDistance = activeTerrain.treeDistance;
			activeTerrain.treeDistance = 0f;
			float heightmapPixelError = activeTerrain.heightmapPixelError;
			activeTerrain.heightmapPixelError = 0f;
			bool drawHeightmap = activeTerrain.drawHeightmap;
			activeTerrain.drawHeightmap = true;

			// Must manually call Render() since camera is disabled.
			terrainCamera.Render();

			// Cleanup
			terrainCamera.targetTexture = null;

			activeTerrain.treeDistance = treeDistance;
			activeTerrain.heightmapPixelError = heightmapPixelError;
			activeTerrain.drawHeightmap = drawHeightmap;
		}

		public void BakeAllTextures() {
			BakeAlbedoNormal();
			BakeSplatTextures();
		}

		public void BakeAlbedoNormal() {
		}

		public void BakeSplatTextures() {
		}

		#endregion
	}
}
