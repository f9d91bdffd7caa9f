/*
 * Shows the chocolate shape saved under "chocklateshape" and lets one of three topping images be
 * picked for it. Start hides next_btn and shows the matching shape image. Each topping coroutine
 * hides that shape image, reveals next_btn, writes its topping index (0 to 2) to "num", and shows
 * that index in the heart, cube or bar array while hiding the other two. next_scene loads the
 * scene after the current one. Each array needs at least three entries, because indices 0 to 2 are
 * used directly.
 */
using UnityEngine;
using System.Collections;

public class ToppingManager : MonoBehaviour {

    public GameObject[] SelectionChocklateImgs;
	public GameObject[] heart_toping_imgs;
	public GameObject[] cube_toping_imgs;
    public GameObject[] bar_toping_imgs;
	public GameObject next_btn;

	void Start () 
	{
		// next_btn stays hidden until a topping coroutine runs.
		next_btn.SetActive (false);

        // A missing key reads as 0, so index 0 shows by default; a saved value outside 0 to 2
        // shows no shape image.
        if (PlayerPrefs.GetInt("chocklateshape") == 0)
        {
            SelectionChocklateImgs[0].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("chocklateshape") == 1)
        {
            SelectionChocklateImgs[1].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("chocklateshape") == 2)
        {
            SelectionChocklateImgs[2].SetActive(true);
        }
	}

	void Update () 
	{
	
	}

    /// <summary>
    /// Hides the saved shape's image. When the saved shape is outside 0 to 2, that index throws,
    /// so only next_btn shows and "num" stays unchanged.
    /// </summary>
    IEnumerator topping_1()
    {
       
        next_btn.SetActive(true);

        SelectionChocklateImgs[PlayerPrefs.GetInt("chocklateshape")].SetActive(false);

		// The zero-second wait holds the topping swap until the coroutine resumes on a later
		// frame.
		yield return new WaitForSeconds (0f);
        if (PlayerPrefs.GetInt("chocklateshape") == 0)
		{
            // "num" holds the chosen topping index; topping_2 and topping_3 write 1 and 2 for the
            // same shape.
            PlayerPrefs.SetInt("num", 0);
            Debug.Log("press" + PlayerPrefs.GetInt("num") );
			heart_toping_imgs [0].SetActive (true);
			heart_toping_imgs [1].SetActive (false);
			heart_toping_imgs [2].SetActive (false);
		}

        else if (PlayerPrefs.GetInt("chocklateshape") == 1)
		{
            PlayerPrefs.SetInt("num", 0);
            Debug.Log("press" + PlayerPrefs.GetInt("num"));
			cube_toping_imgs [0].SetActive (true);
			cube_toping_imgs [1].SetActive (false);
			cube_toping_imgs [2].SetActive (false);
		}
        else if (PlayerPrefs.GetInt("chocklateshape") == 2)
		{
            PlayerPrefs.SetInt("num", 0);
            Debug.Log("press" + PlayerPrefs.GetInt("num"));
			bar_toping_imgs [0].SetActive (true);
			bar_toping_imgs [1].SetActive (false);
			bar_toping_imgs [2].SetActive (false);
		}
    }

	IEnumerator topping_2()
    {
        next_btn.SetActive(true);
        // The saved value is used directly as the index, so a saved 2 hides
        // SelectionChocklateImgs[2].
        SelectionChocklateImgs[PlayerPrefs.GetInt("chocklateshape")].SetActive(false);
		yield return new WaitForSeconds (0f);

        if (PlayerPrefs.GetInt("chocklateshape") == 0)
		{
            Debug.Log("press");
            PlayerPrefs.SetInt("num", 1);
            Debug.Log("press" + PlayerPrefs.GetInt("num"));
			// Showing index 1 and hiding 0 and 2 leaves exactly one of the three topping images
			// visible.
			heart_toping_imgs [1].SetActive (true);
			heart_toping_imgs [0].SetActive (false);
			heart_toping_imgs [2].SetActive (false);
		}

        else if (PlayerPrefs.GetInt("chocklateshape") == 1)
		{
            PlayerPrefs.SetInt("num", 1);
            Debug.Log("press" + PlayerPrefs.GetInt("num"));
			cube_toping_imgs [1].SetActive (true);
			cube_toping_imgs [0].SetActive (false);
			cube_toping_imgs [2].SetActive (false);
		}
        else if (PlayerPrefs.GetInt("chocklateshape") == 2)
		{
            PlayerPrefs.SetInt("num", 1);
            Debug.Log("press" + PlayerPrefs.GetInt("num"));
			bar_toping_imgs [1].SetActive (true);
			bar_toping_imgs [0].SetActive (false);
			bar_toping_imgs [2].SetActive (false);
		}
    }

	IEnumerator topping_3()
    {
        next_btn.SetActive(true);
        SelectionChocklateImgs[PlayerPrefs.GetInt("chocklateshape")].SetActive(false);
		yield return new WaitForSeconds (0f);

        if (PlayerPrefs.GetInt("chocklateshape") == 0)
		{
            // This branch writes 2 but logs "press" without the value.
            PlayerPrefs.SetInt("num", 2);
            Debug.Log("press");
			heart_toping_imgs [2].SetActive (true);
			heart_toping_imgs [1].SetActive (false);
			heart_toping_imgs [0].SetActive (false);
		}

         else if (PlayerPrefs.GetInt("chocklateshape") == 1)
		{
            PlayerPrefs.SetInt("num", 2);
			cube_toping_imgs [2].SetActive (true);
			cube_toping_imgs [1].SetActive (false);
			cube_toping_imgs [0].SetActive (false);
		}
        else if (PlayerPrefs.GetInt("chocklateshape") == 2)
		{
            PlayerPrefs.SetInt("num", 2);
			bar_toping_imgs [2].SetActive (true);
			bar_toping_imgs [1].SetActive (false);
			bar_toping_imgs [0].SetActive (false);
		}
    }

    IEnumerator next_scene()
    {
        yield return new WaitForSeconds(0f);
        // Adds one to the current build index, so scene 3 loads scene 4.
        Application.LoadLevel(Application.loadedLevel+1);
    }
}
