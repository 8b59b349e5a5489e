/*
 * Drives the cooking scene (3) and the eating scene (4) through Round's Load and Do, then checks
 * objects, transforms, sounds, animator flags and saved values. Load with a scene above 2 saves
 * the picks rou, qingcai and cong first, so those are the only foods these tests expect to see.
 * The dish key chooses between the soup tools and the fry tools. Round's constructor clears saved
 * values before each test, so a test that needs a pet or a score sets it before Load.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 9 to 17: the cooking and eating scenes, through the player's scenes and commands.</summary>
public class CookingTests : Round
{
    /// <summary>
    /// Reads a named bool parameter of the pet's Animator, so tests can see whether the mouth is
    /// open or eating.
    /// </summary>
    static bool Mouth(GameObject pig, string parameter) => pig.GetComponent<Animator>().GetBool(parameter);

    [Fact]
    public void Job09_PotAndToolFollowTheDish_FryWhenUnset()
    {
        Load(3, "soup");
        Do("send Tool AriseTool");
        Assert.NotNull(Find("shuihu"));
        Assert.NotNull(Find("tangguo"));
        Assert.NotNull(Find("shaozi"));
        // The chain is null only when none of the three fry tools is found.
        Assert.Null(Find("youhu") ?? Find("chaoguo") ?? Find("chanzi"));
        // Load writes the dish key only when one is passed, so the soup value from the first load
        // must be removed to test the unset case. The test expects that case to fall back to the
        // fry tools.
        PlayerPrefs.values.Remove("dodish");
        Load(3);
        Do("send Tool AriseTool");
        Assert.NotNull(Find("youhu"));
        Assert.NotNull(Find("chaoguo"));
        Assert.NotNull(Find("chanzi"));
        Assert.Null(Find("shuihu") ?? Find("tangguo") ?? Find("shaozi"));
    }

    [Fact]
    public void Job10_IngredientsBroughtOutAndTappedIntoThePot_SeasoningsAfterThree()
    {
        Load(3, "soup");
        var gc = GameController006._instance;
        Do("send GameController006 ShowFood");
        Assert.Equal("goFood", Clip("GameController006"));
        Assert.Equal(gc.readypos1.position.x, Find("rou2(Clone)").transform.position.x);
        Assert.Equal(gc.readypos2.position.x, Find("qingcai2(Clone)").transform.position.x);
        Assert.Equal(gc.readypos3.position.x, Find("cong2(Clone)").transform.position.x);
        // yu was not among the picks Load saved, so no ready copy of it should appear.
        Assert.Null(Find("yu2(Clone)"));
        Do("click rou2(Clone)", "wait 1.1");
        var piece = Find("piece1");
        Assert.Null(piece.transform.parent);
        Assert.Equal("rouPiece", piece.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(piece.GetComponent<BoxCollider2D>().isTrigger);
        Assert.InRange(piece.GetComponent<Rigidbody2D>().velocity.y, -30, -5);
        // The tapped food stays at its ready spot; only a falling piece is made.
        Assert.Equal(gc.readypos1.position.x, Find("rou2(Clone)").transform.position.x);
        Do("click rou2(Clone)", "wait 1.1", "click qingcai2(Clone)", "wait 1.1");
        // Three taps on two foods give 2, so the repeated tap on rou is expected not to count
        // again.
        Assert.Equal(2, gc.foodIn);
        Assert.Null(Find("yan"));
        Do("click cong2(Clone)", "wait 1.1");
        // The third distinct food brings out the seasonings.
        Assert.NotNull(Find("yan"));
        Assert.NotNull(Find("jiangyou"));
    }

    [Fact]
    public void Job11_ShakeASeasoning_OnceItsAnimationEventSetTheIds()
    {
        Load(3, "soup");
        // Three CheckFood messages count three foods in, which brings out the seasonings as in
        // Job10.
        Do("send GameController006 CheckFood", "send GameController006 CheckFood", "send GameController006 CheckFood");
        var yan = Find("yan").transform;
        var start = yan.position;
        Do("click yan", "wait 0.6");
        // Before the OnPlay animation event, a tap leaves the seasoning where it was.
        Assert.Equal(start.x, yan.position.x);
        Do("send yan OnPlay", "click yan", "wait 0.6");
        Assert.Equal(0.5f, yan.position.x);
        Assert.Equal(120f, yan.rotation.eulerAngles.z);
    }

    [Fact]
    public void Job12_PourTheWater_TipTheKettle_FrySound()
    {
        Load(3, "soup");
        Do("send GameController006 WaitSoup", "wait 1.1");
        Assert.Null(Find("tip"));
        Assert.Equal("switch", Clip("GameController006"));
        // For soup, the soup fill grows to 1.5 high while the oil fill stays at 1; the fry load
        // below expects the oil to grow instead.
        Assert.Equal(1.5f, Find("soup").transform.localScale.y);
        Assert.Equal(1f, GameController006._instance.you.transform.localScale.y);
        Do("click shuihu", "wait 1.1");
        // Tapping the kettle tips it to 60 degrees.
        Assert.Equal(60f, Find("shuihu").transform.rotation.eulerAngles.z);
        Do("send GameController006 OnFry");
        Assert.Equal("fry", Clip("GameController006"));
        Load(3, "fry");
        Do("send GameController006 WaitSoup", "wait 1.1");
        Assert.Equal(1.5f, Find("you").transform.localScale.y);
    }

    [Fact]
    public void Job13_StirUntilDone_Flash_Ok()
    {
        Load(3, "soup");
        var gc = GameController006._instance;
        Do("send GameController006 CheckFood", "send GameController006 CheckFood", "send GameController006 CheckFood");
        // Two taps on the spoon are expected to set it at local x 4 before stirring.
        Do("send Tool AriseTool", "click shaozi", "click shaozi");
        var spoon = Find("shaozi").transform;
        Assert.Equal(4f, spoon.localPosition.x);
        // each stir follows the pointer, moved 3 to the right and kept in the bounds, for one second
        var stirs = new[] { (-4f, 0.5f, -1f, 0.5f), (9f, 9f, 2f, 1f), (-9f, -9f, -1.5f, -1f), (-4f, 0.5f, -1f, 0.5f) };
        for (int i = 0; i < stirs.Length; i++)
        {
            var (x, y, toX, toY) = stirs[i];
            // Each later stir needs the tool raised again first.
            if (i > 0) Do("send Tool AriseTool");
            // Dragging for 1.1 s outlasts the one-second stir, so the spoon does not follow the
            // later drag to 0 0 and stays at the clamped target. Worked: -4 + 3 = -1; 9 + 3 = 12
            // clamps to 2 and 9 to 1; -9 + 3 = -6 clamps to -1.5 and -9 to -1.
            Do(FormattableString.Invariant($"drag shaozi {x} {y} 1.1"), "drag shaozi 0 0");
            Assert.Equal(new Vector3(toX, toY, 0), spoon.localPosition);
        }
        // After four stirs the dish is not yet done: the tip is gone and wuqi is detached, but
        // there is no ok button and the seasoning remains.
        Assert.Null(Find("tip"));
        Assert.Null(Find("wuqi").transform.parent);
        Assert.False(gc.okBtn.activeSelf);
        Assert.NotNull(Find("yan"));
        // The fifth stir finishes the dish: ok button, finish sound, seasoning removed, spoon
        // locked and a flash shown.
        Do("send Tool AriseTool", "drag shaozi 0 0 1.1");
        Assert.True(gc.okBtn.activeSelf);
        Assert.Equal("finish", Clip("GameController006"));
        Assert.Null(Find("yan"));
        Assert.False(Find("shaozi").GetComponent<BoxCollider2D>().enabled);
        Assert.NotNull(Find("shanguang"));
        // The flash is expected to be gone within 1.1 s.
        Do("wait 1.1");
        Assert.Null(Find("shanguang"));
    }

    [Fact]
    public void Job14_OnToEating_BackToCuttingOrHome()
    {
        Load(3);
        // Each message leaves the cooking scene, and the controller found names the scene reached:
        // 004 for eating, 003 for cutting, the plain one for home. Load(3) before each message
        // gives a fresh scene to leave from.
        Do("send GameController006 OnFinish");
        Assert.NotNull(Find("GameController004"));
        Load(3);
        Do("send GameController006 BackToCut");
        Assert.NotNull(Find("GameController003"));
        Load(3);
        Do("send GameController006 BackToHome");
        Assert.NotNull(Find("GameController"));
    }

    [Fact]
    public void Job15_PlateFilledWithTheChosenFoods_ChosenPetShown()
    {
        // Pet 1 is shown as pigMei, matching what Job02 saves.
        PlayerPrefs.SetInt("pet", 1);
        Load(4);
        // Each of the six plate slots must carry one of the three picked sprites.
        var sprites = Enumerable.Range(0, 6).Select(i => Find("food" + i).GetComponent<SpriteRenderer>().sprite.name);
        Assert.All(sprites, name => Assert.Contains(name, new[] { "rou", "qingcai", "cong" }));
        Assert.Equal("shui", Find("shui").GetComponent<SpriteRenderer>().sprite.name);
        Assert.NotNull(Find("pigMei"));
        Assert.Null(Find("pigMeng"));
    }

    [Fact]
    public void Job16_DragThePlateToTheMouth_PetEatsAndJudges()
    {
        Load(4);
        var pig = Find("pigMeng");
        var plate = Find("Dish");
        // Dragging toward 9 9 leaves the plate at 3.5, 2, the limit of its movement.
        Do("down Dish", "drag Dish 9 9");
        Assert.Null(Find("tip"));
        Assert.Equal("pick", Clip("Dish"));
        Assert.Equal(3.5f, plate.transform.position.x);
        Assert.Equal(2f, plate.transform.position.y);
        // Near the mouth, at 0.5, -1, the pet opens its mouth.
        Do("drag Dish 0.5 -1");
        Assert.True(Mouth(pig, "openmouth"));
        // Released away from the mouth, the plate is not eaten: the mouth closes and the food
        // remains.
        Do("drag Dish 3 -1", "up Dish");
        Assert.False(Mouth(pig, "openmouth"));
        Assert.NotNull(Find("food0"));
        // Released at the mouth, the pet eats, the isGood key is set, and the plate and its food
        // are hidden.
        Do("drag Dish 0.5 -1", "up Dish");
        Assert.True(Mouth(pig, "eat"));
        Assert.False(Mouth(pig, "openmouth"));
        Assert.Contains("isGood", pig.GetComponent<Animator>().bools.Keys);
        Assert.False(plate.activeSelf);
        Assert.False(plate.transform.Find("food0").gameObject.activeSelf);
        // With the tip forced on, pressing and dragging the eaten plate is expected to leave the
        // tip shown and the mouth closed.
        var tip = plate.GetComponent<Dish>().tip;
        tip.SetActive(true);
        plate.SendMessage("OnMouseDown");
        plate.SendMessage("OnMouseDrag");
        Assert.True(tip.activeSelf);
        Assert.False(Mouth(pig, "openmouth"));
    }

    [Fact]
    public void Job17_VerdictAddsTheScore_ResultShows()
    {
        // Starting from 4, a good verdict is expected to add 3 (giving 7), clear isGood and light
        // every star.
        PlayerPrefs.SetInt("score", 4);
        Load(4);
        var gc = GameController004.instance;
        Find("pigMeng").GetComponent<Animator>().SetBool("isGood", true);
        Do("send pigMeng Delicious");
        Assert.Equal(7, PlayerPrefs.GetInt("score"));
        Assert.False(Find("pigMeng").GetComponent<Animator>().GetBool("isGood"));
        Assert.All(gc.stars, star => Assert.True(star.activeSelf));
        Assert.Equal("7", gc.scoreText.text);
        Do("send pigMeng OnDelicious");
        Assert.Equal("yummy", Clip("pigMeng"));
        // A bad verdict adds 1 or 2, and the lit stars match the amount added; for example, 2
        // gives a score of 9 and two stars.
        Do("send pigMeng Unpalatable", "send pigMeng OnUnpalatable");
        int added = PlayerPrefs.GetInt("score") - 7;
        Assert.InRange(added, 1, 2);
        Assert.Equal(added, gc.stars.Count(star => star.activeSelf));
        Assert.Equal((7 + added).ToString(), gc.scoreText.text);
        Assert.Equal("yuck", Clip("pigMeng"));
    }
}
