/*
 * Picks one cell of a sprite-sheet material for each renderer by writing a UV scale and offset
 * into a property block, so objects sharing one instanced material can show different cells.
 * SetPropertyBlock runs on enable and on inspector edits. It checks the renderer and material,
 * corrects the instancing and light-probe settings, then applies the block once until
 * RefreshCoords or OnDisable clears the flag.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace BattleTech.Rendering
{
	[ExecuteInEditMode]
	public class VFXInstanceCoords : MonoBehaviour
	{
		/// <summary>
		/// One block is shared by every instance and is cleared before each use.
		/// </summary>
		private static MaterialPropertyBlock mpb;

		public int xCoord;
		public int yCoord; 

		[ReadOnlyAttribute]
		public MeshRenderer meshRenderer;

		private bool setPropertyBlockCalled = false;

		public void RefreshCoords()
		{
			setPropertyBlockCalled = false;
			SetPropertyBlock();
		}

		private void SetPropertyBlock()
		{
			// Once set, the flag makes later calls do nothing until RefreshCoords or OnDisable
			// resets it; an early return below leaves the flag set as well.
			if (setPropertyBlockCalled) return;
			setPropertyBlockCalled = true;

			if (mpb == null)
				mpb = new MaterialPropertyBlock();

			if (meshRenderer == null)
			{
				meshRenderer = GetComponent<MeshRenderer>();
			}

			if (meshRenderer == null)
			{
				if(Application.isEditor)
					Debug.LogError("Could not find a Mesh Renderer!", this.gameObject);
				return;
			}

			if (!meshRenderer.sharedMaterial.HasProperty("_SheetProperties"))
			{
				if(Application.isEditor)
					Debug.LogWarning("Material on " + this.gameObject.name + " uses the wrong shader!", this.gameObject);
				return;
			}

			if (!meshRenderer.sharedMaterial.enableInstancing)
			{
				if(Application.isEditor)
					Debug.LogWarning("Material " + meshRenderer.sharedMaterial.name + " does not have instancing enabled, correcting", meshRenderer.sharedMaterial);
				meshRenderer.sharedMaterial.enableInstancing = true;
			}

			if (meshRenderer.lightProbeUsage != LightProbeUsage.Off)
			{				
				if(Application.isEditor)
					Debug.LogWarning("Renderer " + this.gameObject.name + " had incorrect light probe usabe, fixing", this.gameObject);
				meshRenderer.lightProbeUsage = LightProbeUsage.Off;
			}
			
			Vector4 dims = meshRenderer.sharedMaterial.GetVector("_SheetProperties");

			// count starts at 1 for the "-1"
			int w = Mathf.CeilToInt(dims.x) - 1;
			int h = Mathf.CeilToInt(dims.y) - 1;

			if(w == 0 && h == 0)
			{
				Debug.LogWarning("Material has no dimensions!");
				return;
			}

			// Coordinates are clamped to existing cells; on an axis with a single cell they become
			// 0.
			int x = Mathf.Clamp(xCoord, 0, w);
			int y = Mathf.Clamp(yCoord, 0, h);
			
			Vector4 texCoord;
			// Example: with 4 columns and 2 rows, w is 3 and h is 1, and xCoord 5 clamps to 3.
			// That gives scale (0.25, 0.5) and offset (0.75, y/2), while an axis with a single
			// cell keeps scale 1 and offset 0.
			texCoord.x = (w != 0) ? 1.0f / (w + 1.0f) : 1.0f;
			texCoord.y = (h != 0) ? 1.0f / (h + 1.0f) : 1.0f;
			texCoord.z = (w != 0) ? x / (w + 1.0f) : 0.0f;
			texCoord.w = (h != 0) ? y / (h + 1.0f) : 0.0f;
			
			mpb.Clear();
			mpb.SetVector("_UVScaleOffset", texCoord);
			mpb.SetFloat("_StippleAlpha", 1.0f);
			meshRenderer.SetPropertyBlock(mpb);
		}

		void OnEnable()
		{
			SetPropertyBlock();
		}

		void OnValidate()
		{
			SetPropertyBlock();
		}

		void OnDisable()
		{
			// Clearing the flag lets the next OnEnable reapply the block; the renderer's block is
			// removed only outside play mode.
			setPropertyBlockCalled = false;
			if (Application.isPlaying)
				return;
			if (meshRenderer != null)
				meshRenderer.SetPropertyBlock(null);
		}
	}
}
