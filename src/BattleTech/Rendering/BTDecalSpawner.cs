/*
 * Spawns a decal prefab as a child of this object and fades it in. On enable, a coroutine creates
 * or reuses an inactive instance. One frame later it picks sheet coordinates (fixed values, or
 * random 0 or 1 on each axis), sets alpha to 0, activates the decal and raises alpha over a random
 * time between fadeMin and fadeMax. Disabling or destroying this object destroys the instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Rendering
{
	public class BTDecalSpawner : MonoBehaviour
	{
		public float fadeMin = .5f;
		public float fadeMax = 1;

		public Object decalPrefab;
		public int fixedX;
		public int fixedY;
		public bool usedFixedValue;

		private GameObject decalInstance;
		private BTDecal decal;
		[HideInInspector] public Material decalMaterial = null;

		private void Awake()
		{
		}

		void OnEnable()
		{
			StartCoroutine(EnableDecal());
		}

		void OnDisable()
		{
			if (decalInstance != null)
			{
				ClearDecal();
			}
		}


		void OnDestroy()
		{
			if (decalInstance != null)
			{
				ClearDecal();
			}
		}

		private void ClearDecal()
		{
			decal = null;
			decalMaterial = null;
			Destroy(decalInstance);
		}

		public IEnumerator EnableDecal()
		{
			SetUpDecal();
			// The fade starts one frame after setup.
			yield return null;
			StartCoroutine(FadeInDecals());
		}

		public void SetUpDecal()
		{
			if (decalPrefab != null)
			{
				if (decalInstance == null)
				{
					decalInstance = Instantiate(decalPrefab) as GameObject;
				}
				decalInstance.transform.SetParent(gameObject.transform);
				decalInstance.transform.position = gameObject.transform.position;
				decalInstance.transform.rotation = gameObject.transform.rotation;
				decalInstance.transform.localScale = new Vector3(1, 1, 1);
				decalInstance.SetActive(false);
			}
		}
		
		public IEnumerator FadeInDecals()
		{
			if (decalInstance != null)
			{
				decal = decalInstance.GetComponent<BTDecal>();
			}
			if (decal != null)
			{
				if (usedFixedValue)
				{
					decal.sheetXCoord = fixedX;
					decal.sheetYCoord = fixedY;
				}
				else
				{
					// The integer overload excludes the maximum, so each coordinate is 0 or 1.
					decal.sheetXCoord = Random.Range(0, 2);
					decal.sheetYCoord = Random.Range(0, 2);
				}
				var fadeTime = Random.Range(fadeMin, fadeMax);
				var t = 0f;
				decal.alpha = 0f;
				// Activated only after the coordinates and alpha are set, so BTDecal's OnEnable
				// captures these sheet coordinates.
				decalInstance.SetActive(true);
				while (t < fadeTime)
				{
					t += Time.deltaTime;
					// For example, with a fadeTime of 0.8, alpha reaches 0.5 after 0.4 seconds.
					var progress = t / fadeTime;
					decal.alpha = progress;
					yield return null;
				}
			}
		}
	}

}
