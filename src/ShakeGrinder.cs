using UnityEngine;
using System.Collections;

public class ShakeGrinder : MonoBehaviour {

	private float ShakeY;
	private float ShakeYSpeed = 0.8f;

	// Use this for initialization
	void Start () {
		
	}
	public void setShake(float someY){
		ShakeY = someY;
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame moves by ShakeY and then flips its sign, and the value shrinks by 0.8 only
		// when negative. Starting at 0.8 the moves are 0.8, -0.8, 0.64, -0.64, 0.512, so each pair
		// cancels out.
		Vector2 setPos = new Vector2(ShakeY, 0);
		//set the final position
		
		if(ShakeY < 0)
			ShakeY *= ShakeYSpeed;
		//get the final position
		ShakeY = -ShakeY;
		//translate the transform
		transform.Translate(setPos,Space.Self);
		
	}
	/// <summary>
	/// Kicks the shake back to 0.8 every half second, eight times, about four seconds in all.
	/// </summary>
	IEnumerator shakeMachine(){
		yield return new WaitForSeconds(.5f);
		ShakeY= .8f;
		yield return new WaitForSeconds(.5f);
		ShakeY= .8f;
		yield return new WaitForSeconds(.5f);
		ShakeY= .8f;
		yield return new WaitForSeconds(.5f);
		ShakeY= .8f;
		yield return new WaitForSeconds(.5f);
		ShakeY= .8f;
		yield return new WaitForSeconds(.5f);
		ShakeY= .8f;
		yield return new WaitForSeconds(.5f);
		ShakeY= .8f;
		yield return new WaitForSeconds(.5f);
		ShakeY= .8f;
	}
	public void startShake(){
		StartCoroutine(shakeMachine());
	}
}
