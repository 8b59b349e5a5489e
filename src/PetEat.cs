/*
 * Passes eating states to the Animator. On a good or bad taste, it adds points to the saved
 * "score" and reports the gain to GameController004.instance.OnFinish.
 */
using UnityEngine;

public class PetEat : MonoBehaviour
{
    private Animator ani;
    public AudioClip goodTasteClip;
    public AudioClip unpalatableClip;

    void Awake()
    {
        ani = GetComponent<Animator>();
    }

    public void OpenMouth(bool isOpen)
    {
        ani.SetBool("openmouth", isOpen);
    }

    public void EatFood()
    {
        ani.SetTrigger("eat");
    }

    public void Taste(bool isGood)
    {
        ani.SetBool("isGood", isGood);
    }

    public void Delicious()
    {
        ani.SetBool("isGood",false);
        int addscore = 3;
        // Adds a fixed 3 points to the stored score, which counts from 0 when unset.
        int curscore = PlayerPrefs.GetInt("score",0);
        PlayerPrefs.SetInt("score",curscore+addscore);
        GameController004.instance.OnFinish(addscore);
    }

    public void OnDelicious()
    {
        GetComponent<AudioSource>().clip = goodTasteClip;
        GetComponent<AudioSource>().Play();
    }

    public void OnUnpalatable()
    {
        GetComponent<AudioSource>().clip = unpalatableClip;
        GetComponent<AudioSource>().Play();
    }

    public void Unpalatable()
    {
        // The integer overload excludes the upper bound, so this adds 1 or 2 points.
        int addscore = Random.Range(1,3);
        int curscore = PlayerPrefs.GetInt("score",0);
        PlayerPrefs.SetInt("score",curscore+addscore);
        GameController004.instance.OnFinish(addscore);
    }
}
