/*
 * Checks the game rules that the user-level jobs rest on, reaching inside the scene where no
 * button exposes the state. Private reads or writes non-public instance fields through reflection,
 * and ResetBgObstacle is called by reflection too. AdLines picks the ad lines out of the captured
 * console Output, and GameOver ends a run with one tap and a wait. The tests cover the task pop-up
 * queue, ad rotation and fallback, interstitial gating, once-only analytics, daily limits,
 * streaks, obstacle layouts, coin bands, recoil bands and clearing the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the jobs rest on, driven through the scene where a user can reach them.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Output holds the whole captured console, so lines from earlier starts in the same test count
    /// unless the buffer is cleared first.
    /// </summary>
    List<string> AdLines(string kind)
    {
        return Output.ToString().Split('\n').Where(l => l.StartsWith("[ads]") && l.Contains(kind)).ToList();
    }

    /// <summary>
    /// A null value means read only, so null can never be written; the field must exist on the
    /// object's runtime type.
    /// </summary>
    static object Private(object target, string field, object value = null)
    {
        FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
        if (value != null)
        {
            f.SetValue(target, value);
        }
        return f.GetValue(target);
    }

    /// <summary>
    /// A single shot and a 4 second wait end the run and open the continue panel.
    /// </summary>
    static void GameOver(Host host)
    {
        Tap(host, "game/touch");
        host.Wait(4f);
    }

    [Fact]
    public void TaskPopUpsQueueInARingOfNineShownOneAtATime()
    {
        Host host = StartGame();
        host.Click("readybg/playBtn");
        var queue = Component<TaskFinishMgr>(host, "game/taskFinish");
        // Ten tasks are queued, one for each of guns 0 to 9.
        for (int gun = 0; gun < 10; gun++)
        {
            queue.AddShow(gun, 0, 2);
        }

        var shown = new List<string>();
        // Twelve seconds are stepped one frame at a time, and a text is recorded only when it
        // differs from the last one seen.
        for (int frame = 0; frame < 12 * 60; frame++)
        {
            host.Wait(Host.FrameSeconds);
            string text = host.IsOpen("game/taskFinish/taskFinishUI") ? host.Text("game/taskFinish/taskFinishUI/text") : null;
            if (text != null && (shown.Count == 0 || shown[shown.Count - 1] != text))
            {
                shown.Add(text);
            }
        }

        // The ring holds nine, so gun 9's task shows first and gun 0's is never shown; each target
        // scales with the gun, for example gun 3 gives 65/130/260.
        int[] order = { 9, 1, 2, 3, 4, 5, 6, 7, 8 };
        Assert.Equal(order.Select(g => string.Format("Get {0}/{1}/{2} points", 50 + g * 5, 100 + g * 10, 200 + g * 20)), shown);
    }

    [Fact]
    public void RewardVideosRotateOverTheNetworksAndFallBackWhenOneHasNoAd()
    {
        Host host = StartGame();
        TotalAdsSdkManager ads = TotalAdsSdkManager.Instance;
        // Four calls in a row, then a 36 second wait before the fifth, give the expected order of
        // networks.
        for (int i = 0; i < 4; i++)
        {
            ads.ShowRewardVideo(5);
        }
        host.Wait(36f);
        ads.ShowRewardVideo(5);
        Assert.Equal(new[] { "Audience Network", "AdMob", "Unity Ads", "Unity Ads", "Audience Network" },
            AdLines("shows").Where(l => !l.Contains("banner")).Select(l => l.Contains("Audience") ? "Audience Network" : l.Contains("AdMob") ? "AdMob" : "Unity Ads"));
        // Each of the five videos shown adds to the saved video count.
        Assert.Equal(5, Data.getrewardvideoCount());

        EngineLoop.Reset();
        // With two of the networks set to have no ad, both calls fall back to the third, yet only
        // one rewarded video is shown; the saved count goes from 5 to 6.
        AudienceNetwork.AudienceAd.NoFill = true;
        UnityEngine.Advertisements.Advertisement.NoFill = true;
        // Clearing the buffer keeps the first start's lines out of AdLines.
        Output.GetStringBuilder().Clear();
        host = StartGame();
        TotalAdsSdkManager.Instance.ShowRewardVideo(5);
        TotalAdsSdkManager.Instance.ShowRewardVideo(5);
        Assert.Single(AdLines("shows rewarded video"));
        Assert.Equal(6, Data.getrewardvideoCount());
    }

    [Fact]
    public void InterstitialsShowOnlyWhileAdsAreAllowedAndOncePerResume()
    {
        Host host = StartGame();
        // After RemoveAds, neither a resume nor a direct call shows an interstitial or tracks the
        // show token.
        TotalAdsSdkManager.Instance.RemoveAds();
        host.Pause(true);
        host.Pause(false);
        TotalAdsSdkManager.Instance.ShowInterstitial(2);
        Assert.Empty(AdLines("interstitial").Concat(AdLines("InterstitialAd")));
        Assert.DoesNotContain("EVENT_TOKEN_INTERSTITIAL_SHOW", com.adjust.sdk.Adjust.Tracked);

        // Once InitCanAds allows ads again, two pause and resume cycles give only one interstitial
        // and one tracked token.
        TotalAdsSdkManager.Instance.InitCanAds();
        host.Pause(true);
        host.Pause(false);
        host.Pause(true);
        host.Pause(false);
        Assert.Single(AdLines("InterstitialAd"));
        Assert.Single(com.adjust.sdk.Adjust.Tracked, "EVENT_TOKEN_INS_3_SHOW");
    }

    [Fact]
    public void OnceOnlyAnalyticsEventsFireOnceAcrossStartsRunsAndVideos()
    {
        // Two starts, each with one coin video and one run.
        for (int start = 0; start < 2; start++)
        {
            EngineLoop.Reset();
            Host host = StartGame();
            host.Click("readybg/adsCoinBtn");
            host.Click("readybg/playBtn");
        }
        foreach (string once in new[] { "FirstOpenGame", "FirstPlayGame", "FirstRequestVideo", "FirstCompleteVideo" })
        {
            Assert.Single(Umeng.Analytics.Events, once);
        }
        // Across both starts the first-load event appears once and the plain load event twice.
        Assert.Single(Umeng.Analytics.Events, e => e.StartsWith("CompleteLoading type=firstload"));
        Assert.Equal(2, Umeng.Analytics.Events.Count(e => e.StartsWith("CompleteLoading type=load")));
        Assert.Equal(2, Umeng.Analytics.Events.Count(e => e == "CompleteVideo"));
    }

    [Fact]
    public void CoinVideoGiftVideoAndItemOffersKeepTheirDailyLimits()
    {
        // The last coin video was yesterday, so the daily count of 3 starts over; of four clicks
        // only three pay 50, which takes 0 coins to 150.
        Data.setLastAdsCionTime(DaysAgo(1));
        Data.setTodayAdsCionCount(3);
        // The online award was just claimed, so its countdown is running; with a video gift an
        // hour ago, clicking offers no gift dialog.
        Data.setLastOnlineAwardTime(DateTime.Now.Ticks / 10000000L);
        Data.setLastAdsOnlineTime(DateTime.Now.AddHours(-1).ToString("yyyyMMddHHmmss"));
        Host host = StartGame();

        for (int click = 0; click < 4; click++)
        {
            host.Click("readybg/adsCoinBtn");
        }
        Assert.Equal(150, Data.getJINBI());
        Assert.Equal(Today, Data.getLastAdsCionTime());

        host.Click("readybg/onlineBtn");
        Assert.False(host.IsOpen("readybg/giftDialog"));
        // Moving the last video gift two days back brings the dialog back and sets today's count
        // to 1.
        Data.setLastAdsOnlineTime(DateTime.Now.AddDays(-2).ToString("yyyyMMddHHmmss"));
        host.Click("readybg/onlineBtn");
        Assert.True(host.IsOpen("readybg/giftDialog"));
        Assert.Equal(1, Data.getTodayAdsOnlineCount());
        host.Click("readybg/giftDialog/cancel");

        host.Click("readybg/playBtn");
        // The shield offer appears three times in one run; the fourth click opens nothing.
        for (int offer = 0; offer < 3; offer++)
        {
            host.Click("game/upUI/hudunBtn");
            Assert.Equal("Get a shield ？", host.Text("game/getDaoju/text"));
            host.Click("game/getDaoju/cancel");
        }
        host.Click("game/upUI/hudunBtn");
        Assert.False(host.IsOpen("game/getDaoju"));
    }

    [Fact]
    public void LoginStreakRestartsAfterAGapAndAfterDayFifteen()
    {
        // A three-day gap resets a streak of 5 to day 1, which pays 100 coins.
        Data.setLastLoginTime(DaysAgo(3));
        Data.setContinueDaysLogin(5);
        Host host = StartGame(loggedInToday: false);
        Assert.Equal("DAY 1", host.Text("login/day"));
        host.Click("login/get");
        Assert.Equal(100, Data.getJINBI());
        Assert.Equal(1, Data.getContinueDaysLogin());

        EngineLoop.Reset();
        // A streak that reached 15 also starts over at day 1.
        Data.setLastLoginTime(DaysAgo(1));
        Data.setContinueDaysLogin(15);
        host = StartGame(loggedInToday: false);
        Assert.Equal("DAY 1", host.Text("login/day"));

        EngineLoop.Reset();
        Data.setLastLoginTime(DaysAgo(1));
        Data.setContinueDaysLogin(1);
        // Day 2's weapon is already owned, so the claim pays coins, taking the balance to 200, and
        // counts no login gun.
        Data.dataGun[21].setIsHave(1);
        host = StartGame(loggedInToday: false);
        host.Click("login/get");
        Assert.Equal(200, Data.getJINBI());
        Assert.Equal(0, Data.getLoginGetGunCount());
    }

    [Fact]
    public void PresetLayoutsAppearOnlyOnceTheScorePassesTheirStart()
    {
        Host host = StartGame();
        host.Click("readybg/playBtn");
        var game = Component<MainGame>(host, "game");
        MethodInfo reset = typeof(MainGame).GetMethod("ResetBgObstacle", BindingFlags.Instance | BindingFlags.NonPublic);
        Transform bg = host.Find("game/shake/bg0");
        // Writes the score label, runs ResetBgObstacle 20 times and counts the active type-3
        // obstacles that land at y -240.
        Func<string, int> blocksAfterResets = score =>
        {
            host.Find("game/upUI/score").GetComponent<Text>().text = score;
            int blocks = 0;
            for (int i = 0; i < 20; i++)
            {
                reset.Invoke(game, new object[] { bg });
                blocks += Enumerable.Range(0, bg.childCount).Select(c => bg.GetChild(c))
                    .Count(t => t.gameObject.activeSelf && t.GetComponent<Obstacle>().type == 3 && t.localPosition.y == -240f);
            }
            return blocks;
        };

        // None appear at a score of 40, and some do at 80.
        Assert.Equal(0, blocksAfterResets("40"));
        Assert.True(blocksAfterResets("80") > 0);
    }

    [Fact]
    public void FirstRunOfANewDayExtendsOrRestartsThePlayStreak()
    {
        // Playing yesterday with a streak of 2 makes today's first run day 3, which also becomes
        // the best streak.
        Data.setLastGameTime(DaysAgo(1));
        Data.setContinueDaysGame(2);
        Host host = StartGame();
        host.Click("readybg/playBtn");
        Assert.Equal(3, Data.getContinueDaysGame());
        Assert.Equal(3, Data.getMaxContinueDaysGame());
        Assert.Equal(Today, Data.getLastGameTime());

        EngineLoop.Reset();
        // A three-day gap resets the streak to 1 but keeps the best streak at 3.
        Data.setLastGameTime(DaysAgo(3));
        host = StartGame();
        host.Click("readybg/playBtn");
        Assert.Equal(1, Data.getContinueDaysGame());
        Assert.Equal(3, Data.getMaxContinueDaysGame());
    }

    [Fact]
    public void ChallengePopUpsCountStarsOverTheirOwnTargets()
    {
        Data.dataGun[0].setData(250, 50, 0);
        Data.dataGun[1].setData(0, 110, 3);
        Host host = StartGame();
        host.Click("readybg/taskBtn");
        Func<string> stars = () => string.Join(",", Enumerable.Range(0, 3).Select(i => Component<Image>(host, "task/popup/star" + i).sprite.name));

        // The same popup shows two stars for card0's second challenge and one star for card1's
        // third, each counted against its own target.
        host.Click("task/cards/card0/challenge1");
        Assert.Equal("star1,star1,star0", stars());
        host.Click("task/cards/card1/challenge2");
        Assert.Equal("star1,star0,star0", stars());
    }

    [Fact]
    public void EachRunCountsOnceInTheHighestCoinBandItReached()
    {
        Host host = StartGame();
        var game = Component<MainGame>(host, "game");
        // Each run's coin count is forced to 150, then 250, after game over and before the award
        // is taken.
        foreach (int coins in new[] { 150, 250 })
        {
            host.Click("readybg/playBtn");
            GameOver(host);
            Private(game, "gameGetJinbiCount", coins);
            host.Click("game/overContinue/skip");
            host.Click("game/overAward/x1");
            host.Click("game/overOnceFree/cancel");
        }
        // 150 counts only in the 100 band and 250 only in the 200 band, so the 50 band stays at 0.
        Assert.Equal(0, Data.getOneGameGetCionCount50());
        Assert.Equal(1, Data.getOneGameGetCionCount100());
        Assert.Equal(1, Data.getOneGameGetCionCount200());
    }

    [Fact]
    public void FourVelocityBandsKeepAnAngleJustShortOfUpInItsOwnQuadrant()
    {
        Host host = StartGame();
        // A custom table of four velocity bands replaces gun 0's defaults before the run starts.
        Component<Gun>(host, "game/shake/guns/0").VelocityOneQuadrant =
            new[] { new Vector2(800f, 300f), new Vector2(600f, 600f), new Vector2(300f, 900f), new Vector2(100f, 1200f) };
        host.Click("readybg/playBtn");
        Transform gun = host.Find("game/shake/guns/0");
        gun.localEulerAngles = new Vector3(0f, 0f, 49f);   // the muzzle at 89 degrees, just short of straight up
        float x = gun.localPosition.x;

        Tap(host, "game/touch");
        host.Wait(0.1f);

        // One shot from that angle must move the gun to the left.
        Assert.True(gun.localPosition.x < x, "x " + x + " to " + gun.localPosition.x);
    }

    [Fact]
    public void ClearScreenRemovesBombsAndBlocksWithoutAHitAndABombAtZeroHealthCostsNothing()
    {
        // One saved clear-screen charge makes the clear button usable.
        Data.setClearScreenCount(1);
        Host host = StartGame();
        host.Click("readybg/playBtn");
        var game = Component<MainGame>(host, "game");
        Transform bg = host.Find("game/shake/bg0");
        Transform gun = host.Find("game/shake/guns/0");
        // Spawns from the obstacle pool and subtracts the background's offset, so the obstacle
        // lands at the given point.
        Func<int, Vector3, Transform> spawn = (type, at) =>
        {
            Transform obstacle = PathologicalGames.PoolManager.Pools["Obstacles"].Spawn(game.obsTransform[type], bg);
            obstacle.localPosition = at - bg.localPosition;
            return obstacle;
        };
        Func<int> hearts = () => Enumerable.Range(0, 5).Count(i => host.IsOpen("game/upUI/bloodlist/bloods/blood" + i));
        Tap(host, "game/touch");
        // A bomb (type 2) on the right and a block (type 3) on the left.
        Transform bomb = spawn(2, new Vector3(400f, 0f));
        Transform block = spawn(3, new Vector3(-400f, 0f));
        int full = hearts();

        // Clearing removes both without costing a heart, and the gun keeps rising.
        host.Click("game/upUI/clearBtn");
        Assert.False(bomb.gameObject.activeSelf);
        Assert.False(block.gameObject.activeSelf);
        Assert.Equal(full, hearts());
        Assert.True(Component<Gun>(host, "game/shake/guns/0").getCurVerticalVelocity() > 0f);

        // Up to ten bombs are dropped on the gun, one per frame, until no hearts are left.
        for (int bombs = 0; bombs < 10 && hearts() > 0; bombs++)
        {
            spawn(2, gun.localPosition);
            host.Wait(Host.FrameSeconds);
        }
        Assert.Equal(0, hearts());
        // One more bomb at zero health leaves the hidden health count at 0.
        spawn(2, gun.localPosition);
        host.Wait(Host.FrameSeconds);
        Assert.Equal(0, (int)Private(game, "gameCanUseBloodCount"));
    }
}
