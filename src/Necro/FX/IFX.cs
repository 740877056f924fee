using UnityEngine;

namespace Necro.FX {
	/// <summary>One effect of an FXGroup: set up on the object it plays on, then played and stopped.</summary>
	public interface IFX {
		bool IsPlaying { get; }

		void Initialize(GameObject owner, bool playNow);

		void Play();

		void Stop();
	}
}
