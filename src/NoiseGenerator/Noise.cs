/*
 * Base for 3D noise: subclasses set size and frequency and fill their tables in Randomize.
 */
using UnityEngine;

namespace NoiseGenerator {

	public abstract class Noise
	{
		public int size { get; protected set; }
		public int frequency { get; protected set; }
		public abstract void Randomize ();
		public abstract float GetNoise (int u, int v, int w);
		
		protected Noise () {}
	}
}
