/*
 * Makes a pig selectable. Pressing it tints its child sprites and saves which pig was chosen, and
 * releasing it restores the colours and hands the pet to GameController.
 */
using UnityEngine;

public class Pet : MonoBehaviour
{
    public Color selectColor;

    public void OnMouseDown()
    {
        SpriteRenderer[] renderers = transform.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer renderer in renderers)
        {
            // GetComponentsInChildren includes this object's own renderer, which is skipped so it
            // keeps its colour.
            if (renderer == GetComponent<SpriteRenderer>())
                continue;

            renderer.color = selectColor;
        }

        string gameObjectName = gameObject.name;

        // A name containing neither string leaves the saved "pet" value unchanged.
        if (gameObjectName.Contains("pigMeng"))
        {
            PlayerPrefs.SetInt("pet", 0);
        }

        if (gameObjectName.Contains("pigMei"))
        {
            PlayerPrefs.SetInt("pet", 1);
        }
    }

    void OnMouseUp()
    {
        SpriteRenderer[] renderers = transform.GetComponentsInChildren<SpriteRenderer>();

        foreach (SpriteRenderer renderer in renderers)
        {
            if (renderer == GetComponent<SpriteRenderer>())
                continue;
            //恢复
            renderer.color = Color.white;
        }

        GameController._instance.OnSelectPet(this);
        GetComponent<AudioSource>().Play();
    }
}
