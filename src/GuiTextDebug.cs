/*
 * Collects debug messages into one static string, newest first, and draws it in an on-screen
 * label.
 */
using UnityEngine;

public class GuiTextDebug : MonoBehaviour {

	private static string windowText = string.Empty;

	public GUIStyle debugBoxStyle;
	
	public bool debugIsOn = false;
	
	// Use this for initialization
	void Start () {
		debugBoxStyle = new GUIStyle();

		debugBoxStyle.alignment = TextAnchor.UpperLeft;

		debug("this is a testing debug log");
	}
	
	void OnGUI () {
		GUI.Label(new Rect(10, 10, 800, 1000), windowText);
	}

	
	public static void debug(string newString)
	{	
		// Prepending puts the newest message on top. The text is static, so all instances share
		// it.
		windowText = newString + "\n" + windowText;

		Debug.Log(newString);
	}

}
