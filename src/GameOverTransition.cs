/*
 * Loads the MainGame scene in the background from Start but holds back its activation. When
 * GameMaster raises its restart event, an animation plays. An event on that animation starts
 * fading the background material's alpha from 0 up to 1. Activation is released only when the fade
 * reaches 1, so the steps must run in this order.
 */
using UnityEngine;
using System.Collections;

public class GameOverTransition : MonoBehaviour {
	public Animation my_Animation;
	public Material gameOverBackgroundMat;
	bool fadeInBackground = false;
	float alphaFloat;

	AsyncOperation async;

	IEnumerator load(){
		async = Application.LoadLevelAsync("MainGame");

		// Without this flag, the new scene would replace this one as soon as it finished loading,
		// before the fade.
		async.allowSceneActivation = false;

		yield return async;
	}

	void Start () {
		GameMaster.GameRestartEvent += StartGameOverTransition;
		// The alpha starts at 0 so that the later fade starts from fully transparent.
		gameOverBackgroundMat.color = new Color(gameOverBackgroundMat.color.r, gameOverBackgroundMat.color.g, gameOverBackgroundMat.color.b, 0f);

		StartCoroutine("load");

	}
	
	// Update is called once per frame
	void Update () {
		FadeInBackground();
	}

	void StartGameOverTransition()
	{
		// Unsubscribing makes the animation respond only to the first restart event.
		GameMaster.GameRestartEvent -= StartGameOverTransition;

		my_Animation.Play();
	}

	/// <summary>
	/// Called by an animation event on my_Animation to start the fade.
	/// </summary>
	void StartFadeInBackground()
	{
		fadeInBackground = true;
	}

	void FadeInBackground()
	{
		if(fadeInBackground)
		{
			if(alphaFloat < 1)
			{
				// At 2 per second, the fade from 0 to 1 takes about half a second.
				alphaFloat += 2 * Time.deltaTime;
				gameOverBackgroundMat.color = new Color(gameOverBackgroundMat.color.r, gameOverBackgroundMat.color.g, gameOverBackgroundMat.color.b, alphaFloat);

				if(alphaFloat >= 1)
				{
					async.allowSceneActivation = true;
				}
			}
		}
	}
}
