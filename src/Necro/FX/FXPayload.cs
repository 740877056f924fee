using System;

namespace Necro.FX {
	/// <summary>
	/// An FXBank entry: the group spawned for an id. When several banks define the same id, the one
	/// with the higher priority wins.
	/// </summary>
	[Serializable]
	public class FXPayload {
		public string id;
		public int priority;
		public FXGroup group;
		public bool instantiateOnBanksParent;
	}
}
