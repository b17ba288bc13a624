/*
 * Tests the saved-game store through its public calls: values survive a second ReadAllData, weapon
 * records only rise, weapon traits match fixed tables, and the task screen picks challenge tiers
 * and counts finished challenges. A final test checks reward-video unlocks and the analytics event
 * each one sends. Each test starts from the new, empty prefs file and fresh engine that GameTest
 * sets up, so DataMgr.getPtr() begins from default data.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DataMgrTests : GameTest
{
    static UITask NewTaskScreen()
    {
        return new GameObject("task").AddComponent<UITask>();
    }

    /// <summary>
    /// Builds a DataTask for weapon gun in which score fills all three score fields, shots all
    /// three shot fields and boosters all three booster fields, so one number stands for every tier
    /// at once.
    /// </summary>
    static DataTask Reached(int gun, int score, int shots, int boosters, bool owned)
    {
        return new DataTask(gun, string.Empty, score, score, score, shots, shots, shots, boosters, boosters, boosters, owned);
    }

    [Fact]
    public void SavedGameIsReadBackOnTheNextStart()
    {
        DataMgr data = DataMgr.getPtr();
        data.ReadAllData();
        Assert.Equal(1, data.dataGun[0].getIsHave());
        Assert.Equal(0, data.dataGun[1].getIsHave());
        Assert.Equal("20000101", data.getLastLoginTime());

        // Everything below is checked after a second ReadAllData, so a setter passes only if
        // reloading restores what it set.
        data.setJINBI(345);
        data.setLastOnlineAwardTime(63900000000L);
        data.setBTaskGetAward(4, true);
        data.setUmeng(UMENG_TYPE.UMENG_LOAD, true);
        data.dataGun[0].setIsHave(0);
        data.dataGun[7].setIsHave(1);
        data.dataGun[7].setData(120, 30, 4);

        data.ReadAllData();
        Assert.Equal(345, data.getJINBI());
        Assert.Equal(63900000000L, data.getLastOnlineAwardTime());
        // Award flag 4 shows up as a '1' in the fifth place of a string of 0/1 flags.
        Assert.Equal("0000100", data.getBTaskGetAward().Substring(0, 7));
        Assert.True(data.getUmeng(UMENG_TYPE.UMENG_LOAD));
        Assert.False(data.getUmeng(UMENG_TYPE.UMENG_FIRSTOPEN));
        Assert.Equal(0, data.dataGun[0].getIsHave());
        Assert.Equal(1, data.dataGun[7].getIsHave());
        Assert.Equal(120, data.dataGun[7].getMaxGunScore());
        Assert.Equal(30, data.dataGun[7].getMaxGunFireCount());
        Assert.Equal(4, data.dataGun[7].getMaxGunCollideSpeedUp());
        Assert.Equal("Chicken Gun", data.dataGun[7].getName());
    }

    [Fact]
    public void GunRecordKeepsOnlyRisesAndSavesOnlyWhenOneRose()
    {
        DataMgr data = DataMgr.getPtr();
        // Worked case: the first call stores 100, 10, 2; the second passes 50, 20, 1, and only the
        // fire count rises, so each field keeps its maximum: 100, 20, 2, the middle three parts of
        // the saved string.
        data.dataGun[4].setData(100, 10, 2);
        data.dataGun[4].setData(50, 20, 1);
        Assert.Equal("0_100_20_2_0", PlayerPrefs.GetString("gundata_4"));

        // A hand-written four-part record. The values 90, 5, 0 beat none of 5, 6, 7, so the string
        // must stay unchanged, which shows nothing is written when no maximum rose.
        PlayerPrefs.SetString("gundata_4", "1_5_6_7");
        data.dataGun[4].setData(90, 5, 0);
        Assert.Equal("1_5_6_7", PlayerPrefs.GetString("gundata_4"));
        // Reloading still parses the four-part string, giving a fire count of 6, and
        // getBuyForAdsCount comes out 0.
        data.ReadAllData();
        Assert.Equal(6, data.dataGun[4].getMaxGunFireCount());
        Assert.Equal(0, data.dataGun[4].getBuyForAdsCount());
    }

    [Fact]
    public void WeaponTraitsFollowTheTables()
    {
        DataMgr data = DataMgr.getPtr();
        data.ReadAllData();
        // These pin the data tables, so any edit to them shows here: four limited weapons,
        // isbNeedFireXunhuan only at 4, 10, 19 and 31, and weapons 21 and 30 costing neither coins
        // nor ads.
        Assert.Equal(4, data.dataGun.Count(g => g.isbLimit()));
        Assert.Equal(new[] { 4, 10, 19, 31 }, Enumerable.Range(0, DataMgr.MAX_GUN_COUNT).Where(i => data.dataGun[i].isbNeedFireXunhuan()));
        Assert.All(new[] { 21, 30 }, i => Assert.Equal(0, data.gunBuyCoin[i] + data.gunBuyAds[i]));
    }

    [Fact]
    public void TierIsTheHighestTargetReached()
    {
        UITask tasks = NewTaskScreen();
        DataTask standard = tasks.StandardTask[3];
        // Task set 3: one point below the low first target gives -1 (no tier), and exactly the
        // target gives tier 0, so targets count as reached when equalled.
        Assert.Equal(-1, tasks.getFinishIndex0(3, standard.FirstTaskSocreLow - 1));
        Assert.Equal(0, tasks.getFinishIndex0(3, standard.FirstTaskSocreLow));
        Assert.Equal(1, tasks.getFinishIndex1(3, standard.SecondTaskSocreMiddle));
        Assert.Equal(2, tasks.getFinishIndex2(3, standard.ThirdTaskSocreHigh + 5));
    }

    [Fact]
    public void OnlyUnclaimedChallengesOfOwnedWeaponsWithEveryTargetMetCount()
    {
        UITask tasks = NewTaskScreen();
        DataTask high = tasks.StandardTask[2];
        DataTask[] reached = Enumerable.Range(0, DataMgr.MAX_GUN_COUNT).Select(i => Reached(i, 0, 0, 0, true)).ToArray();
        // Weapon 2 meets its first and second high targets but misses the third by one. Weapon 5
        // beats every target but is not owned, so the count of 2 comes only from weapon 2's two
        // met challenges.
        reached[2] = Reached(2, high.FirstTaskSocreHigh, high.SecondTaskSocreHigh, high.ThirdTaskSocreHigh - 1, true);
        reached[5] = Reached(5, 100000, 100000, 100000, false);
        Assert.Equal(2, tasks.GetFinishCount(reached));

        // Award flags are indexed weapon × 3 + challenge, so flag 7 marks weapon 2's second
        // challenge as claimed and the count drops from 2 to 1.
        DataMgr.getPtr().setBTaskGetAward(2 * 3 + 1, true);
        Assert.Equal(1, tasks.GetFinishCount(reached));
    }

    [Fact]
    public void RewardVideosUnlockEveryWeaponTheirCountReaches()
    {
        var ads = new GameObject("ads");
        TotalAdsSdkManager manager = ads.AddComponent<TotalAdsSdkManager>();
        manager.umengSDK = ads.AddComponent<UmengSdk>();
        DataMgr data = DataMgr.getPtr();
        data.ReadAllData();
        // With 4 reward videos, UpdateGunHave adds weapons 5 and 9 beside the starting weapon 0.
        // It sends one pay event for each, at prices 3 and 4, both within the count of 4.
        data.setrewardvideoCount(4);

        data.UpdateGunHave();

        Assert.Equal(new[] { 0, 5, 9 }, Enumerable.Range(0, DataMgr.MAX_GUN_COUNT).Where(i => data.dataGun[i].getIsHave() == 1));
        Assert.Equal(new[] { "pay ADS item=5 amount=1 price=3", "pay ADS item=9 amount=1 price=4" }, Umeng.Analytics.Events);
    }
}
