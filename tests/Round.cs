using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the job tests share: a fresh start, the player's commands and the scenes' picks.</summary>
public abstract class Round
{
    protected Round()
    {
        Scenes.Register();
        PlayerPrefs.values.Clear();
        Time.timeScale = 1;
    }

    protected static void Do(params string[] lines) { foreach (var line in lines) Program.Do(line); }
    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static GameObject[] Roots(string name) => Engine.roots.Where(o => o.name == name && o.activeSelf).ToArray();
    protected static bool Collider(GameObject go) => go.GetComponent<BoxCollider2D>().enabled;
    protected static string Clip(string name) => Find(name).GetComponent<AudioSource>() is var a && a.isPlaying ? a.clip.name : null;

    /// <summary>Loads a scene, after cutting with rou, qingcai and cong picked, and the dish when given.</summary>
    protected static void Load(int scene, string dodish = null)
    {
        if (dodish != null) PlayerPrefs.SetString("dodish", dodish);
        if (scene > 2)
        {
            PlayerPrefs.SetString("mainfood", "rou");
            PlayerPrefs.SetString("assistfood", "qingcai");
            PlayerPrefs.SetString("seasoner", "cong");
        }
        SceneManager.LoadScene(scene);
    }
}
