/*
 * Plays the game as a player would, one test per action. Each test builds a Session, drives it
 * with Do commands (touch, release, wait, click, trigger, key and focus), then checks game state,
 * UI children found by index through Shown and Text, and the lines the stubs print. Printed
 * returns what was printed since its previous call, so a bare call drops earlier output before the
 * step under test.
 */
using System;
using System.Linq;
using ByteDance.Union;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test for each thing a player does, played through the player.</summary>
public class PlayTests
{
    [Fact]
    public void StartAndLoadShowsHomeWithDefaultSave()
    {
        var s = new Session();
        // The loading step holds scene activation for about one and a half seconds before the game
        // scene becomes active; the pattern accepts any hundredths digit.
        Assert.Matches(@"Soccer_se active after 1\.5\d s", s.Printed());
        // A fresh save starts at level 1 with 100 gold on the home screen, owning only cloth 0.
        Assert.Equal((1, 100, Status.Home), (s.Gm.Level, s.Gm.Gold, s.Gm.GameStatus));
        Assert.Equal(new[] { 0 }, s.Gm.Setting.HasCloth);
        // PlayerPrefs.GetInt returns 0 for a missing key, so reading 1 shows the start wrote the
        // level.
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Same(s.Gm, Object.FindObjectOfType<GameManager_st>());
        Assert.Null(GameObject.Find("LoadingCanvas"));
        Assert.True(s.Shown(1));
    }

    [Fact]
    public void SwipeTurnsTheDisplayModel()
    {
        // Two touch frames 200 px apart make one swipe; the turn is to the left, so the yaw reads
        // as 360 minus the angle.
        var s = new Session().Do("touch 300 500", "touch 500 500");
        // 200 px of 1080 in a 1/60 s frame, times 10: about 111 degrees to the left.
        Assert.Equal(360 - 111.1f, s.Ball.RotateShow.eulerAngles.y, 0.5f);
    }

    [Fact]
    public void StartButtonPlacesTheLevel()
    {
        // Starting a level sets the ball at height 0.465, widens the camera to 70 degrees and
        // shows gold 100 and level 1 in UI children 2 and 10.
        var s = new Session().Do("click StartButton");
        Assert.Equal(Status.inGame, s.Gm.GameStatus);
        Assert.Equal(0.465f, s.Ball.transform.position.y, 3);
        Assert.Equal(70, Camera.main.fieldOfView);
        Assert.Equal(("100", "1"), (s.Text(2, 0), s.Text(10, 0)));
        // The ball's collider is handed to the fourth net cloth of the standard scene, so that
        // cloth collides with the ball.
        var nets = GameObject.Find("StandardScene(Clone)").transform.GetChild(3).GetChild(1);
        Assert.Same(s.Ball.GetComponent<SphereCollider>(), nets.GetChild(3).GetComponent<Cloth>().sphereColliders[0].first);
        Assert.True(s.Shown(11));
        var ball = s.Ball.transform.position;
        var wall = Object.FindObjectOfType<ManWell>().transform;
        // The wall stands at 0.4 of the ball's x, facing along the reverse of the ball's ground
        // direction from the origin: a ball at x 5, z -10 puts it at x 2.
        Assert.Equal(ball.x * 0.4f, wall.position.x, 2);
        Assert.True((wall.rotation * Vector3.forward + new Vector3(ball.x, 0, ball.z).normalized).magnitude < 0.01f, "the wall faces the goal");
        // The kicker stands on the ball's ground spot, turned to the heading from the ball toward
        // the origin plus 30 degrees, wrapped into 0 to 360: a ball at x 0, z -10 gives atan2(0,
        // 10) = 0 and a yaw of 30.
        var kicker = s.Ball.JulyKickControl.transform;
        Assert.Equal((ball.x, ball.z), (kicker.position.x, kicker.position.z));
        Assert.Equal((MathF.Atan2(-ball.x, -ball.z) * Mathf.Rad2Deg + 30 + 360) % 360, kicker.eulerAngles.y, 1);
    }

    [Fact]
    public void TutorialTurnsThePageThenCloses()
    {
        // While tutorial panel 11 is open the ball stays Done; the first ClickButton swaps page 0
        // for page 1, the second hides the panel and lets the ball stand by.
        var s = new Session().Do("click StartButton");
        Assert.Equal(Ball_st.State.Done, s.Ball.TouchState);
        s.Do("click ClickButton");
        Assert.True(s.Shown(11, 1) && !s.Shown(11, 0));
        Assert.Equal(Ball_st.State.Done, s.Ball.TouchState);
        s.Do("click ClickButton");
        Assert.False(s.Shown(11));
        Assert.Equal(Ball_st.State.Standby, s.Ball.TouchState);
    }

