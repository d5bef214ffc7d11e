/*
 * Builds each scene's objects in code and hands the builders to the engine in build order. Small
 * helpers make named objects with a tag and a local position, mark them inactive, or attach an
 * animation clip, a sound source, a label, a trigger box or a self-removing effect. The larger
 * builders then wire the directors' fields to these objects. Game builds three player prefabs and
 * three enemy prefabs that share one set of effects, coins and sounds, plus a camera. Select and
 * Ball set up their director and controllers the same way.
 */
using System;
using UnityEngine;

/// <summary>
/// The scenes that the engine would load, built in code and wired as the scripts expect, in build
/// order: 0 load, 1 game, 2 title, 3 select, 4 tutorial, 5 ball.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Order matters: Application.LoadLevel(int) picks a scene by its index in this list.
        Engine.Register(Scene("load", Load), Scene("game", Game), Scene("title", Title),
            Scene("select", Select), Scene("tutorial", Tutorial), Scene("ball", Ball));
    }

    static Tuple<string, Action> Scene(string name, Action build) { return Tuple.Create(name, build); }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        // x, y and z are local to the parent when one is given.
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Engine.Live, and so every frame, skips objects that are not active in the hierarchy, so
    /// these stay out of play until a script activates them.
    /// </summary>
    static GameObject Hidden(GameObject g) { g.active = false; return g; }

    static GameObject Anim(GameObject g, string clip) { g.AddComponent<Animation>().clip = clip; return g; }

    static GameObject Sound(string name) { GameObject g = Obj(name); g.AddComponent<AudioSource>(); return g; }

    static UILabel Label(string name) { return Obj(name).AddComponent<UILabel>(); }

    static GameObject Trigger(GameObject g, float x, float y, float z)
    {
        Collider c = g.AddComponent<Collider>();
        c.size = new Vector3(x, y, z);
        c.isTrigger = true;
        return g;
    }

    /// <summary>A prefab that removes its clone after the given seconds.</summary>
    static GameObject Effect(string name, float seconds)
    {
        // Marked as a prefab before DestroyEffect is added, so the template never runs its
        // countdown; Clone copies the public destroyTime into each clone.
        GameObject g = Engine.Prefab(Obj(name));
        g.AddComponent<DestroyEffect>().destroyTime = seconds;
        return g;
    }

    static void Load() { Obj("loadDirector").AddComponent<loadDirector>(); }

    static void Title() { Obj("title"); }

    static void Tutorial() { Obj("tutorialDirector").AddComponent<tutorialDirector>(); }

    static void Select()
    {
        selectDirector d = Obj("selectDirector").AddComponent<selectDirector>();
        d.bg = Obj("bg").transform;
        d.keyObj = Hidden(Obj("key"));
        d.pointObjA = Obj("pointA");
        d.pointObjB = Hidden(Obj("pointB"));
        d.pointObjC = Hidden(Obj("pointC"));
        d.priceObj = Label("price");
        d.priceObj.text = "0000";
        d.coinObj = Label("coin");
        d.windowObj = Anim(Obj("window"), "window_open");
        d.fadeObj = Anim(Obj("fade"), "fade_out");
        d.seBuy = Sound("se_buy");
        d.boumbEnableObj = Obj("bomb_enable");
        d.boumbDisableObj = Obj("bomb_disable");
        d.fogColor = new Color(0.6f, 0.8f, 1);
        d.fogStart = 10;
        d.fogEnd = 40;
        GameObject button = Obj("button");
        SePlay se = button.AddComponent<SePlay>();
        se.se01 = Sound("se_tap");
        se.se02 = Sound("se_cancel");
        PlayAnim play = button.AddComponent<PlayAnim>();
        // The window object is shared: the director holds it as windowObj, and this PlayAnim
        // targets it with the window_close clip.
        play.obj = d.windowObj;
        play.animationName = "window_close";
    }

    static void Game()
    {
        // One pair of OK and NG sounds is shared by all three enemies.
        GameObject seOk = Sound("se_ok"), seNg = Sound("se_ng");
        var white = new Material("white");
        var black = new Material("black");
        GameDirector d = Obj("GameController", tag: "GameController").AddComponent<GameDirector>();
        d.playerA = Player("playerA", white);
        d.playerB = Player("playerB", white);
        d.playerC = Player("playerC", white);
        d.playerDie = Engine.Prefab(Obj("playerDie"));
        d.effDestroy = Effect("effDestroy", 1);
        d.effThunderWhite = Effect("effThunderWhite", 1);
        d.effThunderBlack = Effect("effThunderBlack", 1);
        GameObject effMiss = Effect("effMiss", 1);
        // Index 0 is bronze, 1 silver, 2 gold; Enemy gives the gold enemy only index 2.
        GameObject[] coins = { Effect("coin_bronze", 1), Effect("coin_silver", 1), Effect("coin_gold", 1) };
        d.enemyBlack = Enemy("enemyBlack", "Black", d, effMiss, coins, seOk, seNg);
        d.enemyWhite = Enemy("enemyWhite", "White", d, effMiss, coins, seOk, seNg);
        d.enemyGold = Enemy("enemyGold", "Gold", d, effMiss, coins, seOk, seNg);
        // Starts inactive, with go_in as its clip and NextAnimPlay naming go_out.
        d.goObj = Hidden(Anim(Obj("GO"), "go_in"));
        d.goObj.AddComponent<NextAnimPlay>().nextAnim = "go_out";
        d.escapeObj = Hidden(Obj("escape"));
        d.bombObj = Obj("bomb");
        d.whiteMat = white;
        d.blackMat = black;
        d.resultUI = Engine.Prefab(Obj("result"));
        d.fogColor = new Color(0.1f, 0.1f, 0.2f);
        d.fogStart = 5;
        d.fogEnd = 30;
        // The camera sits 12 up and 10 back, and Euler(50, 0, 0) gives it forward (0, -0.77,
        // 0.64). That ray meets the ground about 15.7 units along, at z ≈ -10 + 15.7 × 0.64 ≈ 0,
        // near the centre.
        GameObject camera = Obj("camera", null, 0, 12, -10);
        camera.transform.localRotation = Quaternion.Euler(50, 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<ObliqueNear>().plane = Obj("ground").transform;
        Obj("debug").AddComponent<DebugControll>();
    }

    /// <summary>The player's body at the centre, and its blade reaching from 1 to 6 units out.</summary>
    static GameObject Player(string name, Material white)
    {
        GameObject root = Engine.Prefab(Obj(name, tag: "Player"));
        root.AddComponent<PlayerControll>();
        // This body box is not a trigger, so Engine.Physics pairs it only with triggers such as
        // the enemy bodies.
        root.AddComponent<Collider>().size = new Vector3(1, 2, 1);
        // With gravity off, Engine.Physics moves this body only by its velocity and any applied
        // force.
        root.AddComponent<Rigidbody>().useGravity = false;
        Anim(Obj("player", root), "player_idle");
        // A centre at z 3.5 and a length of 5 put the blade at 3.5 ± 2.5 along z from the root.
        GameObject sword = Trigger(Obj("sword", root, 0, 0.5f, 3.5f, "White"), 0.3f, 1, 5);
        sword.AddComponent<Renderer>().material = white;
        sword.AddComponent<Rigidbody>().useGravity = false;
        return root;
    }

    /// <summary>The root (the enemy's oya) at the centre; the enemy 9 units out, facing the centre.</summary>
    static GameObject Enemy(string name, string tag, GameDirector d, GameObject effMiss, GameObject[] coins, GameObject seOk, GameObject seNg)
    {
        GameObject oya = Engine.Prefab(Obj(name));
        // The enemy stands at z 9 under its root; turning it 180 degrees about y makes its forward
        // (0, 0, -1), toward the root.
        GameObject body = Trigger(Obj("enemy", oya, 0, 0.5f, 9, tag), 1, 1, 1);
        body.transform.localRotation = Quaternion.Euler(0, 180, 0);
        // The gold enemy gets a smaller script with no miss effect, no NG sound and only the gold
        // coin.
        if (tag == "Gold")
        {
            EnemyGoldControll g = body.AddComponent<EnemyGoldControll>();
            g.oya = oya;
            g.effDestroy = d.effDestroy;
            g.coin02 = coins[2];
            g.seOk = seOk;
            return oya;
        }
        EnemyControll e = body.AddComponent<EnemyControll>();
        e.oya = oya;
        e.effDestroy = d.effDestroy;
        e.effMiss = effMiss;
        e.coin00 = coins[0];
        e.coin01 = coins[1];
        e.coin02 = coins[2];
        e.seOk = seOk;
        e.seNg = seNg;
        return oya;
    }

    /// <summary>
    /// Sets no fog, so RenderSettings keeps the values that Reset gave it at the load.
    /// </summary>
    static void Ball()
    {
        GameObject ball = Obj("ball", null, 0, 0.5f, 0);
        ball.AddComponent<Collider>();
        ball.AddComponent<Rigidbody>().useGravity = false;
        ball.AddComponent<RollABall>().speed = 100;
        GameObject camera = Obj("camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<FollowTransform>().targetTransform = ball.transform;
    }
}
