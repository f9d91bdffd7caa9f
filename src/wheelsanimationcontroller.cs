/*
 * Keeps the attached Animator off from Start until the saved "filling_start" or "packing_start"
 * flag equals 1.
 */
using UnityEngine;

public class wheelsanimationcontroller : MonoBehaviour {

	void Start () {
		GetComponent<Animator>().enabled = false;
	}
	
	void Update ()
    {
       // Once enabled here, the Animator is never turned off again.
       if (PlayerPrefs.GetInt("filling_start") == 1)
       {
           GetComponent<Animator>().enabled = true;
       }

       else if (PlayerPrefs.GetInt("packing_start") == 1)
       {
           GetComponent<Animator>().enabled = true;
       }
	}
}
