/*
 * Waits one second after OnAniEnd is called, then loads scene 1; Start resets the saved "称号" value
 * to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class GameStart : MonoBehaviour
{
    public void OnAniEnd()
    {
        StartCoroutine("LoadGame");
    }

    IEnumerator LoadGame()
    {
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(1);
    }

    void Start()
    {
        PlayerPrefs.SetInt ("称号", 0);
    }
}
