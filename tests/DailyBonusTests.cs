/*
 * Checks the daily login bonus given when the scene starts. The server's time is compared with the
 * saved BonusDayTime, and on a new day the bonus for the current EventBonusNum is granted, counted
 * up and saved, with two windows shown in turn. A same-day save or an offline server grants
 * nothing.
 */
using System;
using System.IO;
using NCMB;
using UnityEngine;
using Xunit;

public class DailyBonusTests : SceneTest
{
    /// <summary>
    /// This is one minute before midnight, so the bonus is due by calendar day even when less than
    /// a full day has passed.
    /// </summary>
    private static string Yesterday => DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + " 23:59:00";

    [Fact]
    public void ADayLaterTheDaysItemIsGrantedCountedAndSaved()
    {
        // EventBonusNum 2 picks the day that gives two of item 1, after which the count is 3 and
        // the first three day frames are marked.
        WriteSave("{\"EventBonusNum\":2,\"BonusDayTime\":\"" + Yesterday + "\"}");
        Start();

        Assert.True(Shown("DailyBonus/ItemLog"));
        Assert.True(Shown("DailyBonus/Filter"));
        Assert.Equal("Bait Booster       ×2", TextOf("DailyBonus/ItemLog/Canvas/ItemText"));
        Assert.Equal("item_icon01", SpriteOf("DailyBonus/ItemLog/TodayItem/ItemIcon"));
        Assert.False(Shown("DailyBonus/ItemLog/TodayItem/CoinIcon"));
        Assert.Equal(new[] { true, true, true, false, false, false, false }, Array.ConvertAll(new[] { 0, 1, 2, 3, 4, 5, 6 }, i => Shown("DailyBonus/LogInBonus/Day" + i + "/GetFrame")));
        Assert.Equal(2, Game.PlayerData.ItemPossessionNum[1]);
        Assert.Equal(3, Game.EventBonusNum);
        Assert.Equal(DateTime.Now.Date, Game.BonusDayTime.Date);
        Assert.Contains("Analytics BONUS  bonus2 Label 0", Logs);
        // The save file is read back to show that the count, the item and the date were all
        // written during Start.
        PlayerData saved = JsonUtility.FromJson<PlayerData>(File.ReadAllText(SavePath));
        Assert.Equal((3, 2, Game.PlayerData.BonusDayTime), (saved.EventBonusNum, saved.ItemPossessionNum[1], saved.BonusDayTime));

        // The item window closes first, then the login calendar closes together with the filter,
        // and the draw flag is cleared.
        Send("DailyBonus", "OKPush1");
        Assert.False(Shown("DailyBonus/ItemLog"));
        Assert.True(Shown("DailyBonus/LogInBonus"));
        Send("DailyBonus", "OKPush2");
        Assert.False(Shown("DailyBonus/LogInBonus") || Shown("DailyBonus/Filter"));
        Assert.False(Game.DrawLogInBonusFlag);
    }

    [Fact]
    public void ACoinDayAddsCoinsAndShowsTheCoinText()
    {
        // EventBonusNum 8 picks a coin day, giving 100 + 200 = 300 and hiding the item icon, its
        // number and its frame.
        WriteSave("{\"Money\":100,\"EventBonusNum\":8,\"BonusDayTime\":\"" + Yesterday + "\"}");
        Start();

        Assert.Equal(300, Game.PlayerMoney);
        Assert.Equal("Coin       200", TextOf("DailyBonus/ItemLog/Canvas/ItemText"));
        Assert.False(Shown("DailyBonus/ItemLog/TodayItem/ItemIcon"));
        Assert.False(Shown("DailyBonus/ItemLog/TodayItem/ItemNum"));
        Assert.False(Get<Renderer>("DailyBonus/ItemLog/TodayItem/IteｍIconFrame").enabled);
        Assert.Equal(9, Game.EventBonusNum);
        Assert.Contains("Analytics BONUS  bonus1 Label 0", Logs);
    }

    [Fact]
    public void TheSameDayGrantsNothing()
    {
        // A time one second past midnight today still counts as the same day.
        WriteSave("{\"Money\":100,\"EventBonusNum\":2,\"BonusDayTime\":\"" + Today + " 00:00:01\"}");
        Start();

        Assert.False(Shown("DailyBonus/ItemLog"));
        Assert.Equal((100, 2), (Game.PlayerMoney, Game.EventBonusNum));
        Assert.False(Game.DrawLogInBonusFlag);
    }

    [Fact]
    public void WithTheServerOfflineNothingIsGrantedAndTheFlagIsCleared()
    {
        // With FetchTime failing, the bonus date stays at yesterday and no window is shown.
        WriteSave("{\"Money\":100,\"EventBonusNum\":2,\"BonusDayTime\":\"" + Yesterday + "\"}");
        NCMBServer.IsOffline = true;
        Start();

        Assert.False(Shown("DailyBonus/ItemLog"));
        Assert.Equal((100, 2, Yesterday), (Game.PlayerMoney, Game.EventBonusNum, Game.PlayerData.BonusDayTime));
        Assert.False(Game.DrawLogInBonusFlag);
    }
}
