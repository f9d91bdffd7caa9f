/*
 * Runs the chocolate-filling scene: choosing a shape, starting and stopping the machine, toggling
 * the filling and moving to the next scene. Awake hides the belt arrow, turns the MoveObject
 * component off and shows the off sprite. Start slides the selection panel and text in along
 * iTween paths. Picking a shape stores index 0, 1 or 2 under "chocklateshape", which ColliderEnter
 * reads in its Start, and slides the panel back out. startmachine turns MoveObject on and sets the
 * "moveobj" and "filling_start" prefs. next_scene clears "filling_start" before loading the next
 * level.
 */
using UnityEngine;
using System.Collections;

public class ChocklateFilling : MonoBehaviour
{
   
    public AudioClip click_sound;
    public GameObject chocklate_bg,select_choklate_text;
    public GameObject sprite_on, sprite_off;

    public GameObject particle_system;

    /// <summary>
    /// Counts filling presses: odd values show the particle system, and even values hide it and
    /// reset to 0.
    /// </summary>
    int counter;

    public GameObject arrow_on_belt, arrow_on_filling_machine;
    
    void Awake()
    {
        arrow_on_belt.SetActive(false);
        // MoveObject stays off until startmachine enables it.
        GetComponent<MoveObject>().enabled = false;
        PlayerPrefs.SetInt("moveobj", 0);
        
        if (PlayerPrefs.GetInt("moveobj") == 0)
        {
            sprite_on.SetActive(false);
            sprite_off.SetActive(true);
        }
        else
        {
            sprite_on.SetActive(true);
            sprite_off.SetActive(false);
        }
    }

    void Start()
    {
        // Each object follows the named path over 3 seconds, so a path with that name must exist
        // in the scene.
        iTween.MoveTo(chocklate_bg, iTween.Hash("path", iTweenPath.GetPath("select_chocklate_bg"), "time", 3));
        iTween.MoveTo(select_choklate_text, iTween.Hash("path", iTweenPath.GetPath("select_chocklate_text"), "time", 3));
    }

    void Update()
    {
    
    }

    /// <summary>
    /// The heart is shape 0. It shows the belt arrow before the one-frame wait, while cube and bar
    /// show it after.
    /// </summary>
    IEnumerator chocklateHeart()
    {
        audio.PlayOneShot(click_sound, 1.0f);
        

        // The stored index selects the element of filled_chocklate_obj in ColliderEnter.
        PlayerPrefs.SetInt("chocklateshape", 0);
        arrow_on_belt.SetActive(true);
        yield return new WaitForSeconds(0);
        iTween.MoveTo(chocklate_bg, iTween.Hash("path", iTweenPath.GetPath("select_chocklate_bg_return"), "time", 3));
        iTween.MoveTo(select_choklate_text, iTween.Hash("path", iTweenPath.GetPath("select_chocklate_text_return"), "time", 3));
   }

    IEnumerator chocklatecube()
    {
     
         audio.PlayOneShot(click_sound, 1.0f);
        

        PlayerPrefs.SetInt("chocklateshape", 1);
        yield return new WaitForSeconds(0);
        arrow_on_belt.SetActive(true);
        iTween.MoveTo(chocklate_bg, iTween.Hash("path", iTweenPath.GetPath("select_chocklate_bg_return"), "time", 3));
        iTween.MoveTo(select_choklate_text, iTween.Hash("path", iTweenPath.GetPath("select_chocklate_text_return"), "time", 3));

    }

    IEnumerator chocklatebar()
    {
      
         audio.PlayOneShot(click_sound, 1.0f);
        

        PlayerPrefs.SetInt("chocklateshape", 2);
        yield return new WaitForSeconds(0);
        arrow_on_belt.SetActive(true);
        iTween.MoveTo(chocklate_bg, iTween.Hash("path", iTweenPath.GetPath("select_chocklate_bg_return"), "time", 3));
        iTween.MoveTo(select_choklate_text, iTween.Hash("path", iTweenPath.GetPath("select_chocklate_text_return"), "time", 3));
    }
   
    /// <summary>
    /// Moves the guide arrow from the belt to the filling machine and switches the machine sprite
    /// to on.
    /// </summary>
    IEnumerator startmachine()
    {

         audio.PlayOneShot(click_sound, 1.0f);
        yield return new WaitForSeconds(0);
        PlayerPrefs.SetInt("filling_start", 1);

        sprite_on.SetActive(true);
        sprite_off.SetActive(false);
        arrow_on_belt.SetActive(false);
        arrow_on_filling_machine.SetActive(true);
        GetComponent<MoveObject>().enabled = true;
        PlayerPrefs.SetInt("moveobj", 1);
    }

    /// <summary>
    /// Only the sprites and the "moveobj" pref change here; the MoveObject component stays enabled.
    /// </summary>
    IEnumerator stopmachine()
    {
        
         audio.PlayOneShot(click_sound, 1.0f);
        yield return new WaitForSeconds(0);
        sprite_on.SetActive(false);
        sprite_off.SetActive(true);
        PlayerPrefs.SetInt("moveobj", 0);

    }
    IEnumerator starting_filling()
    {
       
         audio.PlayOneShot(click_sound, 1.0f);
        yield return new WaitForSeconds(0);

        counter++;
        

        // Example: the first press makes counter 1, which is odd, so the particles turn on; the
        // second press makes it 2, which is even, so they turn off and counter returns to 0.
        if (counter % 2 == 0)
        {
        
            particle_system.SetActive(false);
            counter = 0;
        }
        else { particle_system.SetActive(true);

        }

    }

    IEnumerator next_scene()
    {
        
         audio.PlayOneShot(click_sound, 1.0f);
        yield return new WaitForSeconds(0);
        // Cleared so the next scene does not see filling as started.
        PlayerPrefs.SetInt("filling_start", 0);
        Application.LoadLevel(Application.loadedLevel + 1);
    }


}
