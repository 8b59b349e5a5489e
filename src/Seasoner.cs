/*
 * Plays a seasoning's move and rotate tweens when it is clicked. OnPlay tags each
 * DOTweenAnimation's tween with an id based on its type, and OnMouseDown plays the tweens by those
 * ids. OnPlay must therefore run before the first click.
 */
using DG.Tweening;
using DG.Tweening.Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Seasoner : MonoBehaviour
{
    private bool hasPause;
    /// <summary>
    /// Holds every DOTweenAnimation on this object, in component order; dotweens[0] is the one
    /// rewound on the first click.
    /// </summary>
    private DOTweenAnimation[] dotweens;

    public BoxCollider2D[] others;

    void Awake()
    {
        dotweens = GetComponents<DOTweenAnimation>();
    }

    void Start()
    {
    }

    void OnEnable()
    {
        
    }

    IEnumerator WaitSomeTime()
    {
        yield return new WaitForSeconds(0.05f);
    }

    public void OnPlay()
    {
        StartCoroutine("WaitSomeTime");

        foreach(DOTweenAnimation item in dotweens) {
            if (item.animationType == DOTweenAnimationType.Move)
            {
                item.tween.id = "move";
            }
            else if (item.animationType == DOTweenAnimationType.Rotate)
            {
                item.tween.id = "rotate";
            }
            else if (item.animationType == DOTweenAnimationType.Scale)
            {
                item.tween.id = "scale";
            }
        }
    }

    void OnMouseDown()
    {
        // Only the first click rewinds dotweens[0]; later clicks play the tweens on from where
        // they are.
        if (!hasPause)
        {
            dotweens[0].DORewind();
            hasPause = true;
        }
        foreach (DOTweenAnimation item in dotweens)
        {
            if (item.animationType == DOTweenAnimationType.Move)
            {
                item.DOPlayById("move");
            }

            if (item.animationType == DOTweenAnimationType.Rotate)
            {
                item.DOPlayById("rotate");
            }
        }
    }
}