    [Fact]
    public void AimLockAndKick()
    {
        // The first frame of a touch takes the finger, the second starts the aim, the third draws the arrow.
        var s = new Session().Level().Do("touch 540 300", "touch 540 300", "wait 0.02");
        // Screen y counts up from the bottom, so fraction is how far the touch lies below the ball
        // as a share of the 1920-pixel height; green emission falls from 1 to 0.137 when the arrow
        // reaches length 3.
        float fraction = (Camera.main.WorldToScreenPoint(s.Ball.transform.position).y - 300) / 1920;
        Assert.Equal(13 * fraction, s.Ball.KickDirArrow.localScale.z, 2);
        Assert.Equal(1 + (0.137f - 1) * 13 * fraction / 3, s.Ball.ArrowColor.GetColor("_EmissionColor").g, 3);
        // Held 0.6 s, the aim locks: Kick state, unchanged arrow length, the small lock marker and
        // the Lock sound.
        s.Do("wait 0.6");
        Assert.Equal(Ball_st.State.Kick, s.Ball.TouchState);
        Assert.Equal(13 * fraction, s.Ball.KickDirArrow.localScale.z, 2);
        Assert.True(s.Ball.LockSmall.gameObject.activeSelf);
        Assert.Contains("sound: Lock", s.Printed());
        var ballAt = s.Ball.transform.position;
        // Within 0.7 s of release the kicker animation gets GoKick, but the Kick sound comes only
        // in the next 0.15 s.
        s.Do("release", "wait 0.7");
        Assert.True(s.Ball.JulyKickControl.GetBool("GoKick"));
        Assert.DoesNotContain("sound: Kick", s.Printed());
        s.Do("wait 0.15");
        Assert.Contains("sound: Kick", s.Printed());
        // Along the aim, from the locked ground point through the ball, lifted by tan(18 degrees) of its length.
        var ray = Camera.main.ScreenPointToRay(new Vector3(540, 300));
        new Plane(Vector3.up, new Vector3(0, 0.165f, 0)).Raycast(ray, out float d);
        var aim = ballAt - (ray.origin + ray.direction * d);
        var lifted = (aim + aim.magnitude * 0.325f * Vector3.up).normalized;
        // Direction must match the lifted aim within 0.01 and speed be 98 to 100 percent of 120
        // times fraction, with no spin for a straight release.
        Assert.True((lifted - s.Body.velocity.normalized).magnitude < 0.01f);
        Assert.InRange(s.Body.velocity.magnitude / (fraction * 120), 0.98f, 1);
        Assert.True(s.Body.velocity.z > 0, "toward the goal");
        Assert.Equal(Vector3.zero, s.Body.angularVelocity);
    }

    [Fact]
    public void GoalNetAndMiss()
    {
        // One second after release a net hit raises drag to 1000, halting the ball, and 0.15 s
        // later it is back to 0.1.
        var s = new Session().Level().Lock().Do("release", "wait 1", "trigger Net_tag");
        Assert.Equal(1000, s.Body.drag);
        s.Do("wait 0.15");
        Assert.Equal(0.1f, s.Body.drag);
        // A goal moves to level 2, adds 10 gold, prints the Goal sound then vibrate, and lights
        // the fire for under 3 s; then labels update and the shot is back at Start.
        s.Do("trigger Goal_tag");
        Assert.Equal((2, 110), (s.Gm.Level, s.Gm.Gold));
        Assert.Contains("sound: Goal\nvibrate", s.Printed());
        Assert.True(s.Ball.Fire.activeSelf);
        s.Do("wait 3");
        Assert.False(s.Ball.Fire.activeSelf);
        Assert.Equal(("110", "2"), (s.Text(2, 0), s.Text(10, 0)));
        Assert.Equal(Ball_st.KickStatus.Start, s.Ball.KickNow);

        // A second shot aimed low at y 200 with no goal trigger brings up UI child 0 between 2.7
        // and 2.85 s after release; it is gone 4.1 s later and the level stays 2.
        s.Do("click ClickButton", "click ClickButton", "touch 540 200", "wait 0.7", "release", "wait 2.7");
        Assert.False(s.Shown(0));
        s.Do("wait 0.15");
        Assert.True(s.Shown(0));
        s.Do("wait 4.1");
        Assert.False(s.Shown(0));
        Assert.Equal(Ball_st.KickStatus.Start, s.Ball.KickNow);
        Assert.Equal(2, s.Gm.Level);
    }

