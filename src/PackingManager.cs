/*
 * Runs the packing step. It shows the topped chocolate picked by the saved shape and topping
 * number, and after the on button is pressed it slides that chocolate along x. If the lever's
 * start flag is set while the chocolate is in the trigger, the chocolate is sent to the pressed
 * destination and the packed chocolate appears. Each arrival resets it to the start x and is
 * counted, and three arrivals show the next button.
 */
using UnityEngine;
using System.Collections;

public class PackingManager : MonoBehaviour {

	public Animator packing_liver;
	public GameObject[] heart_toping_imgs ;
	public GameObject[] cube_toping_imgs ;
	public GameObject[] bar_toping_imgs ;

	private GameObject moveable_object ;
	public Vector3 reached_point_if_press ;
	public Vector3 reset_position ;
	public Vector3 chocklate_destination_if_not_press ;
	public GameObject  packedChocklate ;
	bool is_reached_to_point ;
	private Vector3 temp_destination ;
	bool is_btn_on ;
	public GameObject btnn_on ;
	public GameObject btnn_off ;
	public GameObject btn_on_arrow ;
	public GameObject btn_fiiling_arrow ;
	public GameObject next_btn;
	public  GameObject particle_effect ;
	private int counter ;
	public AudioClip click_sound;
	// Use this for initialization
	void Start () {
		Debug.Log(PlayerPrefs.GetInt("num"));
		packing_liver.SetBool("start",false);
		// num indexes the chosen array directly, so it must be below that array's length. A shape
		// outside 0 to 2 leaves moveable_object unset.
		if(PlayerPrefs.GetInt ("chocklateshape") ==0)
		{ heart_toping_imgs [PlayerPrefs.GetInt("num")].SetActive(true);
			moveable_object  = heart_toping_imgs [PlayerPrefs.GetInt("num")];
		} 
		else if(PlayerPrefs.GetInt ("chocklateshape") ==1)
		{ 
			cube_toping_imgs [PlayerPrefs.GetInt("num")].SetActive(true);
			moveable_object  = cube_toping_imgs [PlayerPrefs.GetInt("num")];
		}
		else if(PlayerPrefs.GetInt ("chocklateshape") ==2)
		{ bar_toping_imgs [PlayerPrefs.GetInt("num")].SetActive(true);
			moveable_object  = bar_toping_imgs [PlayerPrefs.GetInt("num")];
		}
		// Until the lever catches it, the chocolate heads for the not-pressed destination.
		temp_destination = chocklate_destination_if_not_press ;
	}
	
	// Update is called once per frame
	void Update () {
		if(counter>=3)
		{
			if(counter ==3){
				// ShowAd is written only while the counter is exactly 3, but any count of 3 or
				// more shows the next button.
				PlayerPrefs.SetInt("ShowAd",1);
			}	
			next_btn.SetActive(true);
			particle_effect.SetActive(true);
		}
		if(is_btn_on)
		{
			Vector3 pos=moveable_object.transform.position;
			pos.x = Mathf.Lerp(pos.x,temp_destination.x, .1f * Time.deltaTime);
			moveable_object.transform.position = pos;
			float dist = Vector3.Distance(pos, temp_destination);
			
			if(dist<3F)
			{
				if(!is_reached_to_point)
				{
					reset_obj_postion();
				}
				Debug.Log("reached");
			}

		}
	}
	
	public void reset_obj_postion()
	{
		counter++ ;
		Vector3 temp = moveable_object.transform.position;
		temp.x = reset_position.x ;
		moveable_object.transform.position = temp ;
		// Restoring the default destination means each pass needs a fresh lever press to be
		// packed.
		temp_destination = chocklate_destination_if_not_press ;
	}
	IEnumerator animationPlay()
	{  
		audio.PlayOneShot(click_sound, 1f); 
		yield return new WaitForSeconds(0f);
		packing_liver.SetBool("start",true);
		// The start flag stays true for about 0.7 seconds, the window in which OnTriggerStay can
		// catch the chocolate.
		yield return new WaitForSeconds(.7f);
		packing_liver.SetBool("start",false);
	}
	void OnTriggerStay(Collider other) {
		Debug.Log ("collider Enter");
		if(packing_liver.GetBool("start"))
		{
			temp_destination = reached_point_if_press ;
			packedChocklate.SetActive(true);
		}
	}	

	IEnumerator btn_on()
	{  		
		audio.PlayOneShot(click_sound, 1f); 
		yield return new WaitForSeconds(0f);
		is_btn_on  = true ; 
		btnn_on.SetActive(true);
		btnn_off.SetActive(false);
		btn_on_arrow.SetActive(false);
		btn_fiiling_arrow.SetActive(true);
		PlayerPrefs.SetInt("packing_start",1);
	}
	IEnumerator next_scene()
	{  
		audio.PlayOneShot(click_sound, 1f); 
		yield return new WaitForSeconds(0f);
		PlayerPrefs.SetInt("packing_start",0);
		Application.LoadLevel(Application.loadedLevel +1);
	}
}
