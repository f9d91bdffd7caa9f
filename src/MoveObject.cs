/*
 * Shows the empty mould for the saved shape and, while the moveobj preference is 1, slides it
 * along x toward a target and snaps it back once near. Each return made while filling is on
 * counts, and three reveal the next button and particles.
 */
using UnityEngine;

public class MoveObject : MonoBehaviour {

	// Use this for initialization
	public GameObject[] empty_chocklate_obj ;

	private int active_chocklate_index  ;
	public Vector3 reached_point ;
	public Vector3 reset_position ;
	bool is_reached_to_point ;
	int counter;
	public GameObject next_btn;
	public GameObject particle_effect ;
	void Start () {
		// A shape value other than 1 or 2 leaves the index at its default of 0.
		if(PlayerPrefs.GetInt ("chocklateshape") ==0)
		{
			active_chocklate_index = 0 ;
		}
		else if(PlayerPrefs.GetInt ("chocklateshape") ==1)
		{ 
			active_chocklate_index = 1 ;
		}
		else if(PlayerPrefs.GetInt ("chocklateshape") ==2)
		{
			active_chocklate_index = 2 ;
		}
		empty_chocklate_obj [active_chocklate_index].SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
		if(counter>=3)
		{
			next_btn.SetActive(true);
			particle_effect.SetActive(true);
		}
		if(PlayerPrefs.GetInt("moveobj") == 1)
		{
			Vector3 obj_pos=empty_chocklate_obj [active_chocklate_index].transform.position;
			// The factor 0.1 × deltaTime is small. At 60 fps it is about 0.0017, so each frame
			// covers under 0.2% of the remaining gap.
			obj_pos.x = Mathf.Lerp(obj_pos.x,reached_point.x, .1f * Time.deltaTime);
			empty_chocklate_obj[active_chocklate_index].transform.position = obj_pos;
			float dist = Vector3.Distance(obj_pos, reached_point);
			
			// The distance counts all three axes, though only x is moved.
			if(dist<7F)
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
		Vector3 temp = empty_chocklate_obj [active_chocklate_index].transform.position;
		temp.x = reset_position.x ;
		empty_chocklate_obj [active_chocklate_index].transform.position = temp ;
		if(PlayerPrefs.GetInt("is_filling_on")== 1)
		{
			counter ++ ;
			// Asks the scene's ColliderEnter to restore its scale for the next fill.
			FindObjectOfType<ColliderEnter>().GetComponent<ColliderEnter>().reset_scale ();
		}
	}
}
