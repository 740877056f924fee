/*
 * Base class for tooltip detail views: subclasses supply SetData, while Enable and Disable toggle
 * the GameObject and reset the RectTransform's pivot and local position.
 */
using UnityEngine;

namespace BattleTech.UI.Tooltips
{
	public abstract class DetailViewPrefab : MonoBehaviour
	{
		public bool IsActive
		{
			get
			{
				return base.gameObject.activeSelf;
			}
		}

		public abstract bool SetData(object data);

		public void Enable()
		{
			if (!base.gameObject.activeSelf)
			{
				base.gameObject.SetActive(true);
			}
			// Fills rectTran with this object's RectTransform on the first Enable if it was not
			// already assigned.
			if (this.rectTran == null)
			{
				this.rectTran = base.GetComponent<RectTransform>();
			}
			this.rectTran.pivot = new Vector2(0.5f, 0.5f);
			this.rectTran.localPosition = new Vector2(0.5f, 0.5f);
		}

		public void Disable()
		{
			if (!base.gameObject.activeSelf)
			{
				return;
			}
			this.rectTran.localPosition = new Vector2(1f, 1f);
			base.gameObject.SetActive(false);
		}

		public RectTransform rectTran;
	}
}
