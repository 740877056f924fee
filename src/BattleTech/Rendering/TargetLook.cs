/*
 * Turns this object every frame, editor included, to face target when one is set.
 */
using UnityEngine;

namespace BattleTech.Rendering
{
	[ExecuteInEditMode]
	public class TargetLook : MonoBehaviour
	{
		public Transform target;

		void Update()
		{
			if (target)
			{
				transform.LookAt(target);
			}
		}
	}
}
