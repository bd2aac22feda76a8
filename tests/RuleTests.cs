/*
 * Checks the rules play rests on: where an aim cancels, how the release angle sets spin, one goal
 * per shot, how the level picks place, scene and tutorial, store refusals, the kept best timed
 * score, when a reload shows an ad, and the Android codes.
 */
using System;
using ByteDance.Union;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that play rests on.</summary>
public class RuleTests
{
    [Fact]
    public void AimCancelsInTheTopHalfAndAnEarlyReleaseKicksNothing()
    {
        // Touch y counts up from the bottom and 1000 is past half of 1920, so moving there cancels
        // the aim, after 0.1 s or in the next frame.
        var s = new Session().Level().Do("touch 540 300", "wait 0.1", "touch 540 1000");
        Assert.Equal(Ball_st.State.Standby, s.Ball.TouchState);
        Assert.False(s.Ball.KickDirArrow.gameObject.activeSelf);
        s.Do("release", "touch 540 300", "touch 540 1000");
        Assert.Equal(Ball_st.State.Standby, s.Ball.TouchState);
        // Released at 0.3 s, before the 0.6 s lock, the touch kicks nothing and the ball stays at
        // rest.
        s.Do("release", "touch 540 300", "wait 0.3", "release", "wait 1");
        Assert.Equal((Ball_st.State.Standby, Ball_st.KickStatus.Start), (s.Ball.TouchState, s.Ball.KickNow));
        Assert.DoesNotContain("sound: Kick", s.Printed());
        Assert.Equal(Vector3.zero, s.Body.velocity);
    }

    /// <summary>The spin of a shot released after the move given; the spin curves the flight the same way.</summary>
    float Spin(Session s, string releaseMove)
    {
        // After 0.85 s the ball is in flight; ReLoadTest and two ClickButton clicks then ready a
        // fresh shot so Spin can run again on one session.
        s.Lock().Do(releaseMove, "release", "wait 0.85");
        float spin = s.Body.angularVelocity.y;
        var before = s.Body.velocity;
        s.Do("wait 0.2");
        Assert.Equal(Math.Sign(spin), Math.Sign(Vector3.SignedAngle(before, s.Body.velocity, Vector3.up)));
        s.Do("click ReLoadTest", "click ClickButton", "click ClickButton");
        return spin;
    }

    [Fact]
    public void SpinComesFromTheReleaseAngle()
    {
        var s = new Session().Level();
        // Release points 160 px either side of the 540 lock column give spins of equal size and
        // opposite sign.
        float sideways = Spin(s, "touch 700 300");
        Assert.InRange(Math.Abs(sideways), 20, 45);
        Assert.Equal(-sideways, Spin(s, "touch 380 300"), 0);
        // Back and to the side of the lock, past 90 degrees, is folded back under 90 degrees.
        float folded = Spin(s, "touch 700 150");
        Assert.InRange(Math.Abs(folded), 5, 44);
        Assert.Equal(-folded, Spin(s, "touch 380 150"), 0);
    }

    [Fact]
    public void OneGoalPerShot()
    {
        // A second goal trigger in one shot adds no level or gold.
        var s = new Session().Do("click StartButton", "trigger Goal_tag", "trigger Goal_tag");
        Assert.Equal((2, 110), (s.Gm.Level, s.Gm.Gold));
    }

    [Fact]
    public void TheLevelChoosesPlaceSceneAndTutorial()
    {
        // Level 4 uses the standard scene without tutorial and restarts in the same place; level 3
        // the ice scene with a solid-colour background and the tutorial; level 10 the dark scene.
        var s = new Session(level: 4).Do("click StartButton");
        var ball = s.Ball.transform.position;
        var camera = Camera.main.transform.position;
        Assert.NotNull(GameObject.Find("StandardScene(Clone)"));
        Assert.False(s.Shown(11));
        s.Do("key Escape", "click StartButton");
        Assert.Equal((ball, camera), (s.Ball.transform.position, Camera.main.transform.position));

        s = new Session(level: 3).Do("click StartButton");
        Assert.NotNull(GameObject.Find("IceScene(Clone)"));
        Assert.Null(GameObject.Find("StandardScene(Clone)"));
        Assert.Equal(CameraClearFlags.Color, Camera.main.clearFlags);
        Assert.True(s.Shown(11));
        Assert.NotEqual(ball, s.Ball.transform.position);

        s = new Session(level: 10).Do("click StartButton");
        Assert.NotNull(GameObject.Find("DarkScene(Clone)"));
        Assert.Equal(0.35f, RenderSettings.ambientLight.r);
    }

    [Fact]
    public void StoreRefusesShortGoldAndTheOtherTabShowsTwoBoxes()
    {
        // With 100 gold item 5 is refused: gold, cloth choice and owned count stay unchanged.
        var s = new Session().Do("click StoreButton", "click ItemSelectButton 5", "click BuyButton");
        Assert.Equal(100, s.Gm.Gold);
        Assert.Equal((0, 1), (s.Gm.Setting.ClothNum, s.Gm.Setting.HasCloth.Count));
        Assert.True(s.Shown(7, 7));
        s.Do("click StoreSelectButton 2");
        Assert.True(s.Shown(7, 1) && !s.Shown(7, 2) && !s.Shown(7, 5));
        Assert.Equal((1f, 0.8f), (s.Ball.UI.GetChild(7).GetChild(11).localScale.x, s.Ball.UI.GetChild(7).GetChild(9).localScale.x));
    }

    [Fact]
    public void TheBestTimedScoreIsKeptUntilBeaten()
    {
        // With a saved best of 5, one goal gives a result of 1 while the best stays 5.
        var s = new Session(setting: JsonUtility.ToJson(new SaveSetting { HighestOneMinScore = 5 }))
            .Do("click OneMin", "trigger Goal_tag", "wait 93");
        Assert.Equal(("1", "5"), (s.Text(9, 0, 0, 0), s.Text(9, 0, 0, 1)));
    }

    [Fact]
    public void FromLevelFiveAboutOneReloadInFourShowsAnAd()
    {
        foreach (var (level, shows) in new[] { (5, true), (4, false) })
        {
            var s = new Session(level: level).Do("click StartButton");
            while ((int)(Time.time * 7) % 4 != 0) s.Do("wait 0.01");
            s.Printed();
            s.Do("click ReLoadTest");
            Assert.Equal(shows, s.Printed().Contains("ad: interstitial shown"));
        }
        var other = new Session(level: 5).Do("click StartButton");
        while ((int)(Time.time * 7) % 4 == 0) other.Do("wait 0.01");
        other.Printed();
        other.Do("click ReLoadTest");
        Assert.DoesNotContain("ad: interstitial shown", other.Printed());
    }

    [Fact]
    public void TheDisplayModelStaysStillInALevel()
    {
        // In a level a swipe leaves the display model's yaw at 0.
        var s = new Session().Level().Do("touch 300 200", "touch 500 200");
        Assert.Equal(0, s.Ball.RotateShow.eulerAngles.y);
    }

    [Fact]
    public void AndroidCodesAndUnknownValuesRefused()
    {
        // Values outside either enum throw NotSupportedException.
        Assert.Equal(1, AdOrientation.Vertical.ToAndroid());
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 7, 8, 9 }, Array.ConvertAll(Enum.GetValues<AdSlotType>(), t => t.ToAndroid()));
        Assert.Throws<NotSupportedException>(() => ((AdOrientation)7).ToAndroid());
        Assert.Throws<NotSupportedException>(() => ((AdSlotType)42).ToAndroid());
    }
}
