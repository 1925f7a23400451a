/*
 * Drives the paid gachapon capsule box. It gives the box materials a random colour pair and loops
 * an idle attention animation until the player taps. It then plays the click animation;
 * FinishClickAnimation asks GachaponController for a draw and shows the result buttons. The
 * startAttention flag gates both the idle loop and Draw, so a tap only counts after
 * FinishInAnimation has set it. BuyAgain restores the box, buttons and colours and lets the frozen
 * Gachapon_In clip run again.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaponBoxController : MonoBehaviour {

	public GameObject button_Pick;
	public GameObject button_Draw;
	public GameObject button_BuyAgain;
	public GameObject button_BuyAgainGrey;
	public GameObject button_Share;
	public GameObject gacha_Box;
	public GameObject gacha_Highlight1;
	public GameObject gacha_Highlight2;
	public Transform flash;
	public AudioSource gachapon_Audio;
	public GachaponController gachaController;
	public GUIStyle transparentStyle;
	public Material color_Body;
	public Material color_Top;
	public List<BoxColor> boxColor;

	private bool startAttention = false;

	private float attentionLoopTimer = 0;

	// Use this for initialization
	void Start () {
		// Random.Range with ints excludes the upper bound, so i is always a valid index; boxColor
		// needs at least one entry or the indexing throws.
		int i = Random.Range(0, boxColor.Count);
		color_Body.color = boxColor[i].color_Body;
		color_Top.color = boxColor[i].color_Top;
	}
	
	// Update is called once per frame
	void Update () {
		if (startAttention) {
			AttentionAnimation();
		}
	}

	private void FinishInAnimation(){
		startAttention = true;
	}

	private void FinishClickAnimation(){
		PlayerPrefs.SetInt("StartAskingReview", 1);
		button_Pick.SetActive(true);
		button_Share.SetActive(true);
		
		gachaController.DrawRandomCharacter();
		
		// Buy-again greys out below 500 coins, read after the draw has already taken its 500.
		if (GameMaster.instance.CurrentCoin >= 500) {
			button_BuyAgain.SetActive(true);
			button_BuyAgainGrey.SetActive(false);
		}else{
			button_BuyAgain.SetActive(false);
			button_BuyAgainGrey.SetActive(true);
		}

		GetComponent<Animation>().Play("Gachapon_In");
		// Speed 0 holds Gachapon_In still; BuyAgain sets it back to 1 to replay the box entrance.
		GetComponent<Animation>()["Gachapon_In"].speed = 0;
		
		gacha_Box.SetActive(false);
		gacha_Highlight1.SetActive(false);
		gacha_Highlight2.SetActive(false);
	}

	private void AttentionAnimation(){
		attentionLoopTimer -= Time.deltaTime;
		
		if (attentionLoopTimer <= 0) {
			GetComponent<Animation>().Play("attention");
			// The timer starts at 0, so the first attention clip plays on the first frame; each
			// later one waits a random 0 to 2.5 seconds.
			attentionLoopTimer = Random.Range(0.0f, 2.5f);
		}
	}

	public void BuyAgain(){
		gacha_Box.SetActive(true);
		gacha_Highlight1.SetActive(true);
		gacha_Highlight2.SetActive(true);
		gachaController.BuyAgain();
		flash.localScale = new Vector3(0, 0, 0);
		transform.localScale = new Vector3(1, 1, 1);
		button_Pick.SetActive(false);
		button_BuyAgain.SetActive(false);
		button_BuyAgainGrey.SetActive(false);
		button_Share.SetActive(false);
		button_Draw.SetActive(true);

		int i = Random.Range(0, boxColor.Count);
		color_Body.color = boxColor[i].color_Body;
		color_Top.color = boxColor[i].color_Top;

		GetComponent<Animation>()["Gachapon_In"].speed = 1;
	}

	public void Draw(){
		// Clearing the flag first stops the attention loop and ignores further taps until
		// FinishInAnimation sets it again.
		if (startAttention) {
			startAttention = false;
			
			button_Draw.SetActive(false);
			GetComponent<Animation>().Play("Gachapon_Click2");

			if (!GameMaster.instance.MuteSound) {
				gachapon_Audio.Play();
			}

		}
	}

	private void OnGUI(){
		// Invisible button over the middle half of the screen; on a 1920-pixel-tall screen it
		// spans y 480 to 1440 at full width.
		if (GUI.Button(new Rect(0, Screen.height*0.25f, Screen.width, Screen.height*0.5f), string.Empty, transparentStyle)) {
			Draw();
		}
	}

	[System.Serializable]
	public class BoxColor{
		public Color color_Body;
		public Color color_Top;
	}
}
