/*
 * Runs the cutting step in three rounds (main food, side food and seasoning), tracked by foodturn.
 * Each round, TurnFood fills six dishes with clones of that round's prefabs. OnSelectFood saves
 * the picked board under a PlayerPrefs key and renames it to its prefab name, and OnCut spawns a
 * knife and briefly locks the board. ShowNextBtn and then NextFood discard the other clones, put
 * the pick's "2" variant on the next of three waiting spots and start the next round; after the
 * seasoning round the OK button appears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class GameController003 : MonoBehaviour
{
	//主食食材盒子
    public GameObject[] mainfood;

	//辅食食材盒子
    public GameObject[] assistfood;

	//调料食材盒子
    public GameObject[] seasoner;

	//展示显示食材的盒子
    public Transform[] dishs = new Transform[6];

    /// <summary>
    /// Holds the clones of the current round. Each TurnFood call overwrites it, so a board picked
    /// in an earlier round is no longer listed here.
    /// </summary>
    private GameObject[] allfood = new GameObject[6];

    public GameObject[] showFood;

    private GameObject selectfood;

    private AudioSource audio;
    public AudioClip cutClip;

    private FoodTurn foodturn;

    public GameObject knife;

    public static GameController003 _instance;

    public GameObject okBtn;

    public GameObject nextBtn;

    private GameObject knifeClone;

    public Transform pos1;
    public Transform pos2;
    public Transform pos3;

    /// <summary>
    /// Chooses which of pos1 to pos3 gets the next finished food. It counts up from 1, once per
    /// name match in NextFood.
    /// </summary>
    private int waitIndex = 1;

    public GameObject tip;

    void Awake() {
        _instance = this;
        audio = GetComponent<AudioSource>();
    }

    void Start() {
        TurnFood(mainfood);
    }

    /// <summary>
    /// Takes consecutive prefabs from a random start and wraps to 0, so with 4 prefabs and a start
    /// of 2 the dishes get 2, 3, 0, 1, 2, 3. foods must not be empty, and dishs must hold at least
    /// six entries.
    /// </summary>
    void TurnFood(GameObject[] foods) {
        int count = foods.Length;
        int startIndex = Random.Range(0,count);

        for(int i=0;i<allfood.Length;i++) {
            allfood[i] = Instantiate(foods[startIndex],dishs[i].position,Quaternion.identity) as GameObject;
            if(startIndex == count-1) {
                startIndex = 0;
            }
            else {
                startIndex++;
            }
         }
    }

    public void ShowNextBtn() {
        if(foodturn == FoodTurn.main) {
            selectfood.SetActive(false);
            nextBtn.SetActive(true);
        }
        else if(foodturn == FoodTurn.assist) {
            selectfood.SetActive(false);
            nextBtn.SetActive(true);
        }
        else if(foodturn == FoodTurn.seasoner) {
            selectfood.SetActive(false);
            NextFood();
        }
    }

    public void NextFood() {

        // Only the picked clone survives this loop; ShowNextBtn has already hidden it.
        foreach(GameObject item in allfood) {
            if(item != selectfood) {
                Destroy(item);
            }
        }

        foreach(GameObject go in showFood) {
            // The match depends on OnSelectFood having renamed the clone to its prefab name.
            if(go.name == selectfood.name+"2") {
                if(waitIndex == 1) {
                    GameObject g = Instantiate(go,pos1.position,Quaternion.identity) as GameObject;
                    g.GetComponent<BoxCollider2D>().enabled = false;
                    waitIndex ++;
                }else if (waitIndex == 2) {
                    GameObject g = Instantiate(go,pos2.position,Quaternion.identity) as GameObject;
                    g.GetComponent<BoxCollider2D>().enabled = false;
                    waitIndex++;
                }else if(waitIndex == 3) {
                    GameObject g = Instantiate(go,pos3.position,Quaternion.identity) as GameObject;
                    g.GetComponent<BoxCollider2D>().enabled = false;
                    waitIndex++;
                }
                
            }
        }

        if(foodturn == FoodTurn.main) {
            TurnFood(assistfood);
            foodturn = FoodTurn.assist;
        }
        else if(foodturn == FoodTurn.assist) {
            TurnFood(seasoner);
            foodturn = FoodTurn.seasoner;
        }
        else if(foodturn == FoodTurn.seasoner) {
            okBtn.SetActive(true);
        }
    }

    public void OnCut(Transform pos) {

        // A touchStep of 1 marks the first cut on this board; from then on the other boards stop
        // taking clicks.
        if(selectfood.GetComponent<CuttingBoard>().touchStep ==1) {
            foreach(GameObject item in allfood) {
                if(item != selectfood) {
                    item.GetComponent<BoxCollider2D>().enabled = false;
                }
            }
        }

        selectfood.GetComponent<BoxCollider2D>().enabled = false; 
        // Only one knife exists at a time, because the previous clone is destroyed before this one
        // is made.
        Destroy(knifeClone);
        audio.clip = cutClip;
        audio.Play();
        knifeClone = Instantiate(knife,pos.position,Quaternion.identity) as GameObject;

        // The board stays unclickable for the 0.5 seconds that StopMove waits, which spaces out
        // the cuts.
        StartCoroutine("StopMove",selectfood);

    }

    IEnumerator StopMove(GameObject food) {
        yield return new WaitForSeconds(0.5f);
        food.GetComponent<BoxCollider2D>().enabled = true;
        // Stops the knife where it is once the half second has passed.
        knifeClone.GetComponent<Rigidbody2D>().gravityScale = 0;
        knifeClone.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    public void OnSelectFood(GameObject food) {

        // Undoes the previous selection: rewinds its tween, makes it clickable again, resets its
        // cut count and scales it back to CuttingBoard.current over one second.
        foreach(GameObject item in allfood) {
            if(item == selectfood) {
                item.GetComponent<DOTweenAnimation>().DORewind();
                item.GetComponent<BoxCollider2D>().enabled = true;
                item.GetComponent<CuttingBoard>().touchStep = 0;
                Vector3 v3 = item.GetComponent<CuttingBoard>().current;
                item.transform.DOScale(v3,1);
            }
        }

        selectfood = food;

        foreach(GameObject item in mainfood) {
            // Clones carry the "(Clone)" suffix until the rename below, so a board picked again
            // matches under the prefab's own name and is saved like a first pick.
            if(item.name+"(Clone)" == food.name || item.name == food.name) {
                // The prefab name is saved rather than the clone name, so the cooking scene can
                // look up the prefab's "2" variant.
                PlayerPrefs.SetString("mainfood",item.name);
                selectfood.name = item.name;
                return;
            }
        }

        foreach(GameObject item in assistfood) {
            if(item.name+"(Clone)" == food.name || item.name == food.name) {
                PlayerPrefs.SetString("assistfood",item.name);
                selectfood.name = item.name;
                return;
            }
        }

         foreach(GameObject item in seasoner) {
            if(item.name+"(Clone)" == food.name || item.name == food.name) {
                PlayerPrefs.SetString("seasoner",item.name);
                selectfood.name = item.name;
                return;
            }
        }

        // A food found in none of the three lists stays selected but is neither saved nor renamed.
        return;
    }

    /// <summary>
    /// Scene indices follow the build order: 3 is loaded to cook and 1 to return home.
    /// </summary>
    public void ToFryScene() {
        Application.LoadLevel(3);
    }

    public void BackToHome() {
        Application.LoadLevel(1);
    }

}
