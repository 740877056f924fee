/*
 * Tiling gradient noise sampled on an integer grid. Randomize assigns one of twelve gradients to
 * each of frequency³ lattice points. GetNoise finds the sample's lattice cell and dots each corner
 * gradient with the offset to the sample. It then blends the eight results using a quintic fade.
 * Corner indices wrap modulo frequency, so the noise repeats every size samples.
 */
using UnityEngine;

namespace NoiseGenerator {
	
  public class PerlinNoise : Noise {
		public PerlinNoise (int noiseSize, int noiseFrequency) {
			size = noiseSize; frequency = noiseFrequency;
			Randomize ();
		}

		private float Interpolate (float low, float high, float t) {
			// The fade 6t^5 - 15t^4 + 10t^3 keeps the ends fixed and flattens the slope at 0 and
			// 1; t = 0.5 maps to 0.5.
			t = 6f * Mathf.Pow (t, 5f) - 15 * Mathf.Pow (t, 4f) + 10 * Mathf.Pow (t, 3f);
			return Mathf.Lerp (low, high, t);
		}

		int[,,] randomIndicies;

		public override void Randomize () {
			int hFrequency = size / frequency;
			hFrequency = frequency;
			randomIndicies = new int[hFrequency, hFrequency, hFrequency];
			for (int i = 0; i < hFrequency; i++) {
				for (int j = 0; j < hFrequency; j++) {
					for (int k = 0; k < hFrequency; k++) {
						// Random.Range with int bounds excludes the maximum, so indices run from 0
						// to 11, one per gradient.
						randomIndicies[i, j, k] = UnityEngine.Random.Range (0, 12);
					}
				}
			}
		}

		static readonly Vector3[] gradients = new Vector3[] {
			new Vector3 (1, 1, 0),
			new Vector3 (-1, 1, 0),
			new Vector3 (1, -1, 0),
			new Vector3 (-1, -1, 0),
			new Vector3 (1, 0, 1),
			new Vector3 (-1, 0, 1),
			new Vector3 (1, 0, -1),
			new Vector3 (-1, 0, -1),
			new Vector3 (0, 1, 1),
			new Vector3 (0, -1, 1),
			new Vector3 (0, 1, -1),
			new Vector3 (0, -1, -1)
		};

		public override float GetNoise (int u, int v, int w) {
			// Samples per lattice cell. Size must be at least frequency, otherwise this is zero
			// and the divisions fail. For example, size 64 and frequency 4 give 16, so u = 24 lies
			// in cell 1 with xt = 0.5.
			int hFrequency = size / frequency;
			int i = u / hFrequency;
			int x1 = i + 1;
			int j = v / hFrequency;
			int y1 = j + 1;
			int k = w / hFrequency;
			int z1 = k + 1;
			// Corner order: bit 0 picks x, bit 1 picks y and bit 2 picks z; the pairwise blends
			// below rely on it.
			Vector3[] grids = new Vector3[] {
        new Vector3(i,  j,  k),
        new Vector3(x1, j,  k),
        new Vector3(i,  y1, k),
        new Vector3(x1, y1, k),
        new Vector3(i,  j,  z1),
        new Vector3(x1, j,  z1),
        new Vector3(i,  y1, z1),
        new Vector3(x1, y1, z1)
			};
			Vector3 c = new Vector3 (u / ((float)hFrequency), v / ((float)hFrequency), w / ((float)hFrequency));
			Vector3[] vecs = new Vector3[8];
      for (int h = 0; h < 8; h++) {
        vecs[h] = c - grids[h];
      }
      Vector3[] gridGrads = new Vector3[8];
				for (int h = 0; h < 8; h++) {
        // Wrapping x1 = frequency back to 0 makes the last cell share gradients with the first, so
        // the noise tiles.
        int randIdx = randomIndicies[(int)grids[h].x%frequency, (int)grids[h].y%frequency, (int)grids[h].z%frequency];
				gridGrads[h] = gradients[randIdx];
			}
      float[] dots = new float[8];
			for (int h = 0; h < 8; h++) {
        dots[h] = Vector3.Dot(gridGrads[h], vecs[h]);
      }
			float xt = (c.x) - i;
			float yt = (c.y) - j;
			float zt = (c.z) - k;
			// Blends along x first, then y, then z.
			float xValZ1 = Interpolate (dots[0], dots[1], xt);
			float xValZ2 = Interpolate (dots[2], dots[3], xt);
			float yZ1 = Interpolate (xValZ1, xValZ2, yt);
			float xvalZ2_1 = Interpolate (dots[4], dots[5], xt);
			float xVal23 = Interpolate (dots[6], dots[7], xt);
			float yZ2 = Interpolate (xvalZ2_1, xVal23, yt);
			float final = Interpolate (yZ1, yZ2, zt);
			return final;
		}
	}
}
