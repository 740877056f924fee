/*
 * Applies one tint color to this object's child renderers through the _ColorTint value of a shared
 * MaterialPropertyBlock, and clears their blocks on disable.
 */
using UnityEngine;
namespace BattleTech.Rendering
{
	[ExecuteInEditMode]
	public class ColorTint : MonoBehaviour
	{
		public Color tintColor = Color.white;
		/// <summary>
		/// Shared by every ColorTint; it is cleared before each use so values from another instance
		/// do not carry over.
		/// </summary>
		private static MaterialPropertyBlock mpb;
		[SerializeField]
		private Renderer[] renderers;
		/// <summary>
		/// Child renderers are looked up only when the list is null or empty, so a list assigned in
		/// the inspector is kept.
		/// </summary>
		private void GetRenderers()
		{
			if (this.renderers == null || this.renderers.Length == 0)
			{
				this.renderers = base.GetComponentsInChildren<Renderer>();
			}
		}
		public void SetColor(Color color)
		{
			this.tintColor = color;
			this.SetTintColor();
		}
		private void SetTintColor()
		{
			this.GetRenderers();
			if (mpb == null)
			{
				mpb = new MaterialPropertyBlock();
			}
			mpb.Clear();
			mpb.SetColor("_ColorTint", this.tintColor);
			Renderer[] array = this.renderers;
			for (int i = 0; i < array.Length; i++)
			{
				Renderer renderer = array[i];
				if (renderer != null)
				{
					renderer.SetPropertyBlock(mpb);
				}
			}
		}
		private void OnEnable()
		{
			this.SetTintColor();
		}
		/// <summary>
		/// Applying an empty block removes the tint from each listed renderer.
		/// </summary>
		private void OnDisable()
		{
			if (mpb == null)
			{
				mpb = new MaterialPropertyBlock();
			}
			mpb.Clear();
			Renderer[] array = this.renderers;
			for (int i = 0; i < array.Length; i++)
			{
				Renderer renderer = array[i];
				if (renderer != null)
				{
					renderer.SetPropertyBlock(mpb);
				}
			}
		}
		private void OnValidate()
		{
			this.SetTintColor();
		}
	}
}
