/*
 * Runs a drop target whose behaviour depends on the loaded scene index (1, 2 or 3). Start hides or
 * freezes that scene's objects, and OnDrop plays the matching reaction: it enables animators,
 * hides a container object and starts coroutines that reveal follow-up objects after timed waits.
 * It then reparents the dropped item under this object and records this object as the item's
 * return parent. meltchoco separately swaps the shaking-beans object for the chocolate one after a
 * delay, and the pointer enter and exit handlers only log.
 */
using UnityEngine;
using System.Collections;

public class Dropzone : MonoBehaviour,  IOnPointerEnterHandler,  IOnPointerExitHandler, IOnDropHandler
{
	private tk2dSlicedSprite _backgroundSprite;


	public tk2dSprite beans;
	public GameObject arrow_point;
	public GameObject next_button;
	public GameObject fill_beans;
	public GameObject particle_beans;
	public GameObject bag_container;
	public tk2dSprite pot_beans ;
	public GameObject close_arrow;
	public GameObject roast_beans_arrow;
	public GameObject beans_pot_continer;

	public tk2dSprite pot_beans3 ;
	public GameObject next3 ;
	public GameObject beans_shake_anim ;
	public GameObject chocho_shake ;
	public GameObject beans_particle_system ;
	public GameObject on_button ;
	public GameObject arrow_pot_beans ;
	public GameObject arrow_on_btn ;
	public GameObject beans_pot_continer_grinder ;


	void Start()
	{


		// Each scene branch touches only its own fields, so fields used only in other scenes are
		// not read here.
		if (Application.loadedLevel == 1) {

			particle_beans.SetActive (false);
			fill_beans.SetActive (false);
			next_button.SetActive (false);
			arrow_point.SetActive (true);
			beans.GetComponent<Animator> ().enabled = false;

		}

		if (Application.loadedLevel == 2) {
			pot_beans.GetComponent<Animator> ().enabled = false;
		}

		if (Application.loadedLevel == 3) {

			Debug.Log ("level 3");

			pot_beans3.GetComponent<Animator> ().enabled = false;
			next3.SetActive (false);
			// This object's own Animator stays off until disableanimation3 turns it on for a short
			// burst.
			GetComponent<Animator> ().enabled = false;
			beans_shake_anim.GetComponent<Animator> ().enabled = false;
			beans_particle_system.SetActive (false);
		}

		_backgroundSprite = GetComponent<tk2dSlicedSprite>();
	}

	#region IOnDropHandler implementation


	public void OnDrop (tk2dUIDragItem_Custom draggedItemHandler)
	{
		// The branches are independent ifs on the same scene index, so at most one of them runs
		// per drop.
		if (Application.loadedLevel == 1) {

			arrow_point.SetActive (false);
			// Both coroutines run side by side from the drop. Particles appear at 1 s, the fill at
			// 2 s and the particles go off at 5 s, while the bean animation stops and the next
			// button appears at 13 s.
			StartCoroutine (active_beans_fill ());

			
			beans.GetComponent<Animator> ().enabled = true;
			bag_container.SetActive (false);
			StartCoroutine (disableanimation ());

		} 

		if(Application.loadedLevel == 2 )

		{
			pot_beans.GetComponent<Animator> ().enabled = true;
			close_arrow.SetActive (true);
			roast_beans_arrow.SetActive (false);
			beans_pot_continer.SetActive (false);


		}

		if(Application.loadedLevel == 3 )

		{
			beans_pot_continer_grinder.SetActive (false);
			pot_beans3.GetComponent<Animator> ().enabled = true;
			beans_particle_system.SetActive (true);
			// From the drop, the shake animation starts at 1 s. At 4 s the particles and pot
			// animation stop and the on button and its arrow appear, and this object animates from
			// 4 s to 7 s.
			StartCoroutine (disableanimation3 ());

			arrow_pot_beans.SetActive (false);

		}


		print("Pointer dropped something into the dropzone");

		// Move the dragged item to this DropZone
		draggedItemHandler.GetTargetUIItem().transform.parent = this.transform;

	// Seve this Dropzones position so the dragged item knows where to return to
		draggedItemHandler.ParentToReturnTo = this.transform;

	// Memorize the position of the object in case it gets dropped outside of a Dropzone
		draggedItemHandler.SetOriginPosition(draggedItemHandler.GetTargetUIItem().transform.position);
	}
	#endregion

	#region IOnPointerExitHandler implementation

	public void OnPointerExit(tk2dUIDragItem_Custom draggedItemHandler)
	{
		print("Pointer left the dropzone");
	}
	#endregion

	#region IOnPointerEnterHandler implementation
	public void OnPointerEnter (tk2dUIDragItem_Custom draggedItemHandler)
	{
		print("Pointer enterd the dropzone");
	}
	#endregion


	IEnumerator active_beans_fill(){


		// Each wait counts from the end of the previous one, so the delays add up rather than
		// overlap.
		yield return new WaitForSeconds (1.0f);
		particle_beans.SetActive (true);
	
		yield return new WaitForSeconds (1.0f);
		fill_beans.SetActive (true);
		yield return new WaitForSeconds (3.0f);
		particle_beans.SetActive (false);
	

	}



	IEnumerator disableanimation(){

		yield return new WaitForSeconds (13.0f);
		beans.GetComponent<Animator> ().enabled = false;
		next_button.SetActive (true);

	}



	IEnumerator disableanimation3(){

		Debug.Log ("start disable");
		yield return new WaitForSeconds (1.0f);
		beans_particle_system.SetActive (true);
		beans_shake_anim.GetComponent<Animator> ().enabled = true;

		yield return new WaitForSeconds (3.0f);

		beans_particle_system.SetActive (false);
		pot_beans3.GetComponent<Animator> ().enabled = false;
		on_button.SetActive (true);
		arrow_on_btn.SetActive (true);
		GetComponent<Animator> ().enabled = true;

		yield return new WaitForSeconds (3.0f);
		GetComponent<Animator> ().enabled = false;

	}



	IEnumerator setchocklate(){

		yield return new WaitForSeconds (2.0f);

		beans_shake_anim.SetActive (false);
		chocho_shake.SetActive (true);
	}


	/// <summary>
	/// The swap happens two seconds after this call, not at once.
	/// </summary>
	public void meltchoco(){

		StartCoroutine (setchocklate ());

	}
}
