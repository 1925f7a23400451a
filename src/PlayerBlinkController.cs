/*
 * Sets the colours of a character model's materials. They are default when enabled, grey or
 * default for display copies, and blink between default and a blink or max colour while a jump
 * charges. SetBlinking restarts or stops the cycle and restores default colours, while PowerMax
 * switches the alternate colour until the next SetBlinking.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerBlinkController : MonoBehaviour {

	/// <summary>
	/// Holds one material with the four colours it can be given.
	/// </summary>
	[System.Serializable]
	public class CharacterMaterial
	{
		public Material material;
		public Color default_color;
		public Color blink_color;
		public Color max_color;
		public Color grey_color;
	}

	public List<CharacterMaterial> characterMateriala;

	public string doubleChecker = string.Empty;

	float blinkTimer;
	float nextBlinkTime;
	bool blinkNormal;
	bool startBlinking;
	bool powerIsMax;

	// Use this for initialization
	void Start () 
	{
		// A non-empty doubleChecker marks a display copy: it is coloured owned or grey and then
		// loses this component, so nothing resets its colour.
		if(doubleChecker != string.Empty)
		{
			if(GameMaster.instance.CheckIsOwned(doubleChecker))
			{
				SetDefaultColor();
			}
			else
			{
				SetGreyColor();
			}

			Destroy(this);
		}
	}

	void OnEnable()
	{
		SetDefaultColor();
	}


	// Update is called once per frame
	void Update () 
	{
		// Blinking freezes while the game is paused.
		if(startBlinking == true && GameMaster.instance.PauseGame == false)
		{
			PlayerBlinking();
		}
	}

	public void SetDefaultColor()
	{
		for(int i = 0; i < characterMateriala.Count; i++)
		{
			characterMateriala[i].material.color = characterMateriala[i].default_color;
		}
	}

	public void SetGreyColor()
	{
		for(int i = 0; i < characterMateriala.Count; i++)
		{
			characterMateriala[i].material.color = characterMateriala[i].grey_color;
		}
	}

	public void SetBlinking(bool blinking)
	{
		for(int i = 0; i < characterMateriala.Count; i++)
		{
			characterMateriala[i].material.color = characterMateriala[i].default_color;
		}
		
		nextBlinkTime = 0.1f;
		blinkTimer = 0;
		startBlinking = blinking;
		powerIsMax = false;
	}

	public void PowerMax()
	{
		powerIsMax = true;
	}

	void PlayerBlinking()
	{
		blinkTimer += Time.deltaTime;
		
		if(blinkTimer < nextBlinkTime)
		{
			return;
		}
		
		blinkNormal = !blinkNormal;
		
		// Each toggle shortens the interval by 8% of the elapsed time, e.g. 0.1 becomes 0.092,
		// down to a floor of 0.02 s, so blinking speeds up while the charge is held.
		nextBlinkTime -= (blinkTimer * 0.08f);
		
		blinkTimer = 0f;
		
		if(nextBlinkTime <= 0.02f)
		{
			nextBlinkTime = 0.02f;
		}
		
		if(blinkNormal)
		{
			for(int i = 0; i < characterMateriala.Count; i++)
			{
				characterMateriala[i].material.color = characterMateriala[i].default_color;
			}
		}
		else
		{
			if(powerIsMax)
			{
				for(int i = 0; i < characterMateriala.Count; i++)
				{
					characterMateriala[i].material.color = characterMateriala[i].max_color;
				}
			}
			else
			{
				for(int i = 0; i < characterMateriala.Count; i++)
				{
					characterMateriala[i].material.color = characterMateriala[i].blink_color;
				}
			}
		}	
	}
}
