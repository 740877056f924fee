/*
 * Stores a sign type and its sign object; signName holds one prefab name prefix per SignType, in
 * enum order.
 */
using BattleTech.Rendering;
using UnityEngine;

namespace BattleTech.Rendering.UrbanWarfare
{
	[ExecuteInEditMode]
	public class VFXSignSpawner : MonoBehaviour
	{
		public enum SignType
		{
			HOLOSIGN,
			HOLOBILLBOARD,
			NEON
		}

        public SignType signType;

		[ReadOnly]
		public GameObject signGameObject;

		static readonly string[] signName = new string[] { "vfxPrfPrtl_holoSign_", "vfxPrfPrtl_holoBillboard_", "vfxPrfPrtl_neonSign_" };
	}
}
