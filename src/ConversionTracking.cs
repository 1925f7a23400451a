/*
 * Sends one ad-conversion GET request when the object starts and logs either the response text or
 * the error.
 */
using UnityEngine;
using System.Collections;

public class ConversionTracking : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
		string conversionId = string.Empty;
		string conversionLabel = string.Empty;
		string muid = string.Empty;
		string bundleId = "com.Jalnelix.CubyJump";
		string adLimitation = "0";
		
		string url = "https://www.googleadservices.com/pagead/conversion/"
			+ conversionId + "/"
				+ "?label=" + conversionLabel
				+ "&muid=" +muid
				+ "&bundleid=" + bundleId
				+ "&idtype=idfa"
				+ "&lat=" + adLimitation;
		
		
		// The request starts as soon as the WWW object is constructed.
		WWW www = new WWW(url); 
		StartCoroutine(WaitForRequest(www));
	}
	
	/// <summary>
	/// Yielding the WWW waits until the request finishes; error is null when it succeeds.
	/// </summary>
	IEnumerator WaitForRequest(WWW www){  
		yield return www;  
		if(www.error == null){ 
			Debug.Log("ConversionTracking Ok!: " + www.text);
		}else{ 
			Debug.Log("ConversionTracking Error: "+ www.error); 
		} 
	}

}