    [Fact]
    public void WallSlidesThenFallsWhenHit()
    {
        var s = new Session().Level();
        var wall = Object.FindObjectOfType<ManWell>().transform;
        float start = wall.position.x, min = start, max = start;
        // Over 120 steps of 0.02 s, 2.4 s in all, the wall slides between its start and 0.8 higher
        // in x.
        for (int i = 0; i < 120; i++)
        {
            s.Do("wait 0.02");
            min = Math.Min(min, wall.position.x);
            max = Math.Max(max, wall.position.x);
        }
        Assert.Equal(start, min, 1);
        Assert.Equal(start + 0.8f, max, 1);
        // A hit stops the slide and makes the first three children's bodies non-kinematic, handing
        // them to physics.
        s.Do("trigger wall", "wait 0.05");
        float stopped = wall.position.x;
        s.Do("wait 0.5");
        Assert.Equal(stopped, wall.position.x);
        Assert.All(Enumerable.Range(0, 3), i => Assert.False(wall.GetChild(i).GetComponent<Rigidbody>().isKinematic));
    }

    [Fact]
    public void TimedModeCountsGoalsUntilTheEnd()
    {
        // OneMin starts a clock at 90 in UI child 9; 4.6 s later, after a goal, it shows 86 and
        // the ball has moved.
        var s = new Session().Do("click OneMin", "click ClickButton", "click ClickButton");
        Assert.Equal("90", s.Text(9));
        var first = s.Ball.transform.position;
        s.Do("wait 1.5", "trigger Goal_tag", "wait 3.1");
        Assert.Equal("86", s.Text(9));
        Assert.NotEqual(first, s.Ball.transform.position);
        s.Do("click ClickButton", "click ClickButton");
        // The back key is ignored in timed mode.
        s.Do("key Escape");
        Assert.Equal(Status.inGame, s.Gm.GameStatus);
        s.Printed();
        // When the clock ends the ball stops taking touches, the result panel shows goals and
        // best, both 1, and an interstitial ad is shown.
        s.Do("wait 89");
        Assert.Equal(Ball_st.State.Done, s.Ball.TouchState);
        Assert.True(s.Shown(9, 0));
        Assert.Equal(("1", "1"), (s.Text(9, 0, 0, 0), s.Text(9, 0, 0, 1)));
        Assert.Contains("ad: interstitial shown", s.Printed());
        // A goal trigger after the end leaves level 2, 110 gold and Done; OneMinGoToMain returns
        // home and hides panel 9.
        s.Do("trigger Goal_tag", "wait 3.2");
        Assert.Equal((2, 110, Ball_st.State.Done), (s.Gm.Level, s.Gm.Gold, s.Ball.TouchState));
        s.Do("click OneMinGoToMain");
        Assert.Equal(Status.Home, s.Gm.GameStatus);
        Assert.False(s.Shown(9));
    }

    [Fact]
    public void StoreBuysAndEquips()
    {
        // The store narrows the camera to 18.2 degrees; tab 1, item 2 dresses the ball in Ball2
        // and shows its price, 100.
        var s = new Session().Do("click StoreButton");
        Assert.Equal((Status.Store, 18.2f, "100"), (s.Gm.GameStatus, Camera.main.fieldOfView, s.Text(2, 0)));
        s.Do("click StoreSelectButton 1", "click ItemSelectButton 2");
        Assert.Equal("Ball2", s.Ball.GetComponent<MeshRenderer>().material.name);
        Assert.Equal("100", s.Text(7, 7, 0));
        // Buying spends all 100 gold, equips ball 2 and appends it after the default 0; equipping
        // item 0 and closing restores Ball0 and home.
        s.Do("click BuyButton");
        Assert.Equal(0, s.Gm.Gold);
        Assert.Equal(2, s.Gm.Setting.BallNum);
        Assert.Equal(new[] { 0, 2 }, s.Gm.Setting.HasBall);
        Assert.True(s.Shown(7, 8));
        s.Do("click ItemSelectButton 0", "click EquipBUTTON", "click StoreClose");
        Assert.Equal((0, Status.Home), (s.Gm.Setting.BallNum, s.Gm.GameStatus));
        Assert.Equal("Ball0", s.Ball.GetComponent<MeshRenderer>().material.name);
    }

    [Fact]
    public void SettingsToggleSoundAndVibration()
    {
        // The two checkbox images under UI child 6 are white while on and clear once off; with
        // both off a goal prints no sound or vibrate line.
        var s = new Session().Do("click SettingButton");
        Assert.Equal(Status.Setting, s.Gm.GameStatus);
        Assert.Equal(Color.white, s.Ball.UI.GetChild(6).GetChild(0).GetComponent<UnityEngine.UI.Image>().color);
        s.Do("click SoundCheck", "click VibrateCheck");
        Assert.False(s.Gm.Setting.EnableSound || s.Gm.Setting.EnableVibrate);
        Assert.All(new[] { 0, 1 }, i => Assert.Equal(Color.clear, s.Ball.UI.GetChild(6).GetChild(i).GetComponent<UnityEngine.UI.Image>().color));
        s.Do("click SettingPanelOK", "click StartButton", "trigger Goal_tag");
        Assert.Equal(2, s.Gm.Level);
        var printed = s.Printed();
        Assert.DoesNotContain("sound:", printed);
        Assert.DoesNotContain("vibrate", printed);
    }

