/*
 * Plays a sequence of splash animations one after another, then enables the activate component.
 * Each animation reports its start through OnStart and its step events through OnStep. A step
 * while playing reverses the tween, and a step while reversing moves on to the next splash. Any
 * key pressed during playback reverses early.
 */
using UnityEngine;
using System.Linq;
using DG.Tweening;

public class SplashLauncher : MonoBehaviour
{
	public DOTweenAnimation[] splashScreens;

	private DOTweenAnimation currentSplash;

	private int currentIndex;

	private AnimationState currentState;

	[SerializeField]
	private ActivateAfterInit activate;

	private void Start()
	{
		currentState = AnimationState.None;

		Canvas component = GetComponent<Canvas>();
		component.renderMode = RenderMode.ScreenSpaceCamera;
		// First throws InvalidOperationException if no camera carries the ClearCamera tag.
		component.worldCamera = Camera.allCameras.First((Camera x) => x.CompareTag("ClearCamera"));

		splashScreens[0].gameObject.SetActive(value: true);
	}

	private void Update()
	{
		if (Input.anyKeyDown && currentState == AnimationState.Playing)
        {
			currentSplash.tween.PlayBackwards();
			currentState = AnimationState.Reverse;
		}
	}

	public void OnStart(DOTweenAnimation anim)
	{
		currentSplash = anim;
		currentState = AnimationState.Playing;
	}

	public void OnStep()
	{
		switch (currentState)
		{
			case AnimationState.Playing:
                {
					currentSplash.tween.PlayBackwards();
					currentState = AnimationState.Reverse;
					break;
				}
			case AnimationState.Reverse:
                {
					currentState = AnimationState.Complete;
					currentIndex++;

					if (currentIndex < splashScreens.Length)
					{
						splashScreens[currentIndex].gameObject.SetActive(true);
					}
					else
					{
						activate.enabled = true;
					}

					break;
				}
		}
	}

	private enum AnimationState
	{
		None,
		Playing,
		Reverse,
		Complete
	}
}
