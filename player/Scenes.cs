// The Unity player's part: scenes 0 to 4 built in code, as the editor's scenes would hold them,
// with only the objects and fields that the scripts use. Prefabs hang under an inactive "prefabs"
// object, out of the scene, as the editor keeps them among its assets.
using System;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The order of these names sets every index built from them. In showFood, for example, mains
    /// take slots 0 and 1, assists take 2 and 3, and seasons take 4 and 5.
    /// </summary>
    static readonly string[] mains = { "rou", "yu" }, assists = { "qingcai", "tudou" }, seasons = { "cong", "jiang" };

    /// <summary>Registers the five builders; each says "scene N" when it loads.</summary>
    public static void Register()
    {
        // The position in this array is the build index, so Splash is scene 0 and Eating is scene
        // 4.
        Action[] builds = { Splash, Home, Cutting, Cooking, Eating };
        for (int i = 0; i < builds.Length; i++)
        {
            // Each builder captures its own copy of the index. Capturing i would leave every
            // builder holding 5 after the loop, and builds[5] is out of range.
            int index = i;
            SceneManager.builders[index] = () => { Console.WriteLine("scene " + index); builds[index](); };
        }
    }

    /// <summary>
    /// The parent is set before localPosition so that x and y end up relative to the parent. The
    /// position is left alone afterwards, because the parent setter keeps world position.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        // While a scene is loading, activating an object wakes nothing. Engine.Load wakes the
        // roots once the build is done.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The sprite takes the object's own name, which is what the show command prints after
    /// "sprite".
    /// </summary>
    static GameObject Art(string name, float x = 0, float y = 0, Transform parent = null, bool active = true)
    {
        var go = Make(name, x, y, parent, active);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        return go;
    }

    /// <summary>
    /// The set action runs right after AddComponent. During a load, Awake waits until the build is
    /// finished, so fields set here are already in place when Awake runs.
    /// </summary>
    static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new()
    {
        var component = go.AddComponent<T>();
        set?.Invoke(component);
        return component;
    }

    static DOTweenAnimation Tween(GameObject go, DOTweenAnimationType type, float x, float y, float z, float duration = 1) =>
        Add<DOTweenAnimation>(go, t => { t.animationType = type; t.endValue = new Vector3(x, y, z); t.duration = duration; });

    /// <summary>
    /// Everything under this inactive root stays out of GameObject.Find and out of the frame loop,
    /// and is never woken until it is instantiated.
    /// </summary>
    static Transform Holder() => Make("prefabs", active: false).transform;

    static void Splash() => Add<GameStart>(Make("GameStart"));

    static void Home()
    {
        var gc = Add<GameController>(Make("GameController"));
        // Play is called during the build, so the music counts as playing as soon as the scene is
        // shown.
        Add<AudioSource>(gc.gameObject, a => { a.clip = new AudioClip("music"); a.Play(); });
        gc.pigMeng = Pig("pigMeng", -2);
        gc.pigMei = Pig("pigMei", 2);
        gc.title = Art("title", 0, 3);
        gc.fry = Art("fry", -2, -3, active: false);
        gc.soup = Art("soup", 2, -3, active: false);
        gc.midDesk = Art("midDesk", 0, -2, active: false);
        gc.sideDesk = new[] { Art("sideDesk1", -4, -2), Art("sideDesk2", 4, -2) };
        gc.dies = new[] { Art("die1", -4, -3), Art("die2", 4, -3) };
        gc.pos = Make("pos", 0, 0).transform;
        gc.posdie = Make("posdie", 0, -3).transform;
    }

    static GameObject Pig(string name, float x)
    {
        var pig = Art(name, x, 0);
        // The clothes child is at local (0, 0), so it follows its pig. The collider lets the
        // pointer commands reach the pig.
        Add<Pet>(pig, p => p.selectColor = new Color(1, 0.8f, 0.8f, 1));
        Art(name + "Clothes", 0, 0, pig.transform);
        Add<BoxCollider2D>(pig);
        Add<AudioSource>(pig, a => a.clip = new AudioClip("oink"));
        return pig;
    }

    static void Cutting()
    {
        var gc = Add<GameController003>(Make("GameController003"));
        Add<AudioSource>(gc.gameObject);
        gc.cutClip = new AudioClip("cut");
        // This makes six dishes along y = -3 at x = -5 + 2i: -5, -3, -1, 1, 3 and 5.
        gc.dishs = Enumerable.Range(0, 6).Select(i => Make("dish" + i, -5 + 2 * i, -3).transform).ToArray();
        gc.pos1 = Make("pos1", -4, 3).transform;
        gc.pos2 = Make("pos2", -2, 3).transform;
        gc.pos3 = Make("pos3", 0, 3).transform;
        gc.tip = Art("tip", 0, -1);
        // The ok and next buttons share the point (4, 3) and both start hidden.
        gc.okBtn = Art("okBtn", 4, 3, active: false);
        gc.nextBtn = Art("nextBtn", 4, 3, active: false);
        var prefabs = Holder();
        gc.knife = Art("knife", 0, 0, prefabs);
        Add<Rigidbody2D>(gc.knife);
        gc.mainfood = mains.Select(food => Board(food, prefabs)).ToArray();
        gc.assistfood = assists.Select(food => Board(food, prefabs)).ToArray();
        gc.seasoner = seasons.Select(food => Board(food, prefabs)).ToArray();
        gc.showFood = mains.Concat(assists).Concat(seasons).Select(food =>
        {
            // These are named rou2, yu2, qingcai2, tudou2, cong2 and jiang2, at indexes 0 to 5 in
            // that order.
            var shown = Art(food + "2", 0, 0, prefabs);
            Add<BoxCollider2D>(shown);
            return shown;
        }).ToArray();
    }

    static GameObject Board(string food, Transform prefabs)
    {
        var board = Art(food, 0, 0, prefabs);
        // Each board is kept at half size in x and y.
        board.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        Add<BoxCollider2D>(board);
        Add<CuttingBoard>(board, c => { c.slice1 = new Sprite(food + "Slice1"); c.slice2 = new Sprite(food + "Slice2"); c.slice3 = new Sprite(food + "Slice3"); });
        // The Move tween sets world position, so a board moves from wherever it was at Awake to
        // (0, 0.5).
        Tween(board, DOTweenAnimationType.Move, 0, 0.5f, 0);
        // These children have the same names as the scene's dish2 to dish4. GameObject.Find
        // returns the first active match in creation order, so the scene dishes, made earlier, are
        // found before any instantiated copies.
        foreach (var dish in new[] { "dish2", "dish3", "dish4" }) Art(dish, 0, 0, board.transform);
        return board;
    }

    static void Cooking()
    {
        var gc = Add<GameController006>(Make("GameController006"));
        Add<AudioSource>(gc.gameObject);
        gc.fryClip = new AudioClip("fry");
        gc.switchClip = new AudioClip("switch");
        gc.finishClip = new AudioClip("finish");
        gc.goFood = new AudioClip("goFood");
        // The ready positions lie along y = -3 at x = -5, -3 and -1.
        gc.readypos1 = Make("readypos1", -5, -3).transform;
        gc.readypos2 = Make("readypos2", -3, -3).transform;
        gc.readypos3 = Make("readypos3", -1, -3).transform;
        gc.tip = Art("tip", 0, 2);
        gc.okBtn = Art("okBtn", 4, 3, active: false);
        gc.shuihu = Art("shuihu", 3, 2, active: false);
        Add<Shuihu>(gc.shuihu);
        // The kettle turns to 60 degrees about z over one second.
        Tween(gc.shuihu, DOTweenAnimationType.Rotate, 0, 0, 60);
        Add<BoxCollider2D>(gc.shuihu);
        // At local (-3, -2) under the kettle, which sits at (3, 2), the soup lands at world (0,
        // 0). Its tween stretches it to 1.5 in y.
        gc.soup = Art("soup", -3, -2, gc.shuihu.transform);
        Tween(gc.soup, DOTweenAnimationType.Scale, 1, 1.5f, 1);
        // The oil pot takes the kettle's place at (3, 2) but gets no component, tween or collider.
        // Its oil child likewise lands at world (0, 0).
        gc.youhu = Art("youhu", 3, 2, active: false);
        gc.you = Art("you", -3, -2, gc.youhu.transform);
        Tween(gc.you, DOTweenAnimationType.Scale, 1, 1.5f, 1);
        var prefabs = Holder();
        gc.mainfood = mains.Select(food => Ingredient(food, prefabs)).ToArray();
        gc.assistfood = assists.Select(food => Ingredient(food, prefabs)).ToArray();
        gc.sidedish = seasons.Select(food => Ingredient(food, prefabs)).ToArray();
        gc.seasoners = new[] { "yan", "jiangyou" }.Select((name, i) =>
        {
            // yan is placed at x = 3 and jiangyou at x = 4.
            var seasoner = Art(name, 3 + i, -3, active: false);
            Add<Seasoner>(seasoner);
            // Each seasoner has two half-second tweens: a move to (0.5, 1) and a turn to 120
            // degrees. DOPlay on the object plays both together.
            Tween(seasoner, DOTweenAnimationType.Move, 0.5f, 1, 0, 0.5f);
            Tween(seasoner, DOTweenAnimationType.Rotate, 0, 0, 120, 0.5f);
            Add<BoxCollider2D>(seasoner);
            return seasoner;
        }).ToArray();
        var guozi = Make("Guozi");
        Add<Guozi>(guozi);
        // Both pots start hidden under Guozi.
        Art("chaoguo", 0, 0, guozi.transform, false);
        Art("tangguo", 0, 0, guozi.transform, false);
        var tool = Make("Tool");
        Add<Tool>(tool);
        foreach (var name in new[] { "chanzi", "shaozi" })
        {
            var spoon = Art(name, 2, 0, tool.transform, false);
            // Both tools get the same bounds, x from -1.5 to 2 and y from -1 to 1, and both share
            // the scene's tip.
            Add<Shaozi>(spoon, s => { s.xMin = -1.5f; s.xMax = 2; s.yMin = -1; s.yMax = 1; s.tip = gc.tip; });
            Add<BoxCollider2D>(spoon);
            // The wuqi and shanguang children start hidden, one unit above the tool and on it
            // respectively.
            Art("wuqi", 0, 1, spoon.transform, false);
            Add<Effect>(Art("shanguang", 0, 0, spoon.transform, false));
        }
    }

    static GameObject Ingredient(string food, Transform prefabs)
    {
        var dish = Art(food + "2", 0, 0, prefabs);
        Add<DishInSoup>(dish, d => d.dishSprite = new Sprite(food + "Piece"));
        // A Move tween ending at (0, 0, 0) takes the ingredient to the world origin over one
        // second.
        Tween(dish, DOTweenAnimationType.Move, 0, 0, 0);
        Add<BoxCollider2D>(dish);
        for (int i = 1; i <= 3; i++)
        {
            // The three pieces sit at local x = 0.3, 0.6 and 0.9. Each has a Rigidbody2D and a
            // trigger collider.
            var piece = Art("piece" + i, 0.3f * i, 0, dish.transform);
            Add<Rigidbody2D>(piece);
            Add<BoxCollider2D>(piece, c => c.isTrigger = true);
        }
        return dish;
    }

    static void Eating()
    {
        // The plate is a root named "Dish" at (3, -3), with a collider so the pointer commands
        // reach it.
        var plate = Art("Dish", 3, -3);
        Add<BoxCollider2D>(plate);
        Add<AudioSource>(plate, a => a.clip = new AudioClip("pick"));
        var dish = Add<Dish>(plate);
        dish.pigMeng = Eater("pigMeng");
        dish.pigMei = Eater("pigMei");
        dish.tip = Art("tip", 3, -1);
        dish.mainFood = mains.Select(food => new Sprite(food)).ToArray();
        dish.assistFood = assists.Select(food => new Sprite(food)).ToArray();
        dish.seasonFood = seasons.Select(food => new Sprite(food)).ToArray();
        // The six food children sit at local x = -0.5 + 0.2i: -0.5, -0.3, -0.1, 0.1, 0.3 and 0.5.
        for (int i = 0; i < 6; i++) Art("food" + i, -0.5f + 0.2f * i, 0.1f, plate.transform);
        Art("shui", 0, 0, plate.transform);
        // This object is created after the plate, and Load wakes roots in creation order. Dish's
        // Awake therefore runs before GameController004.instance is set, so only Start or later
        // code can rely on that instance.
        var gc = Add<GameController004>(Make("GameController004"));
        gc.plate = plate;
        // The stars are at x = -2 + i for i = 1 to 3, that is -1, 0 and 1, and all start hidden.
        gc.stars = Enumerable.Range(1, 3).Select(i => Art("star" + i, -2 + i, 3, active: false)).ToArray();
        // The score text stays null until OnFinish fills it.
        gc.scoreText = Add<Text>(Make("score", 3, 3));
    }

    static GameObject Eater(string name)
    {
        // Both pigs share the point (0.5, 0) and start hidden, so their Awake waits until they are
        // shown. The Animator records the parameters that the show command prints.
        var pig = Art(name, 0.5f, 0, active: false);
        Add<PetEat>(pig, p => { p.goodTasteClip = new AudioClip("yummy"); p.unpalatableClip = new AudioClip("yuck"); });
        Add<Animator>(pig);
        Add<AudioSource>(pig);
        return pig;
    }
}
