/*
 * Plays rounds of the game scene from outside: spawning, the blade's colour and spin, kills and
 * coins, the end of a round, the bomb, effects, reset and the camera. Tests load with "level
 * game", mostly step one frame, then place enemies or press buttons and step more frames before
 * reading the GameDirector, printed lines and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : Play
{
    /// <summary>
    /// Looked up again on every read, so it follows scene reloads; it gives null once the director
    /// component has been destroyed.
    /// </summary>
    static GameDirector Director { get { return Obj("GameController").GetComponent<GameDirector>(); } }

    /// <summary>Spawns the enemy prefab turned by yaw and puts its body at a point.</summary>
    static GameObject Enemy(GameObject prefab, string tag, float yaw, float x, float z)
    {
        Object.Instantiate(prefab, Vector3.zero, Quaternion.Euler(0, yaw, 0));
        // The tagged body is taken as the last live object with that tag, not the clone that
        // Instantiate returns.
        GameObject body = GameObject.FindGameObjectsWithTag(tag).Last();
        body.transform.position = new Vector3(x, 0.5f, z);
        return body;
    }

    /// <summary>
    /// A Gold kill adds 3 to scoreKin alone, so it counts 3 here.
    /// </summary>
    static int Coins { get { return Director.scoreDou + Director.scoreGin + Director.scoreKin; } }

    [Fact]
    public void RoundStartsWithTheChosenCharacterFogAndGoSign()
    {
        PlayerPrefs.SetInt("charaNow", 2);
        PlayerPrefs.SetInt("bomb", 1);
        Type("level game", "frames 1");
        Assert.Equal(30, RenderSettings.fogEndDistance);
        Assert.NotNull(Obj("playerC(Clone)"));
        Assert.Equal(new[] { 150f, 100f, 1.5f }, new[] { Director.swordSpeedMax, Director.swordSpeedMin, Director.enemySpeed });
        Assert.Equal("player_game", Obj("player").animation.last);
        Assert.False(Director.bombObj.active);
        Assert.False(Director.goObj.active);
        Type("frames 152");
        Assert.Equal("go_out", Director.goObj.animation.last);
    }

    [Fact]
    public void WaveNBringsNEnemiesSpreadRoundThePlayer()
    {
        Type("level game", "frames 1");
        // The prefix also matches enemyGold and the other enemy kinds, so these counts take in
        // every enemy: 1 in wave 1, then 3 once wave 2's two have come.
        Assert.Equal(1, Count("spawned enemy"));
        Assert.Equal(9.9f, Director.spawnTime, 3);
        Type("frames 500");
        Assert.Equal(3, Count("spawned enemy"));
        double[] yaws = Engine.Live.Where(g => g.name.StartsWith("enemy") && g.name.EndsWith("(Clone)")).Select(g => Yaw(g.transform)).Reverse().Take(2).ToArray();
        // The two newest clones are the second wave; adding 360 before the modulo keeps a negative
        // gap positive, so yaws 90 and -90 give 180, opposite sides of the player.
        Assert.Equal(180, (yaws[0] - yaws[1] + 360) % 360, 3);
    }

    [Fact]
    public void EveryTwentiethSpawnIsGoldAndWavesComeAtLeast2sApart()
    {
        Type("level game");
        Director.spawnTime = 2.05f;
        Type("frames 1");
        // One frame brings the 2.05 s gap down to 2, the floor the test name gives.
        Assert.Equal(2, Director.spawnTime);
        Type("frames 520");
        Assert.Equal(21, Count("spawned enemy"));
        Assert.Equal(1, Count("spawned enemyGold"));
        // Index 19 is the 20th spawn line, and the 21 spawns hold exactly one gold.
        Assert.StartsWith("spawned enemyGold", Lines("spawned enemy")[19]);
    }

    [Fact]
    public void TapSwitchesTheBladeAndHoldingSpeedsItUp()
    {
        Type("level game", "frames 1");
        GameObject sword = Obj("sword");
        PlayerControll spin = Director.player.GetComponent<PlayerControll>();
        Type("tap");
        // The blade starts White, so one tap turns it Black and gives it blackMat.
        Assert.Equal("Black", sword.tag);
        Assert.Same(Director.blackMat, sword.renderer.material);
        // Pressing switches it back to White, and 40 frames held raise the spin to 75.
        Type("down", "frames 40");
        Assert.Equal("White", sword.tag);
        Assert.Equal(75, spin.rotSpeed);
        Type("up", "frames 10");
        // After release the speed falls back, 66 after 10 frames and 50 after 30, with the player
        // facing yaw 0 again.
        Assert.Equal(66, spin.rotSpeed);
        Type("frames 20");
        Assert.Equal(50, spin.rotSpeed);
        Assert.Equal(0, Yaw(spin.transform), 3);
        Type("frames 100");
        Assert.True(Yaw(spin.transform) < 0);
    }

    [Fact]
    public void BladeOfTheOtherColourKillsAnEnemyForACoin()
    {
        Type("level game", "frames 1");
        // A Black enemy 7 units ahead on z facing yaw 0; the White blade is expected to cut it
        // within 40 frames.
        GameObject enemy = Enemy(Director.enemyBlack, "Black", 0, 0, 7);
        Type("frames 40");
        Assert.False(enemy.activeInHierarchy);
        Assert.Equal(1, Coins);
        Assert.Equal(1, Count("spawned coin_"));
        Assert.Equal(1, Count("sound se_ok"));
    }

    [Fact]
    public void BladeOfItsOwnColourMakesAnEnemyGrowAndSlow()
    {
        PlayerPrefs.SetInt("charaNow", 1);
        Type("level game", "frames 1");
        GameObject enemy = Enemy(Director.enemyWhite, "White", 0, 0, 7);
        Type("frames 60");
        EnemyControll e = enemy.GetComponent<EnemyControll>();
        // A hit by its own colour raises life from 1 to 2, scales it to 1.25 and sets walkSpeed to
        // 0.5625, with the se_ng sound and no coin.
        Assert.Equal(2, e.life);
        Assert.Equal(1.25f, enemy.transform.localScale.x);
        Assert.Equal(0.5625f, e.walkSpeed);
        Assert.Equal(1, Count("sound se_ng"));
        Assert.Equal(0, Coins);
    }

    [Fact]
    public void EnemyReachingThePlayerEndsTheRoundAndFinishIsIgnored()
    {
        Type("level game", "frames 1");
        Enemy(Director.enemyWhite, "White", 90, 1.2f, 0);
        Type("frames 20");
        // An enemy 1.2 units away on x reaches the player within 20 frames and the round ends,
        // marked by the Finish tag.
        Assert.Equal("Finish", Director.player.tag);
        GameObject late = Enemy(Director.enemyBlack, "Black", 90, 1.2f, 0);
        Type("frames 20");
        // A Black enemy that the White blade would kill keeps life 1 and stays live once the round
        // is over.
        Assert.Equal(1, late.GetComponent<EnemyControll>().life);
        Assert.True(late.activeInHierarchy);
    }

    [Theory]
    [InlineData("frames 1")]
    [InlineData("tap")]
    public void GoldEnemyDiesToEitherColourForThreeGold(string start)
    {
        // The two starts differ in whether the blade has been tapped, so the gold enemy meets both
        // colours.
        Type("level game", start);
        GameObject gold = Enemy(Director.enemyGold, "Gold", 0, 0, 7);
        Type("frames 40");
        Assert.False(gold.activeInHierarchy);
        Assert.Equal(3, Director.scoreKin);
        Assert.Equal(1, Count("spawned coin_gold"));
    }

    [Fact]
    public void EnemyHitGrowsWithItsLifeAndDestroysThePlayerAndTheDirector()
    {
        Type("level game", "frames 1");
        var enemy = new GameObject("hit") { tag = "White" };
        enemy.transform.position = new Vector3(0, 0.5f, 4);
        enemy.AddComponent<Collider>().isTrigger = true;
        EnemyHit hit = enemy.AddComponent<EnemyHit>();
        Type("frames 20");
        Assert.Equal(2, hit.life);
        Assert.Equal(2, enemy.transform.localScale.x);
        enemy.transform.position = new Vector3(0, 0.5f, -1.2f);
        Type("frames 1");
        Assert.Null(Obj("playerA(Clone)"));
        Assert.Null(Obj("GameController").GetComponent<GameDirector>());
    }

    [Fact]
    public void GameOverRunsOnceThenEscapeThenResult()
    {
        Type("level game", "frames 160");
        Director.player.transform.localRotation = Quaternion.Euler(0, 179, 0);
        Type("press GameOver", "press GameOver");
        Quaternion turn = Director.player.transform.localRotation;
        Assert.Equal(new[] { 0f, 1f }, new[] { turn.y, turn.w });
        Assert.Equal("Finish", Obj("sword").tag);
        Assert.Equal("Finish", Director.player.tag);
        Assert.False(Director.player.GetComponent<PlayerControll>().rotOn);
        Assert.Equal(1, Count("spawned playerDie"));
        Assert.Equal("playerEscMoveAnim", Obj("player").animation.last);
        Type("frames 50");
        Assert.True(Director.escapeObj.active);
        // After 50 more frames the escape sign shows and the sword has sunk below ground, but the
        // result screen is not up until 125 frames later.
        Assert.True(Obj("sword").transform.position.y < 0);
        Assert.Equal(0, Count("spawned result"));
        Type("frames 125");
        Assert.Equal(1, Count("spawned result"));
    }

    [Fact]
    public void RoundCoinsJoinTheSavedCoinsThatTheSelectScreenShows()
    {
        PlayerPrefs.SetInt("coin", 100);
        Type("level game", "frames 1");
        Enemy(Director.enemyBlack, "Black", 0, 0, 7);
        // The Black enemy gives the round's one coin, which joins the saved 100 to make 101 after
        // the result.
        Enemy(Director.enemyWhite, "White", 90, 2, 0);
        Type("frames 260");
        Assert.Equal(1, Count("spawned result"));
        Assert.Equal(1, Coins);
        Assert.Equal(101, PlayerPrefs.GetInt("coin"));
        Type("press GoBack", "frames 20");
        Assert.Equal("101", Obj("coin").GetComponent<UILabel>().text);
    }

    [Fact]
    public void BombClearsWhiteAndBlackEnemiesButNotTheSword()
    {
        Type("level game", "frames 1");
        Enemy(Director.enemyWhite, "White", 0, 0, 8);
        Enemy(Director.enemyBlack, "Black", 0, 8, 0);
        Enemy(Director.enemyGold, "Gold", 0, -8, 0);
        Type("press Bomb", "frames 1");
        // Only the sword is left among White and Black objects, while the Gold enemy survives; no
        // coins are earned.
        Assert.Equal(new[] { "sword" }, GameObject.FindGameObjectsWithTag("White").Concat(GameObject.FindGameObjectsWithTag("Black")).Select(g => g.name));
        Assert.Single(GameObject.FindGameObjectsWithTag("Gold"));
        Assert.Equal(3, Count("spawned effDestroy"));
        Assert.Equal(3, Count("spawned effThunder"));
        Assert.Equal(0, Coins);
        // bomb goes from 0, one bomb held, to 1, spent.
        Assert.Equal(1, PlayerPrefs.GetInt("bomb"));
        Assert.False(Director.bombObj.active);
    }

    [Fact]
    public void EffectRemovesItselfOnceItsTimeIsPast()
    {
        Type("level game", "frames 1");
        var effect = (GameObject)Object.Instantiate(Director.effDestroy);
        Type("frames 45");
        Assert.True(effect.activeInHierarchy);
        Type("frames 10");
        Assert.False(effect.activeInHierarchy);
    }

    [Fact]
    public void ResetButtonRestartsTheRound()
    {
        Type("level game", "frames 1");
        Assert.Contains("RESET", Engine.buttons);
        Type("gui RESET", "frames 2");
        Assert.Equal(2, Count("level game"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
    }

    [Fact]
    public void CameraNearPlaneBecomesTheGround()
    {
        Type("level game", "frames 1");
        Camera camera = Obj("camera").camera;
        Vector3 ground = camera.worldToCameraMatrix.MultiplyPoint(new Vector3(3, 0, 2));
        // Under the default matrix a view-space point at z = -near maps to depth -n/n = -1, so the
        // ground point (3,0,2) must land on the near plane.
        Assert.Equal(-1, camera.projectionMatrix.MultiplyPoint(ground).z, 3);
    }
}
