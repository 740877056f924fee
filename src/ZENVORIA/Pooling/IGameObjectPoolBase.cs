using UnityEngine;

namespace ZENVORIA.Pooling {
	/// <summary>
	/// Factilitate pooling for all types of GameObjects.
	/// </summary>
	public interface IGameObjectPoolBase {
		/// <summary>
		/// Name of pool.
		/// </summary>
		string name{get;}


	}
}