    [Fact]
    public void BackKeyOnEachScreen()
    {
        // Escape leaves settings, the store (restoring the 53.7-degree camera) and a level for
        // home; at home it quits, and Application.Quit saves PlayerPrefs before setting
        // Engine.QuitRequested.
        var s = new Session().Do("click SettingButton", "key Escape");
        Assert.Equal(Status.Home, s.Gm.GameStatus);
        Assert.False(s.Shown(6));
        s.Do("click StoreButton", "key Escape");
        Assert.Equal((Status.Home, 53.7f), (s.Gm.GameStatus, Camera.main.fieldOfView));
        Assert.False(s.Shown(7));
        s.Do("click StartButton", "key Escape");
        Assert.Equal(Status.Home, s.Gm.GameStatus);
        Assert.True(s.Shown(1));
        s.Do("key Escape");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SaveOnFocusLossAndQuitRestoresOnNextStart()
    {
        // Losing focus saves level 2, 110 gold and sound off, which a new session on the same
        // prefs file reads back; the second run quits through two back keys, so a third starts at
        // level 3 with 120 gold.
        var s = new Session().Do("click StartButton", "trigger Goal_tag", "click SettingButton", "click SoundCheck", "focus off");
        var again = new Session(prefs: s.Prefs);
        Assert.Equal((2, 110, false), (again.Gm.Level, again.Gm.Gold, again.Gm.Setting.EnableSound));
        again.Do("click StartButton", "trigger Goal_tag", "key Escape", "key Escape");
        var third = new Session(prefs: s.Prefs);
        Assert.Equal((3, 120, false), (third.Gm.Level, third.Gm.Gold, third.Gm.Setting.EnableSound));
    }

    [Fact]
    public void AdsLoadShowAndReward()
    {
        var s = new Session();
        var printed = s.Printed();
        Assert.Contains("ad: load RewardVideo", printed);
        Assert.Contains("ad: load InteractionAd", printed);
        // A focus gain right after startup loads no second reward video.
        s.Do("focus on");
        Assert.DoesNotContain("ad: load RewardVideo", s.Printed());
        // ShowAd shows the interstitial once and a second click nothing; AddGold grants 100 gold,
        // and after that a focus gain loads both ads again.
        s.Do("click ShowAd");
        Assert.Contains("ad: interstitial shown", s.Printed());
        s.Do("click ShowAd");
        Assert.DoesNotContain("ad: interstitial shown", s.Printed());
        s.Do("click AddGold");
        Assert.Equal(200, s.Gm.Gold);
        s.Do("focus on");
        printed = s.Printed();
        Assert.Contains("ad: load RewardVideo", printed);
        Assert.Contains("ad: load InteractionAd", printed);
    }

    /// <summary>
    /// Keeps the last callback as text for comparison.
    /// </summary>
    class Listener : IDislikeInteractionListener
    {
        public string Got;
        public void OnSelected(int position, string value) => Got = position + " " + value;
        public void OnCancel() => Got = "cancel";
    }

    [Fact]
    public void AdSdkPieces()
    {
        var s = new Session();
        s.Printed();
        // Each bridge call prints one android line with class, method and arguments joined by
        // commas, so true prints as True.
        var dislike = new AdDislike(new AndroidJavaObject("TTAdDislike"));
        dislike.ShowDislikeDialog();
        dislike.SetDislikeInteractionCallback(new Listener());
        new DrawFeedAd(new AndroidJavaObject("TTDrawFeedAd")).SetCanInterruptVideoPlay(true);
        var printed = s.Printed();
        Assert.Contains("android: TTAdDislike.showDislikeDialog()", printed);
        Assert.Contains("android: TTAdDislike.setDislikeInteractionCallback(", printed);
        Assert.Contains("android: TTDrawFeedAd.setCanInterruptVideoPlay(True)", printed);
        var listener = new Listener();
        // The callback passes onSelected and onCancel straight to the listener.
        var callback = new DislikeInteractionCallback(listener);
        callback.onSelected(2, "not interested");
        Assert.Equal("2 not interested", listener.Got);
        callback.onCancel();
        Assert.Equal("cancel", listener.Got);
        Assert.Equal((2, 7), (AdOrientation.Horizontal.ToAndroid(), AdSlotType.RewardVideo.ToAndroid()));
    }
}
