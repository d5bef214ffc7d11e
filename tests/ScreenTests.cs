/*
 * Checks the load, select, game and ball scenes through typed commands: sign-in, the select
 * screen's fog, coins, turning carousel, purchases of characters and the bomb, its buttons,
 * leaving by Escape and the tilted ball. Shows compares the select screen's price label, lock and
 * the single visible pointer at once.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : Play
{
    static selectDirector Select { get { return Obj("selectDirector").GetComponent<selectDirector>(); } }

    [Theory]
    [InlineData("alice", "log: Username: alice")]
    [InlineData(null, "log: Authentication failed")]
    public void LoadSignsInThenOpensTheTitle(string user, string logged)
    {
        // A null user clears the variable, which the load scene reports as a failed sign-in;
        // either way the title follows within 10 frames.
        Environment.SetEnvironmentVariable("SIGNIN_USER", user);
        Type("level load", "frames 10");
        Assert.Equal(1, Count(logged));
        Assert.Equal("title", Application.loadedLevelName);
    }

    [Fact]
    public void SelectStartSetsFogAndShowsSavedCoins()
    {
        PlayerPrefs.SetInt("coin", 1500);
        Type("level select", "frames 1");
        Assert.True(RenderSettings.fog);
        Assert.Equal(FogMode.Linear, RenderSettings.fogMode);
        Assert.Equal(10, RenderSettings.fogStartDistance);
        Assert.Equal("1500", Select.coinObj.text);
        // With bomb unset (0, one held) the buy button is hidden and the disabled one shown.
        Assert.False(Select.boumbEnableObj.active);
        Assert.True(Select.boumbDisableObj.active);
    }

    void Shows(string price, bool locked, GameObject pointer)
    {
        Assert.Equal(price, Select.priceObj.text);
        Assert.Equal(locked, Select.keyObj.active);
        Assert.Equal(new[] { pointer }, new[] { Select.pointObjA, Select.pointObjB, Select.pointObjC }.Where(p => p.active));
    }

    [Fact]
    public void TurnsBetweenThreeCharactersWrappingRound()
    {
        // goLeft from the first character wraps to C; goRight pressed before any frame passes does
        // not move it back.
        Type("level select", "frames 1", "press goLeft", "press goRight");
        Shows("10000", true, Select.pointObjC);
        Type("frames 41");
        // Each turn takes up to 41 frames; C sits at -120 and B at 120.
        Assert.Equal(-120, Yaw(Select.bg), 3);
        Type("press goRight", "frames 41");
        Shows("0000", false, Select.pointObjA);
        Type("press goRight", "frames 41");
        Shows("5000", true, Select.pointObjB);
        Assert.Equal(120, Yaw(Select.bg), 3);
    }

    [Theory]
    [InlineData("goRight", 5000, "red")]
    [InlineData("goLeft", 10000, "black")]
    public void LockedCharacterIsBoughtOnlyWithMoreCoinsThanItsPrice(string turn, int price, string key)
    {
        PlayerPrefs.SetInt("coin", price);
        Type("level select", "frames 1", "press " + turn, "frames 41", "press goSelect");
        // Coins equal to the price buy nothing; one more buys, so 5001 coins leave 1 and save red
        // as 1.
        Assert.Equal(price, PlayerPrefs.GetInt("coin"));
        PlayerPrefs.SetInt("coin", price + 1);
        Type("press goSelect");
        Assert.Equal(1, PlayerPrefs.GetInt("coin"));
        Assert.Equal(1, PlayerPrefs.GetInt(key));
        Assert.Equal(1, Count("sound se_buy"));
        Shows("0000", false, turn == "goRight" ? Select.pointObjB : Select.pointObjC);
        // A purchase does not open the window; only the next goSelect plays window_open.
        Assert.Null(Select.windowObj.animation.last);
        Type("press goSelect");
        Assert.Equal("window_open", Select.windowObj.animation.last);
    }

    [Theory]
    [InlineData(1, 1001, true)]
    [InlineData(1, 1000, false)]
    [InlineData(0, 5000, false)]
    public void BombIsSoldOnlyWhileUsedUpAndWithMoreThan1000Coins(int bomb, int coin, bool sold)
    {
        PlayerPrefs.SetInt("bomb", bomb);
        PlayerPrefs.SetInt("coin", coin);
        Type("level select", "frames 1");
        Assert.Equal(sold, Select.boumbEnableObj.active);
        Type("press BuyBomb");
        // 1001 coins buy the bomb for 1000, leaving 1 and setting bomb to 0; 1000 coins or a bomb
        // already held leave both values as they were.
        Assert.Equal(sold ? coin - 1000 : coin, PlayerPrefs.GetInt("coin"));
        Assert.Equal(sold ? 0 : bomb, PlayerPrefs.GetInt("bomb"));
        Assert.Equal(PlayerPrefs.GetInt("coin").ToString(), Select.coinObj.text);
        Assert.True(Select.boumbDisableObj.active);
        Assert.False(Select.boumbEnableObj.active);
    }

    [Fact]
    public void GoGameSavesTheChoiceAndTheTutorialLoaderOpensTheRound()
    {
        Type("level select", "frames 1", "press goRight", "frames 41", "press goGame", "frames 41");
        Assert.Equal(1, PlayerPrefs.GetInt("charaNow"));
        Assert.Equal("game", PlayerPrefs.GetString("next"));
        Assert.NotNull(Obj("tutorialDirector"));
        Assert.NotNull(Obj("playerB(Clone)"));
    }

    [Fact]
    public void GoBackIsRefusedWhileTheWindowIsOpen()
    {
        // goBack pressed while the window is open leaves the select scene loaded even 60 frames
        // later.
        Type("level select", "frames 1", "press goSelect", "press goBack", "frames 60");
        Assert.Equal("window_open", Select.windowObj.animation.last);
        Assert.Equal("select", Application.loadedLevelName);
        Type("level select", "frames 1", "press goBack", "frames 50");
        Assert.Equal("title", Application.loadedLevelName);
        // From a fresh select scene goBack fades out once and reaches the title within 50 frames.
        Assert.Equal(1, Count("animation fade: fade_out"));
    }

    [Fact]
    public void ButtonPlaysItsSoundsAndAnimation()
    {
        Type("level select", "press Se01Play", "press Se02Play", "press AnimPlay");
        Assert.Equal(1, Count("sound se_tap"));
        Assert.Equal(1, Count("sound se_cancel"));
        Assert.Equal("window_close", Select.windowObj.animation.last);
    }

    [Theory]
    [InlineData("select")]
    [InlineData("game")]
    public void EscapeQuits(string scene)
    {
        Type("level " + scene, "frames 1");
        Assert.False(Engine.quit);
        Type("key Escape", "frames 1");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TiltRollsTheBallWhichTurnsAsItRollsAndTheCameraFollows()
    {
        Type("level ball", "tilt 0 1", "frames 20");
        Transform ball = Obj("ball").transform;
        Assert.True(ball.position.x < -0.1f);
        Assert.Equal(ball.position, Obj("camera").transform.position);
        double turned = Math.Acos(Vector3.Dot(ball.rotation * Vector3.up, Vector3.up)) * 180 / Math.PI;
        // Rolling without slipping: a ball of diameter 1 turns distance / π × 360 degrees, so
        // rolling 0.5 gives about 57.3, one radian.
        Assert.Equal(-ball.position.x / Mathf.PI * 360, turned, 1);
    }
}
