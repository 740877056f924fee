/*
 * Cellular noise. Randomize places one feature point in each of frequency³ cells. GetNoise returns
 * the distance from a sample to the nearest feature point among its 27 surrounding cells, divided
 * by a per-metric constant. Cell indices wrap modulo frequency, so the pattern tiles every size
 * samples. The distance metric is chosen at construction and defaults to euclidean.
 */
using UnityEngine;

namespace NoiseGenerator {
	public class WorleyNoise : Noise {
		public enum DistanceMethod {
			euclidean,
			manhattan,
			chebyshev
		}
		
		public DistanceMethod distanceMethod;
		
		UnityEngine.Vector3[,,] randomPositions;
		
		public WorleyNoise (int noiseSize, int noiseFrequency, DistanceMethod method) {
			size = noiseSize; 
      frequency = noiseFrequency;
			distanceMethod = method;
			Randomize ();
		}
		
		public WorleyNoise (int noiseSize, int noiseFrequency) {
			size = noiseSize; 
      frequency = noiseFrequency;
			distanceMethod = DistanceMethod.euclidean;
			Randomize ();
		}

		private float EuclideanDistance (Vector3 p0, Vector3 p1) {
			return Vector3.Distance (p0, p1);
		}

		private float ManhattanDistance (Vector3 p0, Vector3 p1) {
			return (Mathf.Abs (p0.x - p1.x) + Mathf.Abs (p0.y - p1.y) + Mathf.Abs (p0.z - p1.z));
		}

		private float ChebyshevDistance (Vector3 p0, Vector3 p1) {
			return Mathf.Max (new float[] { Mathf.Abs (p0.x - p1.x),
        Mathf.Abs (p0.y - p1.y),
        Mathf.Abs (p0.z - p1.z) });
		}

		public override void Randomize () {
			// Each point lies in its cell's unit cube, in cell-local coordinates.
			randomPositions = new Vector3[frequency, frequency, frequency];
			for (int x = 0; x < frequency; x++) {
				for (int y = 0; y < frequency; y++) {
					for (int z = 0; z < frequency; z++) {
						randomPositions[x, y, z] = new Vector3 (
              Random.Range(0.0f, 1.0f),
              Random.Range(0.0f, 1.0f),
              Random.Range(0.0f, 1.0f));
					}
				}
			}
		}

		public override float GetNoise (int u, int v, int w) {
			// Uses the same size-to-frequency cell mapping as PerlinNoise. pos becomes the
			// sample's offset inside its cell, from 0 toward 1 on each axis.
			int div = size / frequency;
			int cellX = u / div;
			int cellY = v / div;
			int cellZ = w / div;
      Vector3 pos = new Vector3 ( 
				u / ((float)div), 
				v / ((float)div), 
				w / ((float)div));
			pos.x -= cellX;
			pos.y -= cellY;
			pos.z -= cellZ;

			float DISTANCE = 0;

			// normalize threshold so maximum distance is exactly on the threshold
			switch (distanceMethod) {
				// The divisors come to 0.5 for chebyshev, 1.5 × 1.1 = 1.65 for manhattan, and √3 /
				// 1.666 ≈ 1.04 for euclidean.
				case DistanceMethod.chebyshev:
					DISTANCE = ChebyshevDistance (new Vector3 (1, 1, 1), new Vector3 (0.5f, 0.5f, 0.5f));
					break;
				case DistanceMethod.manhattan:
					DISTANCE = ManhattanDistance (new Vector3 (1, 1, 1), new Vector3 (0.5f, 0.5f, 0.5f)) * 1.1f;
					break;
				case DistanceMethod.euclidean:
					// result of op on p1=(1,1,1), p2=(0,0,0)
					DISTANCE = EuclideanDistance (new Vector3 (1, 1, 1), new Vector3 (0f, 0f, 0f)) / 1.666f;
					break;
				default:
					// result of op on p1=(1,1,1), p2=(0,0,0)
					DISTANCE = EuclideanDistance (new Vector3 (1, 1, 1), new Vector3 (0, 0, 0)) / 1.666f;
					break;
			}
			// Starts far above any distance the 27-cell search can produce, so the first neighbour
			// replaces it.
			float minimumDistance = 9999;
			for (int dz = -1; dz < 2; dz++) {
				for (int dy = -1; dy < 2; dy++) {
					for (int dx = -1; dx < 2; dx++) {
						// Adding frequency before the modulo keeps indices non-negative: cell 0
						// with dx = -1 and frequency 4 gives 3.
						int x = (cellX + dx + frequency) % frequency;
						int y = (cellY + dy + frequency) % frequency;
						int z = (cellZ + dz + frequency) % frequency;
						// The neighbour's point is shifted by the cell offset so that it shares
						// pos's cell-local frame.
						Vector3 p = randomPositions[x, y, z] + new Vector3(dx, dy, dz);
						float d;
						switch (distanceMethod) {
							case DistanceMethod.chebyshev:
								d = ChebyshevDistance (pos, p) / DISTANCE;
								break;
							case DistanceMethod.manhattan:
								d = ManhattanDistance (pos, p) / DISTANCE;
								break;
							case DistanceMethod.euclidean:
							default:
								d = EuclideanDistance (pos, p) / DISTANCE;
								break;
						}
						minimumDistance = Mathf.Min(d, minimumDistance);
					}
				}
			}
			return minimumDistance;
		}
	}
}
