using UnityEngine;

namespace BattleTech.Rendering.UrbanWarfare {
	/// <summary>
	/// Asset holding the paint colours one kind of city car picks from.
	/// </summary>
	public class CarColorCollection : ScriptableObject {
		public Color[] colors;
	}
}
