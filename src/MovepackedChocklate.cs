/*
 * Slides this packed chocolate along x toward reached_point while moveobj is 1, at four times the
 * mould's rate. Within 4 units it returns to the reset x and hides.
 */
using UnityEngine;

public class MovepackedChocklate : MonoBehaviour {


	private int active_chocklate_index;
	public Vector3 reached_point ;
	public Vector3 reset_position ;
	bool is_reached_to_point ;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerPrefs.GetInt("moveobj") == 1)
		{
			Vector3 obj_pos=this.transform.position;
			obj_pos.x = Mathf.Lerp(obj_pos.x,reached_point.x, .4f * Time.deltaTime);
			this.transform.position = obj_pos;
			float dist = Vector3.Distance(obj_pos, reached_point);
			if(dist<4F)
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
		Vector3 temp = this.transform.position;
		temp.x = reset_position.x ;
		this.transform.position = temp ;
		// Deactivating the object stops its Update, so the slide ends until something reactivates
		// it.
		this.gameObject.SetActive(false);
	}
}
