using UnityEngine;

namespace BattleTech.Rendering
{
	/// <summary>
	/// Shakes this transform around its start position: intensity is the largest offset, speed
	/// how fast the shake moves (zero holds it still).
	/// </summary>
	public class ShipRumble : MonoBehaviour
	{
		public float intensity;
		public float speed;

		private Vector3 basePosition;
		private float phase;

		private void OnEnable()
		{
			basePosition = transform.localPosition;
		}

		private void Update()
		{
			phase += speed * Time.deltaTime;
			Vector3 offset = new Vector3(Mathf.PerlinNoise(phase, 0f) - 0.5f, Mathf.PerlinNoise(0f, phase) - 0.5f, 0f);
			transform.localPosition = basePosition + offset * (2f * intensity);
		}
	}
}
