/*
 * Each frame, writes the anchor's local position as _PrevPos into one shared property block and
 * applies it to every renderer found below this object when it was enabled.
 */
using UnityEngine;

namespace BattleTech.Rendering
{
	public class BTFakeMotion : MonoBehaviour
	{

		public Transform anchor;

		Renderer[] renderCache;
		MaterialPropertyBlock mpb;

		private void OnEnable()
		{
			renderCache = GetComponentsInChildren<Renderer>();
		}

		void Update()
		{
			if (anchor == null)
			{
				return;
			}

			if (mpb == null)
			{ mpb = new MaterialPropertyBlock(); }

			mpb.SetVector("_PrevPos", anchor.transform.localPosition);

			foreach (var render in renderCache)
			{
				render.SetPropertyBlock(mpb);
			}
		}
	}

}
