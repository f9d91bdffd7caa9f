/*
 * Drives the button steps of several scenes, each step playing a click sound and then waiting one
 * frame. The oven-cover step alternates between opening and closing, using counter as shared
 * state. The shake step turns the machine sprite on and calls into Dropzone and ShakeGrinder, then
 * shows the next arrow three seconds later. The other steps load the next level by build index.
 * Start hides the next arrow and the pot when level 2 is loaded.
 */
using UnityEngine;
using System.Collections;

public class BakeBeans : MonoBehaviour
{
    public AudioClip click_sound;
    public Animator oven_cover;
    /// <summary>
    /// Oven-cover phase: 0 means the next press opens the cover and 1 means it closes it; closing
    /// sets it back to 0 so the cycle repeats.
    /// </summary>
    int counter;

    public GameObject open_cover_arrow, beans_spot_arrow, closecoverarrow;
    public GameObject next_arrow_visible;
    public GameObject particle_system;
    public GameObject beans_pot_continer;

    public GameObject on_button, off_button;
    public GameObject down_arrow, next_arrow;

    // Use this for initialization
    void Start()
    {
        if (Application.loadedLevel == 3)
        {
        }
        if (Application.loadedLevel == 2)
        {
            next_arrow_visible.SetActive(false);
            beans_pot_continer.SetActive(false);
        }
    }


    void Update()
    {
    }

    /// <summary>
    /// First press sets the "remove" bool, swaps the guide arrows and shows the pot. Second press
    /// sets "cover", reveals the next arrow and starts the particles.
    /// </summary>
    IEnumerator remove_ovenCover()
    {
        
         audio.PlayOneShot(click_sound, 1.0f);
        Debug.Log("click");
        // WaitForSeconds(0) still suspends until the next frame, so the state changes land one
        // frame after the click.
        yield return new WaitForSeconds(0);
        if (counter == 0)
        {
            oven_cover.SetBool("remove", true);
            open_cover_arrow.SetActive(false);
            beans_spot_arrow.SetActive(true);
            counter++;
            beans_pot_continer.SetActive(true);
        }
        else if (counter == 1)
        {
            oven_cover.SetBool("cover", true);
            closecoverarrow.SetActive(false);
            next_arrow_visible.SetActive(true);
            particle_system.SetActive(true);
            counter = 0;
        }
    }

    IEnumerator nextArrow()
    {
    
         audio.PlayOneShot(click_sound, 1.0f);
        yield return new WaitForSeconds(0);
        // Loads the level one build index higher, for example index 2 loads 3.
        Application.LoadLevel(Application.loadedLevel + 1);

    }

    IEnumerator startShake()
    {
        
        yield return new WaitForSeconds(0);
        off_button.SetActive(false);
        on_button.SetActive(true);
        // FindObjectOfType returns null if no such object is active, and the chained GetComponent
        // would then throw.
        FindObjectOfType<Dropzone>().GetComponent<Dropzone>().meltchoco();
        FindObjectOfType<ShakeGrinder>().GetComponent<ShakeGrinder>().startShake();
        down_arrow.SetActive(false);
        // The next arrow and the ShowAd pref appear only after this three-second wait.
        yield return new WaitForSeconds(3);
        next_arrow.SetActive(true);
        PlayerPrefs.SetInt("ShowAd",1);

    }

    IEnumerator makeBeansNext()
    {

         audio.PlayOneShot(click_sound, 1.0f);
        yield return new WaitForSeconds(0);
        Application.LoadLevel(Application.loadedLevel + 1);

    }

    IEnumerator roastBeansNext()
    {
        audio.PlayOneShot(click_sound, 1.0f);
        yield return new WaitForSeconds(0);
        Application.LoadLevel(Application.loadedLevel + 1);

    }
}
