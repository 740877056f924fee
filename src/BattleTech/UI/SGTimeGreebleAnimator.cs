/*
 * Animates a row of paired left and right arrows that light one position at a time as a day
 * elapses, plus two diamond tweens started and rewound with time movement. Init hides all arrows
 * and reads the day length, UpdateAnimation maps elapsed time to a step, and SetAnimStep lights
 * the arrow pair at that step.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI
{
	public class SGTimeGreebleAnimator : MonoBehaviour
	{
		public void Init(SimGameState sim)
		{
			simState = sim;
			using (List<GameObject>.Enumerator enumerator = LeftArrows.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject leftArrow = enumerator.Current;
					leftArrow.SetActive(false);
				}
			}
			foreach (GameObject rightArrow in RightArrows)
			{
				rightArrow.SetActive(false);
			}
			CurrAnimStep = 0;
			TimePerDay = (float)simState.Constants.Time.DayElapseTimeNormal;
		}

		public void AnimationMoving(bool isMoving)
		{
			if (!isMoving)
			{
				foreach (GameObject leftArrow in LeftArrows)
				{
					leftArrow.SetActive(false);
				}
				foreach (GameObject rightArrow in RightArrows)
				{
					rightArrow.SetActive(false);
				}
				RightSideDiamondAnim.DORewind();
				LeftSideDiamondAnim.DORewind();
				return;
			}
			RightSideDiamondAnim.DORestart(false);
		}

		public void UpdateAnimation(float elapsedTime)
		{
			float arrowCount = LeftArrows.Count;
			float stepDuration = TimePerDay / arrowCount;
			// The day splits into one step per left arrow: a 4 second day with 4 arrows gives 1
			// second steps, so 2.5 seconds elapsed is step 2; a step equal to the count lights no
			// arrow, and a larger one wraps to 0.
			int step = (int)Math.Floor((double)(elapsedTime / stepDuration));
			if (step > LeftArrows.Count)
			{
				step = 0;
			}
			if (CurrAnimStep != step)
			{
				CurrAnimStep = step;
				SetAnimStep(CurrAnimStep);
			}
		}

		public void SetAnimStep(int step)
		{
			for (int i = 0; i < LeftArrows.Count; i++)
			{
				bool isCurrentStep = false;
				if (i == step)
				{
					isCurrentStep = true;
				}
				LeftArrows[i].SetActive(isCurrentStep);
				RightArrows[i].SetActive(isCurrentStep);
			}
		}

		[SerializeField]
		private List<GameObject> LeftArrows;

		[SerializeField]
		private List<GameObject> RightArrows;

		[SerializeField]
		private DOTweenAnimation RightSideDiamondAnim;

		[SerializeField]
		private DOTweenAnimation LeftSideDiamondAnim;

		private SimGameState simState;

		public bool TimeMoving;

		private int CurrAnimStep;

		private float TimePerDay;
	}
}
