/*
 * Runs the finish screen: on start it stores 1 in the ShowUnity preference, and each button
 * coroutine plays the click sound, yields once, then loads a scene by build index or opens a store
 * page.
 */
using UnityEngine;
using System.Collections;

public class FinishSceneManager : MonoBehaviour {

	// Use this for initialization
	public AudioClip click_sound ;
	void Start () {
		PlayerPrefs.SetInt ("ShowUnity",1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator btn_home()
	{   
		
		audio.PlayOneShot(click_sound, 1f); 
		yield return new WaitForSeconds(0f);
		Application.LoadLevel (0);
	}
	IEnumerator btn_reply()
	{   
		audio.PlayOneShot(click_sound, 1f); 
		yield return new WaitForSeconds(0f);
		Application.LoadLevel (1);
	}
	IEnumerator btn_rate()
	{   
		audio.PlayOneShot(click_sound, 1f); 
		yield return new WaitForSeconds(0f);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.sweetfactory.free");
	}
	
}
