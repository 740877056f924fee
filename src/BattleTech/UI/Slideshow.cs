/*
 * Cycles through every sprite under a Resources path, showing each one in an Image for
 * slideDuration seconds and wrapping back to the first after the last. The sprites are reloaded
 * each time the component is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
	internal class Slideshow : MonoBehaviour
	{
		private void OnEnable()
		{
			this.slides.Clear();
			Sprite[] array = Resources.LoadAll<Sprite>(this.slidesPath);
			foreach (Sprite item in array)
			{
				this.slides.Add(item);
			}
			this.slideEnum = this.slides.GetEnumerator();
			this.NextSlide();
		}

		private void Update()
		{
			this.slideTimer -= Time.deltaTime;
			if (this.slideTimer < 0f)
			{
				this.NextSlide();
			}
		}

		private void NextSlide()
		{
			if (this.slides.Count > 0)
			{
				// At the end of the list, a fresh enumerator restarts from the first slide.
				if (!this.slideEnum.MoveNext())
				{
					this.slideEnum = this.slides.GetEnumerator();
					this.slideEnum.MoveNext();
				}
				this.frame.sprite = this.slideEnum.Current;
				this.slideTimer = this.slideDuration;
			}
		}

		/// <summary>
		/// Spreads a total time evenly over the loaded slides; for example, 20 seconds over 4
		/// slides gives 5 seconds each. With no slides the duration is unchanged.
		/// </summary>
		public void SetTotalDuration(float scrollTime)
		{
			if (this.slides.Count > 0)
			{
				this.slideDuration = scrollTime / this.slides.Count;
			}
		}

		public float slideDuration = 5f;

		[SerializeField]
		private Image frame;

		[SerializeField]
		private string slidesPath;

		private List<Sprite> slides = new List<Sprite>();

		private float slideTimer;

		private List<Sprite>.Enumerator slideEnum;
	}
}
