/*
 * Walks the splash, home and cutting scenes (0 to 2) through the shared Load, Do and Find helpers.
 * Each test checks saved picks, colliders, positions, sounds and which scene a message leads to.
 * The cutting scene shows one board of each pair, so tests use whichever is present. Waits are set
 * just past the intervals the tests expect, such as 1.1 s for a board to stand and 2.1 s for a
 * turn to end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job, through the player's scenes and commands; randomness stays in.</summary>
public class JobTests : Round
{
    /// <summary>Picks the first board of the turn, waits for it to stand, cuts it three times and waits for the end of the turn.</summary>
    static string CutTurn(params string[] foods)
    {
        // Find returns null for an absent board, so this takes the member of the pair the scene
        // shows; First throws if neither is present.
        var food = foods.First(f => Find(f + "(Clone)") != null);
        // The first click picks the board, whose collider comes back within 1.1 s. Cuts are 0.6 s
        // apart, and the final 2.1 s covers the two seconds Job06 measures from the third cut to
        // the next button.
        Do($"click {food}(Clone)", "wait 1.1", $"click {food}", "wait 0.6", $"click {food}", "wait 0.6", $"click {food}", "wait 2.1");
        return food;
    }

    [Fact]
    public void Job01_Splash_LoadsHomeOneSecondAfterTheAnimation()
    {
        // Setting a nonzero value before the load shows the splash resetting this key to 0.
        PlayerPrefs.SetInt("称号", 5);
        Load(0);
        Assert.Equal(0, PlayerPrefs.GetInt("称号", -1));
        // 0.9 s after OnAniEnd the splash is still there; 0.2 s later, 1.1 s in all, home has
        // loaded.
        Do("send GameStart OnAniEnd", "wait 0.9");
        Assert.NotNull(Find("GameStart"));
        Do("wait 0.2");
        Assert.Null(Find("GameStart"));
        Assert.NotNull(Find("GameController"));
    }

    [Fact]
    public void Job02_PickAPet_SavesItTintsWhilePressedAndShowsOnlyIt()
    {
        Load(1);
        Do("click pigMeng");
        // Clicking pigMeng saves 0 and hides the other pet.
        Assert.Equal(0, PlayerPrefs.GetInt("pet", -1));
        Assert.Null(Find("pigMei"));
        Load(1);
        var clothes = Find("pigMeiClothes").GetComponent<SpriteRenderer>();
        Do("down pigMei");
        Assert.Equal(1, PlayerPrefs.GetInt("pet", -1));
        // While pressed, only the clothes are tinted (green 0.8); the body stays at 1.
        Assert.Equal(0.8f, clothes.color.g);
        Assert.Equal(1f, Find("pigMei").GetComponent<SpriteRenderer>().color.g);
        Do("up pigMei");
        Assert.Equal(1f, clothes.color.g);
        Assert.Equal(Find("pos").transform.position.x, Find("pigMei").transform.position.x);
        Assert.Equal("oink", Clip("pigMei"));
        // The chosen pet moves to pos. The soup and fry choices, midDesk and die1 appear, while
        // pigMeng, title, sideDesk1 and die2 go.
        Assert.All(new[] { "fry", "soup", "midDesk", "die1" }, name => Assert.NotNull(Find(name)));
        Assert.All(new[] { "pigMeng", "title", "sideDesk1", "die2" }, name => Assert.Null(Find(name)));
        Assert.Equal(Find("posdie").transform.position.x, Find("die1").transform.position.x);
    }

    [Fact]
    public void Job03_FryOrSoup_ThenCutting()
    {
        Load(1);
        Do("send GameController TakeFry");
        Assert.Equal("fry", PlayerPrefs.GetString("dodish"));
        Do("send GameController TakeSoup", "send GameController CuttingScene");
        Assert.Equal("soup", PlayerPrefs.GetString("dodish"));
        // There are six active boards in all, three of them rou.
        Assert.Equal(6, Roots("rou(Clone)").Length + Roots("yu(Clone)").Length);
        Assert.Equal(3, Roots("rou(Clone)").Length);
    }

    [Fact]
    public void Job04_Popup_PausesAndLocksThePigsUntilClosed()
    {
        Load(1);
        Do("send GameController OnPopupOpen", "click pigMei");
        // With the popup open, time stops and both pets' colliders are off, so the click saves no
        // pet and the default -1 is read.
        Assert.Equal(0, Time.timeScale);
        Assert.False(Collider(Find("pigMeng")) || Collider(Find("pigMei")));
        Assert.Equal(-1, PlayerPrefs.GetInt("pet", -1));
        Do("send GameController OnPopopClose");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Collider(Find("pigMeng")) && Collider(Find("pigMei")));
    }

    [Fact]
    public void Job05_MusicOffAndOn_ThenQuit()
    {
        Load(1);
        Assert.Equal("music", Clip("GameController"));
        Do("send GameController OnMusicBtnClick");
        // Clip returns null when the source is not playing, which shows the music is off.
        Assert.Null(Clip("GameController"));
        Do("send GameController OnMusicCloseBtnClick");
        Assert.Equal("music", Clip("GameController"));
        bool quit = false;
        Action onQuit = () => quit = true;
        // The handler is removed right after the message so it does not outlive this test.
        Application.quitting += onQuit;
        Do("send GameController OnCloseBtnClick");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void Job06_PickABoard_ThreeCuts_NextButtonTwoSecondsLater()
    {
        Load(2);
        var food = Find("rou(Clone)") != null ? "rou" : "yu";
        var board = Find(food + "(Clone)");
        // At 0.5 s the chosen board is still rising, with its collider off and no tip. By 1.1 s it
        // stands at y 0.5, scale 1, with the tip shown.
        Do($"click {food}(Clone)", "wait 0.5");
        Assert.Equal(food, PlayerPrefs.GetString("mainfood"));
        Assert.False(Collider(board));
        Assert.Null(Find("tip"));
        Do("wait 0.6");
        Assert.True(Collider(board));
        Assert.NotNull(Find("tip"));
        Assert.Equal(0.5f, board.transform.position.y);
        Assert.Equal(1f, board.transform.localScale.x);
        Do($"click {food}");
        var slice = board.transform.Find("dish4");
        Assert.Null(Find("tip"));
        Assert.False(Collider(board));
        Assert.Equal("cut", Clip("GameController003"));
        var body = slice.GetComponent<Rigidbody2D>();
        // Each cut throws the slice sideways at a speed between 15 and 29, with no gravity.
        Assert.InRange(body.velocity.x, 15, 29);
        Assert.Equal((0f, 1f, 1f), (body.gravityScale, body.drag, body.angularDrag));
        Assert.NotNull(slice.GetComponent<BoxCollider2D>());
        // During a cut, every board's collider is off.
        Assert.All(Engine.roots.Where(o => o.name.EndsWith("(Clone)") && o.GetComponent<CuttingBoard>() != null), o => Assert.False(Collider(o)));
        Do("wait 0.6", $"click {food}", "wait 0.6", $"click {food}", "wait 0.6");
        Assert.Single(Roots("knife(Clone)"));
        Assert.Equal(new[] { 1, 2, 3 }.Select(i => food + "Slice" + i), new[] { "dish4", "dish3", "dish2" }.Select(d => board.transform.Find(d).GetComponent<SpriteRenderer>().sprite.name));
        var knife = Find("knife(Clone)");
        // A fourth click must not start another cut, so the knife stays the same object. Counting
        // from the third cut, 0.6 + 1.2 = 1.8 s shows no next button, and 2.0 s does.
        Do($"click {food}", "wait 1.2");
        Assert.Same(knife, Find("knife(Clone)"));
        Assert.Equal(0, knife.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Null(Find("nextBtn"));
        Do("wait 0.2");
        Assert.NotNull(Find("nextBtn"));
        Assert.False(board.activeSelf);
    }

    [Fact]
    public void Job07_ThreeTurns_PicksShown_OkThenCookingOrHome()
    {
        Load(2);
        Do("send GameController003 BackToHome");
        Assert.NotNull(Find("GameController"));
        Load(2);
        var gc = GameController003._instance;
        var picks = new List<string>();
        foreach (var foods in new[] { new[] { "rou", "yu" }, new[] { "qingcai", "tudou" }, new[] { "cong", "jiang" } })
        {
            picks.Add(CutTurn(foods));
            Assert.Null(Find(picks.Last()));
            // Only the first two turns show the next button; the third ends the cutting.
            Assert.Equal(picks.Count < 3, gc.nextBtn.activeSelf);
            if (picks.Count == 3) break;
            gc.nextBtn.SetActive(false); // hidden again, so that each turn is seen to show it or not
            Do("send GameController003 NextFood");
            // NextFood clears both boards of the finished turn.
            Assert.Empty(foods.SelectMany(food => Roots(food + "(Clone)")));
        }
        Assert.True(gc.okBtn.activeSelf);
        // Picks are saved in turn order to the three keys.
        Assert.Equal(picks, new[] { PlayerPrefs.GetString("mainfood"), PlayerPrefs.GetString("assistfood"), PlayerPrefs.GetString("seasoner") });
        var spots = new[] { gc.pos1, gc.pos2, gc.pos3 };
        for (int i = 0; i < 3; i++)
        {
            // Each pick is shown as its 2 copy at its own spot, and it is not clickable.
            var shown = Find(picks[i] + "2(Clone)");
            Assert.Equal(spots[i].position.x, shown.transform.position.x);
            Assert.False(Collider(shown));
        }
        Do("send GameController003 ToFryScene");
        Assert.NotNull(Find("GameController006"));
    }

    [Fact]
    public void Job08_ChangeThePickBeforeCutting()
    {
        Load(2);
        var a = Find("rou(Clone)") != null ? "rou" : "yu";
        var b = a == "rou" ? "yu" : "rou";
        var boardA = Find(a + "(Clone)");
        var slot = boardA.transform.position;
        // Clicking b while a is rising switches the pick. a returns to its slot height and stays
        // clickable, then shrinks to 0.5 by 1.1 s. Picking a again raises it to y 0.5.
        Do($"click {a}(Clone)", "wait 0.5", $"click {b}(Clone)");
        Assert.Equal(b, PlayerPrefs.GetString("mainfood"));
        Assert.Equal(slot.y, boardA.transform.position.y);
        Assert.True(Collider(boardA));
        Do("wait 1.1");
        Assert.Equal(0.5f, boardA.transform.localScale.x);
        Do($"click {a}", "wait 1.1");
        Assert.Equal(a, PlayerPrefs.GetString("mainfood"));
        Assert.Equal(0.5f, boardA.transform.position.y);
    }
}
