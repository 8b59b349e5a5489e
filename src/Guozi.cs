/*
 * Shows the child "chaoguo" for a fry dish and "tangguo" for anything else, reading "dodish" with
 * "fry" as the default.
 */
using UnityEngine;

public class Guozi : MonoBehaviour
{

    void Awake()
    {

    }

    void Start()
    {

        string type = PlayerPrefs.GetString("dodish","fry");
        if (type == "fry")
        {
            transform.Find("chaoguo").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("tangguo").gameObject.SetActive(true);
        }
    }
}
