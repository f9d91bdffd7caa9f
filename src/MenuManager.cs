/*
 * Slides the logo and play button along named iTween paths over 3 and 12 seconds, and the play
 * coroutine loads the MakeBeans scene.
 */
using UnityEngine;
using System.Collections;

public class MenuManager : MonoBehaviour {

	// Use this for initialization
	public GameObject logo;
	public GameObject play_button ;
	public AudioClip click_sound;
	void Start () {
		iTween.MoveTo(logo,iTween.Hash("path", iTweenPath.GetPath("logo_path"),"time",3));
		iTween.MoveTo(play_button,iTween.Hash("path", iTweenPath.GetPath("play_button_anim"),"time",12));
	}
	IEnumerator btn_play()
	{   
		Debug.Log ("click");
		audio.PlayOneShot(click_sound, 1f); 
		// Waiting the clip's full length lets the click finish before the scene unloads.
		yield return new WaitForSeconds(click_sound.length);
		Application.LoadLevel ("MakeBeans");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
