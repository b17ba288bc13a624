/*
 * Plays the game through its own scene the way a user would, then checks the results. A Host from
 * StartGame taps, clicks, drags and waits in game time. Each test checks on-screen text, saved
 * Data values, the recorded analytics and tracking lists, and the captured console Output. Data is
 * seeded before StartGame so the scene reads it on start, and EngineLoop.Reset followed by a
 * second StartGame shows what survives a restart. Climb keeps a run alive by firing only while the
 * muzzle faces down. The last test calls Textline's mesh modifier directly on a VertexHelper, with
 * no scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using PathologicalGames;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

/// <summary>One short test for each job of shared/JOBS.md, driven through the start program's scene as a user drives it.</summary>
public class JobTests : GameTest
{
    /// <summary>Fires each time the muzzle points down, for the given game time; returns the shots.</summary>
    internal static int Climb(Host host, int gun, float seconds)
    {
        // The gun is found by its index under game/shake/guns, so the gun number must be one the
        // scene built.
        Transform gunTransform = host.Find("game/shake/guns/" + gun);
        float end = Time.time + seconds;
        float lastShot = -1f;
        int shots = 0;
        // Polling stops at the time limit or as soon as either game-over panel opens, so the count
        // covers only shots fired in a live run.
        while (Time.time < end && !host.IsOpen("game/overContinue") && !host.IsOpen("game/overAward"))
        {
            // Adding 40 to the z rotation gives the muzzle direction, and the extra 720 keeps the
            // sum positive before the modulo; for example z 230 gives 990 % 360 = 270, which is
            // straight down.
            float muzzle = (gunTransform.localEulerAngles.z + 40f + 720f) % 360f;
            // The window is 270 ± 25 degrees, and the 0.3 second gap stops one downward swing from
            // firing on every 0.02 second poll.
            if (muzzle > 245f && muzzle < 295f && Time.time - lastShot > 0.3f)
            {
                lastShot = Time.time;
                shots++;
                Tap(host, "game/touch");
            }
            host.Wait(0.02f);
        }
        return shots;
    }

    [Fact]
    public void StartShowsTheSavedMenuAndReportsTheLoadOnce()
    {
        Data.setJINBI(250);
        Data.setMaxOneGameScore(40);
        // Award times are stored in whole seconds (Ticks / 10,000,000); one hour ago leaves
        // 2:59:xx of a four-hour countdown, the same four hours that show as 3:59 right after a
        // claim.
        Data.setLastOnlineAwardTime(DateTime.Now.Ticks / 10000000L - 3600);

        Host host = StartGame();
        host.Wait(0.5f);

        Assert.Equal("250", host.Text("readybg/coin"));
        Assert.Equal("40", host.Text("readybg/bestScore"));
        Assert.Matches(new Regex(@"^2:59:\d+$"), host.Text("readybg/onlineBtn/text"));
        Assert.Contains("EVENT_TOKEN_RW_X_LOADED", com.adjust.sdk.Adjust.Tracked);
        Assert.Single(Umeng.Analytics.Events, "FirstOpenGame");
        Assert.Single(Umeng.Analytics.Events, e => e.StartsWith("CompleteLoading type=firstload"));
        // Among the lines of the scene dump that start with "open:", only readybg appears, so no
        // login or other panel opens for a player who already logged in today.
        Assert.Equal(new[] { "open: readybg" }, host.Show().Split('\n').Where(l => l.StartsWith("open:")));
    }

    [Fact]
    public void LoginOnTheNextDayGivesTheSecondDaysWeapon()
    {
        // A last login of yesterday with a streak of 1 makes today day 2 of the streak.
        Data.setLastLoginTime(DaysAgo(1));
        Data.setContinueDaysLogin(1);

        Host host = StartGame(loggedInToday: false);
        Assert.True(host.IsOpen("login"));
        // The grid has one tile for each of the fifteen streak days.
        Assert.Equal(15, host.Find("login/grid").childCount);
        Assert.Equal("DAY 2", host.Text("login/day"));

        host.Click("login/get");

        Assert.False(host.IsOpen("login"));
        // The day-2 reward is weapon 21; it is logged as a LOGIN payment at price 0 and counted
        // once as a login gun.
        Assert.Equal(1, Data.dataGun[21].getIsHave());
        Assert.Equal(1, Data.getLoginGetGunCount());
        Assert.Equal(2, Data.getContinueDaysLogin());
        Assert.Equal(Today, Data.getLastLoginTime());
        Assert.Contains("pay LOGIN item=21 amount=1 price=0", Umeng.Analytics.Events);

        // Data survives Reset, so moving the last login back to yesterday again makes the next
        // start look like the following day, now with a streak of 2.
        EngineLoop.Reset();
        Data.setLastLoginTime(DaysAgo(1));
        host = StartGame(loggedInToday: false);
        Assert.Equal("DAY 3", host.Text("login/day"));
        Transform tiles = host.Find("login/grid");
        Assert.Equal("CLAIMED", tiles.GetChild(0).Find("date").GetComponent<Text>().text);
        Assert.Equal("TODAY", tiles.GetChild(2).Find("date").GetComponent<Text>().text);
    }

    [Fact]
    public void CarouselSelectsByTapAndSwipeAndPreviewsTheCentredWeapon()
    {
        Host host = StartGame();

        // Each 175 units of leftward drag moves the carousel one weapon, so -350 centres weapon 2;
        // it is not owned, so the buy button shows its video progress and the play button is
        // hidden.
        host.Drag(-350f);
        host.Wait(0.5f);
        Assert.Equal("Gold AK47", host.Text("readybg/gunName"));
        Assert.Equal("0/5", host.Text("readybg/buyBtn0/text"));
        Assert.False(host.IsOpen("readybg/playBtn"));

        // Tapping a tile centres that weapon, here weapon 1, with its coin price of 200.
        Tap(host, "readybg/GunSelectShow/1");
        host.Wait(0.5f);
        Assert.Equal("Venom Gun", host.Text("readybg/gunName"));
        Assert.Equal("200", host.Text("readybg/buyBtn0/text"));

        // Holding a tile plays its fire animation and the first audio source's gunfire clip, and
        // logs a light vibration.
        host.Press("readybg/GunSelectShow/1");
        Assert.Equal("fire", Component<SkeletonGraphic>(host, "readybg/GunSelectShow/1/gunAnim").AnimationState.GetCurrent(0).animation.name);
        AudioSource fire = host.Root.GetComponents<AudioSource>()[0];
        Assert.True(fire.isPlaying);
        Assert.Equal("gunfire1", fire.clip.name);
        Assert.Contains("[vibration] light impact", Output.ToString());
        host.Release("readybg/GunSelectShow/1");

        // From weapon 1, -2800 is sixteen steps of 175, which lands on weapon 17.
        host.Drag(-2800f);
        host.Wait(0.5f);
        host.Press("readybg/GunSelectShow/17");
        host.Wait(1f);
        host.Release("readybg/GunSelectShow/17");
        host.Wait(1f);
        // After the hold ends, the preview goes back to a looping idle animation, and its particle
        // system does not loop.
        Spine.TrackEntry after = Component<SkeletonGraphic>(host, "readybg/GunSelectShow/17/gunAnim").AnimationState.GetCurrent(0);
        Assert.Equal("idle", after.animation.name);
        Assert.True(after.loop);
        Assert.False(Component<ParticleSystem>(host, "readybg/GunSelectShow/17/gunAnim/particle").loop);
    }

    [Fact]
    public void WeaponsAreBoughtWithCoinsOrWithEnoughVideos()
    {
        // 250 coins and 4 watched videos are the starting budget for both ways of buying.
        Data.setJINBI(250);
        Data.setrewardvideoCount(4);
        Host host = StartGame();

        Tap(host, "readybg/GunSelectShow/1");
        host.Wait(0.5f);
        host.Click("readybg/buyBtn0");
        // Weapon 1 costs 200, so 250 leaves 50; owning it brings back the play button.
        Assert.Equal(50, Data.getJINBI());
        Assert.Equal(1, Data.dataGun[1].getIsHave());
        Assert.True(host.IsOpen("readybg/playBtn"));
        Assert.Contains("pay COIN item=1 amount=1 price=200", Umeng.Analytics.Events);

        host.Drag(-175f);
        host.Wait(0.5f);
        // Weapon 2 shows 4 of 5 videos, and one click at that count makes it owned without
        // touching the coins.
        Assert.Equal("4/5", host.Text("readybg/buyBtn0/text"));
        host.Click("readybg/buyBtn0");
        Assert.Equal(1, Data.dataGun[2].getIsHave());

        host.Drag(-175f);
        host.Wait(0.5f);
        // Weapon 3 cannot be bought with the 50 coins left, so both the balance and ownership stay
        // as they were.
        host.Click("readybg/buyBtn0");
        Assert.Equal(50, Data.getJINBI());
        Assert.Equal(0, Data.dataGun[3].getIsHave());
    }

    [Fact]
    public void ARunClimbsByRecoilScoresAndEndsAfterTheLastShot()
    {
        Host host = StartGame();
        host.Click("readybg/playBtn");
        Transform gun = host.Find("game/shake/guns/0");

        // The first tap fires once, and recoil lifts the gun above y 20 within 0.1 seconds.
        Tap(host, "game/touch");
        host.Wait(0.1f);
        Assert.True(gun.localPosition.y > 20f);

        // The +1 counts the opening tap, so the total must match the saved lifetime fire count.
        int shots = Climb(host, 0, 20f) + 1;
        int score = int.Parse(host.Text("game/upUI/score"));
        Assert.True(score >= 50, "score " + score);
        Assert.True(Data.getJINBI() > 0);
        Assert.Equal(shots, Data.getAllFireCount());
        Assert.True(Data.getMaxOneGameScore() > 0);
        // The task pop-up for gun 0 shows the base targets, 50/100/200.
        Assert.Equal("Get 50/100/200 points", host.Text("game/taskFinish/taskFinishUI/text"));

        // About four seconds after the last shot the run is over and the continue panel opens.
        host.Wait(4f);
        Assert.True(host.IsOpen("game/overContinue"));
    }

    [Fact]
    public void GameOverOffersThreeContinuesThenCoinsThenATrialThenHome()
    {
        Data.setJINBI(10);
        Host host = StartGame();
        host.Click("readybg/playBtn");
        // Each of the three runs ends from a single tap and a 4 second wait, then continues
        // through the video button.
        for (int run = 0; run < 3; run++)
        {
            Tap(host, "game/touch");
            host.Wait(4f);
            host.Click("game/overContinue/video");
            Assert.False(host.IsOpen("game/overContinue"));
        }
        // After three continues, the next game over skips the continue panel and opens the coin
        // award panel.
        Climb(host, 0, 3f);
        host.Wait(4f);
        Assert.False(host.IsOpen("game/overContinue"));
        Assert.True(host.IsOpen("game/overAward"));
        int coins = int.Parse(host.Text("game/overAward/coins"));
        int times = int.Parse(host.Text("game/overAward/multiplier"));
        int before = Data.getJINBI();

        host.Click("game/overAward/xN");
        // Taking the multiplied award raises the balance by (times - 1) × coins; for example 20
        // coins at ×3 adds 40.
        Assert.Equal(before + (times - 1) * coins, Data.getJINBI());
        Assert.True(host.IsOpen("game/overOnceFree"));

        host.Click("game/overOnceFree/try");
        Assert.True(host.IsOpen("game"));
        // Exactly one gun is visible in the trial run, and it must be a weapon the player does not
        // own.
        int trial = Enumerable.Range(0, SceneBuilder.Guns).Single(i => host.IsOpen("game/shake/guns/" + i));
        Assert.Equal(0, Data.dataGun[trial].getIsHave());

        // Skipping the continue, taking ×1 and declining the trial leads back to the menu and
        // closes the game view.
        Tap(host, "game/touch");
        host.Wait(4f);
        host.Click("game/overContinue/skip");
        host.Click("game/overAward/x1");
        host.Click("game/overOnceFree/cancel");
        Assert.True(host.IsOpen("readybg"));
        Assert.False(host.IsOpen("game"));
    }

    [Fact]
    public void FreeCoinsComeFromTheGiftAndFromVideos()
    {
        Host host = StartGame();
        // With no saved award time the gift is ready at once.
        Assert.Equal("OPEN", host.Text("readybg/onlineBtn/text"));

        host.Click("readybg/onlineBtn");
        host.Wait(0.5f);
        // The first claim pays 100 and restarts the countdown, which shows 3:59 right away.
        Assert.Equal(100, Data.getJINBI());
        Assert.Matches(new Regex(@"^3:59:\d+$"), host.Text("readybg/onlineBtn/text"));

        // Clicking during the countdown opens the video gift dialog; confirming pays another 100
        // and brings the claim total to 2.
        host.Click("readybg/onlineBtn");
        Assert.True(host.IsOpen("readybg/giftDialog"));
        host.Click("readybg/giftDialog/ok");
        Assert.Equal(200, Data.getJINBI());
        Assert.Equal(2, Data.getAllGetOnlineAward());

        // The coin video pays 50, and the menu label updates at once.
        host.Click("readybg/adsCoinBtn");
        Assert.Equal(250, Data.getJINBI());
        Assert.Equal("250", host.Text("readybg/coin"));
    }

    [Fact]
    public void TaskRewardIsClaimedOnceThenTheChallengeStartsARun()
    {
        // This setData on gun 0 makes card0's first challenge claimable, which the badge shows as
        // 1, with three full stars.
        Data.dataGun[0].setData(250, 0, 0);
        Host host = StartGame();
        Assert.Equal("1", host.Text("readybg/taskBtn/badge"));

        host.Click("readybg/taskBtn");
        Assert.True(host.IsOpen("task/cards/card0/challenge0/award"));
        Assert.Equal(new[] { "star1", "star1", "star1" }, Enumerable.Range(0, 3).Select(i => Component<Image>(host, "task/cards/card0/challenge0/star" + i).sprite.name));

        // Claiming pays 50 and hides the award marker; the menu coin label catches up once the
        // task view closes.
        host.Click("task/cards/card0/challenge0");
        Assert.Equal(50, Data.getJINBI());
        Assert.Equal("50", host.Text("task/coin"));
        Assert.False(host.IsOpen("task/cards/card0/challenge0/award"));
        host.Click("task/close");
        Assert.Equal("50", host.Text("readybg/coin"));

        host.Click("readybg/taskBtn");
        // A challenge already claimed opens its pop-up instead and pays nothing; its play button
        // starts a run with that card's gun.
        host.Click("task/cards/card0/challenge0");
        Assert.Equal(50, Data.getJINBI());
        Assert.Equal("CHALLENGE\n1", host.Text("task/popup/title"));
        host.Click("task/popup/play");
        Assert.True(host.IsOpen("game/shake/guns/0"));

        // Going home through pause shows the badge at 0, since nothing is left to claim.
        host.Click("game/upUI/pauseBtn");
        host.Click("game/pause/home");
        Assert.Equal("0", host.Text("readybg/taskBtn/badge"));
    }

    [Fact]
    public void AchievementsShowProgressAndThePopUp()
    {
        // 250 shots and a best of 120 complete the first card and leave card3, with its target of
        // 500 shots, at 250/500 = 0.5.
        Data.setAllFireCount(250);
        Data.setMaxOneGameScore(120);
        Host host = StartGame();

        host.Click("readybg/achievementBtn");
        Assert.False(host.IsOpen("readybg"));
        Assert.Equal("achievementDone0", Component<Image>(host, "achievement/scroll/card0/image").sprite.name);
        Assert.False(host.IsOpen("achievement/scroll/card0/slider"));
        Assert.Equal("achievementTodo3", Component<Image>(host, "achievement/scroll/card3/image").sprite.name);
        Assert.Equal(0.5f, Component<Slider>(host, "achievement/scroll/card3/slider").value, 3);

        host.Click("achievement/scroll/card3");
        Assert.Equal("Shoot 500 times\n250/500", host.Text("achievement/popup/text"));
        host.Click("achievement/popup/close");
        host.Click("achievement/close");
        Assert.True(host.IsOpen("readybg"));
    }

    [Fact]
    public void ShopListsOnlyOwnedWeaponsScrolledToTheSelectedOne()
    {
        // Weapon 0 is owned from the start, so with weapons 2 and 5 added the shop should list
        // exactly 0, 2 and 5.
        Data.dataGun[2].setIsHave(1);
        Data.dataGun[5].setIsHave(1);
        Host host = StartGame();
        // -875 is five carousel steps of 175, which selects weapon 5.
        host.Drag(-875f);
        host.Wait(0.5f);

        host.Click("readybg/shopBtn");

        Assert.True(host.IsOpen("shop"));
        Assert.False(host.IsOpen("readybg"));
        Assert.Equal(new[] { 0, 2, 5 }, Enumerable.Range(0, SceneBuilder.Guns).Where(i => host.IsOpen("shop/scroll/grid/item" + i)));
        // The grid opens scrolled to y 1800, where the selected weapon 5 sits.
        Assert.Equal(1800f, host.Find("shop/scroll/grid").localPosition.y);
        host.Click("shop/close");
        Assert.True(host.IsOpen("readybg"));
    }

    [Fact]
    public void SettingsTurnSoundAndVibrationOffAndKeepThem()
    {
        Host host = StartGame();
        host.Click("readybg/setBtn");
        Assert.Equal("Sound:ON", host.Text("set/sound/text"));

        // Restore and terms only write their button names to the console.
        host.Click("set/sound");
        host.Click("set/vibration");
        host.Click("set/restore");
        host.Click("set/terms");

        Assert.Equal("Sound:OFF", host.Text("set/sound/text"));
        Assert.Equal("Vibration:OFF", host.Text("set/vibration/text"));
        // Sound off sets every audio source on the root to volume 0.
        Assert.All(host.Root.GetComponents<AudioSource>(), s => Assert.Equal(0f, s.volume));
        Assert.Contains("RestorePurchasesXYBtn", Output.ToString());
        Assert.Contains("TermsPrivacyXYBtn", Output.ToString());

        // A restart reads both switches back as off, and tapping a carousel weapon no longer logs
        // a vibration.
        EngineLoop.Reset();
        host = StartGame();
        host.Click("readybg/setBtn");
        Assert.Equal("Sound:OFF", host.Text("set/sound/text"));
        Assert.Equal("Vibration:OFF", host.Text("set/vibration/text"));
        Assert.All(host.Root.GetComponents<AudioSource>(), s => Assert.Equal(0f, s.volume));
        host.Click("set/close");
        Tap(host, "readybg/GunSelectShow/0");
        Assert.DoesNotContain("[vibration]", Output.ToString());
    }

    [Fact]
    public void AdsRotateHideTheBannerInARunAndReportOncePerPlacement()
    {
        Host host = StartGame();
        // A banner is shown from the start.
        Assert.Contains("[ads] AdMob shows banner", Output.ToString());

        // Two coin videos go to two different networks in turn, and starting a run hides the
        // banner after the second video.
        host.Click("readybg/adsCoinBtn");
        host.Click("readybg/adsCoinBtn");
        host.Click("readybg/playBtn");

        string output = Output.ToString();
        Assert.Contains("[ads] Audience Network shows RewardedVideoAd", output);
        Assert.Contains("[ads] AdMob shows rewarded video", output);
        Assert.Contains("[ads] AdMob hides banner", output.Substring(output.IndexOf("AdMob shows rewarded video")));
        // Each rewarded video tracks a reward token and a completion event, but the
        // first-completion event is logged only once.
        Assert.Equal(2, com.adjust.sdk.Adjust.Tracked.Count(e => e == "EVENT_TOKEN_RW_2_REWARD"));
        Assert.Single(Umeng.Analytics.Events, "FirstCompleteVideo");
        Assert.Equal(2, Umeng.Analytics.Events.Count(e => e == "CompleteVideo"));
    }

    [Fact]
    public void PoolExamplesSpawnAndDespawnOnTheirTimers()
    {
        // The pool examples run in their own scene, without the game.
        Host host = Host.Start(SceneBuilder.BuildPools());
        host.Wait(4f);
        Transform audio = host.Find("Audio");
        // After 4 seconds exactly one music clone has spawned, and it is playing.
        Assert.Single(Enumerable.Range(0, audio.childCount), i => audio.GetChild(i).name == "music(Clone)");
        Assert.True(audio.Find("music(Clone)").GetComponent<AudioSource>().isPlaying);

        host.Wait(2f);
        string output = Output.ToString();
        Assert.Contains("Delegate ran for pool Audio", output);
        Assert.Contains("OnSpawned running for 'sound(Clone)' in pool 'Audio'", output);
        Assert.Contains("OnDespawned unning for 'sparks(Clone)' in pool 'Particles'", output);
    }

    [Fact]
    public void TextlineSpreadsGlyphsBySpacingTimesTheirPlace()
    {
        var vh = new VertexHelper();
        // Three glyph quads, each 10 wide, sit at x 0, 10 and 20.
        foreach (float x in new[] { 0f, 10f, 20f })
        {
            vh.AddUIVertexQuad(new[] { x, x, x + 10f, x + 10f }.Select(v => new UIVertex { position = new Vector3(v, 0f) }).ToArray());
        }
        var line = new GameObject("text").AddComponent<Textline>();
        line._textSpacing = 5f;

        line.ModifyMesh(vh);

        var moved = new List<UIVertex>();
        vh.GetUIVertexStream(moved);
        // The stream gives six vertices per quad (x, x, x+10, x+10, x+10, x), and glyph i moves by
        // 5 × i: the second goes from 10..20 to 15..25, the third from 20..30 to 30..40.
        Assert.Equal(new[] { 0f, 0f, 10f, 10f, 10f, 0f, 15f, 15f, 25f, 25f, 25f, 15f, 30f, 30f, 40f, 40f, 40f, 30f }, moved.Select(v => v.position.x));
    }
}
