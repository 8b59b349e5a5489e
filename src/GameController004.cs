using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Eating scene. Dish hides the emptied plate through OnEat, and PetEat shows the round's stars
/// and the total score through OnFinish once it has added the score.
/// </summary>
public class GameController004 : MonoBehaviour
{
    public static GameController004 instance;

    //盘子
    public GameObject plate;

    //星星
    public GameObject[] stars;

    //总分
    public Text scoreText;

    void Awake()
    {
        instance = this;
    }

    public void OnEat()
    {
        plate.SetActive(false);
    }

    /// <summary>
    /// Shows addscore stars, the others hidden, and the total from PlayerPrefs "score".
    /// </summary>
    public void OnFinish(int addscore)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < addscore);
        }
        scoreText.text = PlayerPrefs.GetInt("score", 0).ToString();
    }
}
