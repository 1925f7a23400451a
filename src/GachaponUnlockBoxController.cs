/*
 * Runs the same capsule box sequence as the paid box, but with the GachaponXmas clips and without
 * buy-again buttons or a coin check. A tap accepted by Draw plays GachaponXmas_Clicked.
 * FinishClickAnimation then asks GachaponUnlockController for the character and freezes
 * GachaponXmas_In at speed 0 until BuyAgain restores the box and sets the speed back to 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaponUnlockBoxController : MonoBehaviour {

	public GameObject button_Pick;
	public GameObject button_Draw;
	public GameObject button_Share;
	public GameObject gacha_Box;
	public GameObject gacha_Highlight1;
	public GameObject gacha_Highlight2;
	public Transform flash;
	public AudioSource gachapon_Audio;
	public GachaponUnlockController gachaController;
	public GUIStyle transparentStyle;
	public Material color_Body;
	public Material color_Top;
	public List<BoxColor> boxColor;
	
	private bool startAttention = false;
	
	private float attentionLoopTimer = 0;
	
	// Use this for initialization
	void Start () {
		// boxColor needs at least one entry; the int Random.Range never returns Count.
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
		
		GetComponent<Animation>().Play("GachaponXmas_In");
		GetComponent<Animation>()["GachaponXmas_In"].speed = 0;
		
		gacha_Box.SetActive(false);
		gacha_Highlight1.SetActive(false);
		gacha_Highlight2.SetActive(false);
	}
	
	private void AttentionAnimation(){
		attentionLoopTimer -= Time.deltaTime;
		
		if (attentionLoopTimer <= 0) {
			GetComponent<Animation>().Play("attention");
			// Each attention clip is followed by a random wait of 0 to 2.5 seconds; the timer
			// starts at 0, so the first plays at once.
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
		button_Share.SetActive(false);
		button_Draw.SetActive(true);

		int i = Random.Range(0, boxColor.Count);
		color_Body.color = boxColor[i].color_Body;
		color_Top.color = boxColor[i].color_Top;

		GetComponent<Animation>()["GachaponXmas_In"].speed = 1;
	}
	
	public void Draw(){
		// Only one tap per cycle passes, since clearing the flag also halts the attention loop
		// until FinishInAnimation sets it again.
		if (startAttention) {
			startAttention = false;
			
			button_Draw.SetActive(false);
			GetComponent<Animation>().Play("GachaponXmas_Clicked");

			if (!GameMaster.instance.MuteSound) {
				gachapon_Audio.Play();
			}
			
		}
	}
	
	private void OnGUI(){
		// Full-width transparent hit area from a quarter to three quarters of the screen height.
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
