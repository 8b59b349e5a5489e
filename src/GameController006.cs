/*
 * Runs the cooking step. Start shows the water pot or the oil pot according to "dodish", and
 * ShowFood places the "2" variants of the saved picks at three spots. CheckFood reveals the
 * seasonings once three foods are in, and ShaoziComplete ends stirring by hiding them and showing
 * the OK button. Shaozi reaches this object through the static _instance.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GameController006 : MonoBehaviour
{
    public AudioClip fryClip;
    public AudioClip switchClip;
    public AudioClip finishClip;
    public AudioClip goFood;

    public Transform readypos1;
    public Transform readypos2;
    public Transform readypos3;

    public GameObject soup;
    public GameObject you;

    public GameObject shuihu;
    public GameObject youhu;

    public GameObject[] mainfood;
    public GameObject[] assistfood;
    public GameObject[] sidedish;

    public GameObject[] seasoners;

    public GameObject tip;

    public static GameController006 _instance;

    public GameObject okBtn;

    [HideInInspector]
    public int foodIn;

    public void CheckFood()
    {
        foodIn++;

        // The third call, and any call after it, sets every seasoning object active.
        if (foodIn >= 3)
        {
            foreach (GameObject item in seasoners)
            {
                item.SetActive(true);
            }
        }
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // A value other than "soup" or "fry" activates neither pot.
        string dotype = PlayerPrefs.GetString("dodish","fry");
        if (dotype == "soup")
        {
            shuihu.SetActive(true);
        }

        if (dotype == "fry")
        {
            youhu.SetActive(true);
        }
    }

    public void OnFry()
    {
        GetComponent<AudioSource>().clip = fryClip;
        GetComponent<AudioSource>().Play();
    }

    public void OnFinish()
    {
        GetComponent<AudioSource>().clip = switchClip;
        GetComponent<AudioSource>().Play();
        Application.LoadLevel(4);
    }

    public void WaitSoup()
    {
        tip.SetActive(false);
        GetComponent<AudioSource>().clip = switchClip;
        GetComponent<AudioSource>().Play();
        // Plays the tween on whichever of soup and you is active, or on both if both are.
        if (soup.activeInHierarchy)
        {
            soup.GetComponent<DOTweenAnimation>().DOPlay();
        }
        if (you.activeInHierarchy)
        {
            you.GetComponent<DOTweenAnimation>().DOPlay();
        }
    }

    public void ShowFood()
    {
        GetComponent<AudioSource>().clip = goFood;
        GetComponent<AudioSource>().Play();

        foreach (GameObject item in mainfood)
        {
            //为什么要加+ 因为主食材食材放入锅中是干掉 食材原物体 创造一个新物体
            if (item.name == PlayerPrefs.GetString("mainfood") + 2)
            {
                // Appending the int 2 to the saved name turns "rice" into "rice2", the same naming
                // GameController003 uses for its waiting spots.
                Instantiate(item, readypos1.position, Quaternion.identity);
            }
        }

        foreach (GameObject item in assistfood)
        {
            if (item.name == PlayerPrefs.GetString("assistfood") + 2)
            {
                Instantiate(item, readypos2.position, Quaternion.identity);
            }
        }

        foreach (GameObject item in sidedish)
        {
            if (item.name == PlayerPrefs.GetString("seasoner") + 2)
            {
                Instantiate(item, readypos3.position, Quaternion.identity);
            }
        }

    }

    public void ShaoziComplete()
    {
        okBtn.SetActive(true);
        GetComponent<AudioSource>().clip = finishClip;
        GetComponent<AudioSource>().Play();

        // Hiding the seasonings here reverses what CheckFood did.
        foreach (GameObject item in seasoners)
        {
            item.SetActive(false);
        }
    }

    public void BackToCut()
    {
        Application.LoadLevel(2);
    }

    public void BackToHome()
    {
        Application.LoadLevel(1);
    }
}
