/*
 * Shows the filled-chocolate object for the saved shape. While any collider stays in the trigger,
 * it grows that object's y scale toward 1, and reset_scale drops it back to 0.1.
 */
using UnityEngine;

public class ColliderEnter : MonoBehaviour
{

    public GameObject[] filled_chocklate_obj;
    /// <summary>
    /// Stays 0 for any stored value other than 1 or 2, including a missing key, because GetInt
    /// returns 0 for one.
    /// </summary>
    int shape_index;

    void Start()
    {
        if (PlayerPrefs.GetInt("chocklateshape") == 0)
        {
            shape_index = 0;
        }
        else if (PlayerPrefs.GetInt("chocklateshape") == 1)
        {
            shape_index = 1;
        }
        else if (PlayerPrefs.GetInt("chocklateshape") == 2)
        {
            shape_index = 2;
        }
        filled_chocklate_obj[shape_index].SetActive(true);
    }

    void OnTriggerEnter(Collider other)
    {

        Debug.Log(other.transform.gameObject);
    }

    void OnTriggerStay(Collider other)
    {
        // Set to 1 on every stay call and never cleared in this class.
        PlayerPrefs.SetInt("is_filling_on", 1);
        Debug.Log(other.transform.gameObject);

        Vector3 temp_scale = filled_chocklate_obj[shape_index].transform.localScale;
        // Each step moves y a deltaTime share of the gap to 1. Example: y 0.1 with step 0.02 gives
        // 0.1 + 0.9 × 0.02 = 0.118. It nears 1 without passing it.
        temp_scale.y = Mathf.Lerp(filled_chocklate_obj[shape_index].transform.localScale.y, 1f, 1 * Time.deltaTime);
        filled_chocklate_obj[shape_index].transform.localScale = temp_scale;
      
    }
    public void reset_scale()
    {
        Vector3 temp_scale2 =  filled_chocklate_obj[shape_index].transform.localScale;
        // Only y changes; x and z keep their current values.
        temp_scale2.y = 0.1f;
        filled_chocklate_obj[shape_index].transform.localScale = temp_scale2;
    }
}
