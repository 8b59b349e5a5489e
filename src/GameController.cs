/*
 * Runs the opening scene: picking a pet swaps the selection view for the kitchen view, and two
 * buttons store the chosen pot under the "dodish" key. Other buttons pause, toggle the
 * AudioSource, quit or load scene 2. Pet.OnMouseUp reaches this object through the static
 * _instance set in Awake.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GameController : MonoBehaviour
{
    public static GameController _instance;
    AudioSource audioSource;

    public GameObject pigMeng;
    public GameObject pigMei;           //汤妹

    public GameObject fry;          //超锅
    public GameObject soup;           //汤锅

    public GameObject title;            //封面

    public GameObject[] dies;

    public Transform pos;           //猪出现的位置点
    public Transform posdie;

    public GameObject[] sideDesk;     //背景

    public GameObject midDesk;      //背景

    void Awake()
    {
        _instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Both pig choices are hidden before the chosen one is reactivated, so petgo ends up as the
    /// only visible pet, moved to pos. Every entry in dies is hidden first, and then only dies[0]
    /// is moved to posdie and shown.
    /// </summary>
    public void OnSelectPet(Pet petgo)
    {
        foreach (var item in dies)
        {
            item.SetActive(false);
        }

        foreach (var item in sideDesk)
        {
            item.SetActive(false);
        }

        midDesk.SetActive(true);

        title.SetActive(false);
        fry.SetActive(true);
        soup.SetActive(true);
        pigMei.SetActive(false);

        pigMeng.SetActive(false);

        petgo.gameObject.SetActive(true);
        petgo.gameObject.transform.position = pos.position;

        dies[0].transform.position = posdie.position;
        dies[0].SetActive(true);
    }

    public void OnCloseBtnClick()
    {
        //退出 
        Application.Quit();
    }

    public void OnMusicBtnClick()
    {
        audioSource.enabled = false;
    }

    public void OnPopupOpen()
    {
        // With the time scale at zero, mouse events still reach colliders, so the pigs' colliders
        // are switched off as well.
        Time.timeScale = 0;

        //猪不可点击
        pigMeng.GetComponent<BoxCollider2D>().enabled = false;
        pigMei.GetComponent<BoxCollider2D>().enabled = false;
    }

    public void OnPopopClose()
    {
        Time.timeScale = 1;

        //猪可以点击
        pigMeng.GetComponent<BoxCollider2D>().enabled = true;
        pigMei.GetComponent<BoxCollider2D>().enabled = true;
    }

    public void OnMusicCloseBtnClick()
    {
        audioSource.enabled = true;
    }

    public void CuttingScene()
    {
        Application.LoadLevel(2);
    }

    public void TakeFry()
    {
        // Guozi, Tool and GameController006 read this back as "dodish", and each falls back to
        // "fry" when it is unset.
        PlayerPrefs.SetString("dodish", "fry");
    }

    public void TakeSoup()
    {
        PlayerPrefs.SetString("dodish", "soup");
    }
}
