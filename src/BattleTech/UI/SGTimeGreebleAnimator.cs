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
					GameObject gameObject = enumerator.Current;
					gameObject.SetActive(false);
				}
			}
			foreach (GameObject gameObject2 in RightArrows)
			{
				gameObject2.SetActive(false);
			}
			CurrAnimStep = 0;
			TimePerDay = (float)simState.Constants.Time.DayElapseTimeNormal;
		}

		public void AnimationMoving(bool isMoving)
		{
			if (!isMoving)
			{
				foreach (GameObject gameObject in LeftArrows)
				{
					gameObject.SetActive(false);
				}
				foreach (GameObject gameObject2 in RightArrows)
				{
					gameObject2.SetActive(false);
				}
				RightSideDiamondAnim.DORewind();
				LeftSideDiamondAnim.DORewind();
				return;
			}
			RightSideDiamondAnim.DORestart(false);
		}

		public void UpdateAnimation(float elapsedTime)
		{
			float num = (float)LeftArrows.Count;
			float num2 = TimePerDay / num;
			// The day is split into one step per arrow. With TimePerDay 4 and 4 arrows, each step
			// lasts 1 s, so 2.5 s elapsed gives step 2.
			int num3 = (int)Math.Floor((double)(elapsedTime / num2));
			// A step equal to the arrow count matches no arrow and hides them all; only larger
			// steps wrap to 0.
			if (num3 > LeftArrows.Count)
			{
				num3 = 0;
			}
			if (CurrAnimStep != num3)
			{
				CurrAnimStep = num3;
				SetAnimStep(CurrAnimStep);
			}
		}

		public void SetAnimStep(int step)
		{
			for (int i = 0; i < LeftArrows.Count; i++)
			{
				bool flag = false;
				if (i == step)
				{
					flag = true;
				}
				LeftArrows[i].SetActive(flag);
				// RightArrows needs at least as many entries as LeftArrows.
				RightArrows[i].SetActive(flag);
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
