using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows a video ad and, when it was watched to the end, spawns the reward.
/// </summary>
public class UnityAdsController : MonoBehaviour {
	public static UnityAdsController instance { get; private set; }

	public GameObject rewardPrefab;

	void Awake(){
		instance = this;
	}

	public void ShowAds(){
		if(Advertisement.isReady()){
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show(null, options);
		}
	}

	private void HandleShowResult(ShowResult result){
		switch(result){
		case ShowResult.Finished:
			Instantiate(rewardPrefab);
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped");
			break;
		case ShowResult.Failed:
			Debug.Log("The ad failed to be shown");
			break;
		}
	}
}
