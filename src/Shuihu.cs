/*
 * Plays this object's DOTweenAnimation when it is clicked.
 */
using UnityEngine;

public class Shuihu : MonoBehaviour
{

    void OnMouseDown()
    {
        GetComponent<DG.Tweening.DOTweenAnimation>().DOPlay();
    }
}
