/*
 * Drives the condition-select screen that opens when a released course is pushed on the stage
 * select: its four pickers, the ranking slots, the random button, the reward buttons, and the
 * settings and close buttons. OpenCourse seeds a save that releases the first four courses, dates
 * the bonus today so no daily-bonus window opens, and carries rankings for course 2 only. Each
 * test then reads texts, sprites and active flags, and checks the trip handed to GameManager when
 * fishing starts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ConditionSelectTests : SceneTest
{
    /// <summary>
    /// Ten per-course ranking entries, of which only the third holds a list: course 2 shows fish in
    /// slots 0 and 1, and slot 2 holds a Fish 32 entry with no weight or length.
    /// </summary>
    private const string Ranking = "\"StageFishRanks\":[{},{},{\"FishSizeRankingList\":[{\"Fish\":0,\"USAFishWeight\":5.25,\"USAFishLength\":21.5},{\"Fish\":3,\"USAFishWeight\":1.5,\"USAFishLength\":8},{\"Fish\":32}]},{},{},{},{},{},{},{}]";

    private void OpenCourse(int course)
    {
        WriteSave("{\"CourseReleaseFlag\":[true,true,true,true,false,false,false,false,false,false],\"BonusDayTime\":\"" + Today + "\"," + Ranking + "}");
        Start();
        Send("StageSelect", "PushCourse", course);
    }

    [Fact]
    public void PickersWrapAndTheTripReachesGameManager()
    {
        // Course 2 maps to CourseType.North, and with no stored trip the pickers open on their
        // first values.
        OpenCourse(2);
        Assert.False(Shown("StageSelect"));
        Assert.True(Shown("ConditionSelect"));
        Assert.Equal(GameManager.CourseType.North, Game.getCourseType());
        Assert.Equal(new[] { "Spring", "Sunny", "Middle", "5:00 ～ 8:00" }, new[] { "SeasonText", "WeatherText", "WaterTempText", "TimeText" }.Select(t => TextOf("ConditionSelect/" + t)));
        Assert.Equal("icon_wether_l_00", SpriteOf("ConditionSelect/WeatherIcon"));

        // One left press wraps season, weather and time from their first value to their last,
        // while water temperature takes two presses to go from Middle to Low.
        Send("ConditionSelect", "SeasonLeftPress");
        Send("ConditionSelect", "WeatherLeftPress");
        Send("ConditionSelect", "TimeLeftPress");
        Send("ConditionSelect", "WaterTempLeftPress");
        Send("ConditionSelect", "WaterTempLeftPress");
        Assert.Equal(new[] { "Winter", "Rain", "Low", "18:00 ～ 21:00" }, new[] { "SeasonText", "WeatherText", "WaterTempText", "TimeText" }.Select(t => TextOf("ConditionSelect/" + t)));
        Assert.Equal("icon_wether_l_02", SpriteOf("ConditionSelect/WeatherIcon"));

        // The end hour is not picked by the player: the 18:00 slot yields 21, three hours after
        // the start, matching the "18:00 ～ 21:00" text.
        Send("ConditionSelect", "GoFishingPress");
        Assert.Equal("FreeFishing", Application.loadedLevelName);
        Assert.Equal(GameManager.CourseType.North, Game.getPreCourseType());
        GameManager.FreeFishingInfo trip = Game.GetFreeFishingInfo();
        Assert.Equal((18, 21, GameManager.Season.Winter, GameManager.Weather.Rainy, GameManager.WaterTemperatureType.LOW),
            (trip.startTimeHour, trip.endTimeHour, trip.season, trip.weather, trip.waterTemperature));
        // The start position is drawn from course 2's row of the init table, so the test only
        // checks that it is one of that row's positions.
        var table = Resources.Load<FreeFishingInitTransTbl>("FreeFishingInitTransTbl").getFreeFishingTransInfo(2);
        Assert.Contains(trip.initPosition.ToString(), table.initPosition.Select(p => p.ToString()));
    }

    [Fact]
    public void RankingSlotsShowTheFishOrTheNoDataText()
    {
        OpenCourse(2);
        Assert.Equal("fish_icon_l_03", SpriteOf("ConditionSelect/Rank1/FishSprite"));
        Assert.Equal("Bluegill", TextOf("ConditionSelect/Rank1/FishName"));
        // Weight and length are printed with two decimals, so a length of 8 shows as "8.00".
        Assert.Equal("5.25", TextOf("ConditionSelect/Rank0/Weight"));
        Assert.Equal("8.00", TextOf("ConditionSelect/Rank1/Length"));
        Assert.False(Shown("ConditionSelect/Rank1/NoData"));

        // The Fish 32 entry shows only the NoData text, and its sprite is never set, so SpriteName
        // keeps its empty start.
        Assert.True(Shown("ConditionSelect/Rank2/NoData"));
        Assert.False(Shown("ConditionSelect/Rank2/FishSprite"));
        Assert.False(Shown("ConditionSelect/Rank2/Weight"));
        Assert.False(Shown("ConditionSelect/Rank2/Unit"));
        Assert.Equal("", SpriteOf("ConditionSelect/Rank2/FishSprite"));
    }

    [Fact]
    public void TheLastTripIsRestoredOnlyOnTheSameCourse()
    {
        // There are no rankings in this save, and the previous trip is set straight on GameManager
        // for Lake before the scene reloads.
        WriteSave("{\"CourseReleaseFlag\":[true,true,true,true,false,false,false,false,false,false],\"BonusDayTime\":\"" + Today + "\"}");
        Start();
        var trip = new GameManager.FreeFishingInfo { startTimeHour = 15, season = GameManager.Season.Autumn, weather = GameManager.Weather.Cloudiness, waterTemperature = GameManager.WaterTemperatureType.HIGH };
        Game.setCourseType(GameManager.CourseType.Lake);
        Game.SetFreeFishingInfo(trip);
        Game.LoadGameScene();

        // Course 3 is Lake, the same course as the stored trip, so its season, weather, water
        // temperature and start hour are restored, and the end hour is recomputed as 15 + 3 = 18.
        Send("StageSelect", "PushCourse", 3);
        Engine.Frame();
        Assert.Equal(new[] { "Autumn", "Cloudy", "High", "15:00 ～ 18:00" }, new[] { "SeasonText", "WeatherText", "WaterTempText", "TimeText" }.Select(t => TextOf("ConditionSelect/" + t)));
        Assert.Equal(18, Game.GetFreeFishingInfo().endTimeHour);

        // A fresh scene still has Lake as the previous course, but course 2 is pushed, so the
        // pickers fall back to their defaults.
        Start();
        Game.setCourseType(GameManager.CourseType.Lake);
        Game.LoadGameScene();
        Send("StageSelect", "PushCourse", 2);
        Engine.Frame();
        Assert.Equal(new[] { "Spring", "Sunny", "Middle", "5:00 ～ 8:00" }, new[] { "SeasonText", "WeatherText", "WaterTempText", "TimeText" }.Select(t => TextOf("ConditionSelect/" + t)));
    }

    [Fact]
    public void RandomStaysInRangeAndSettingsRewardsAndCloseWork()
    {
        OpenCourse(2);
        // Fifty presses sample the random picker, and every result must stay inside each enum's
        // range and start on one of the four time slots.
        for (int i = 0; i < 50; i++)
        {
            Send("ConditionSelect", "RandomButtonPress");
            GameManager.FreeFishingInfo trip = Game.GetFreeFishingInfo();
            Assert.InRange((int)trip.season, 0, 3);
            Assert.InRange((int)trip.weather, 0, 2);
            Assert.InRange((int)trip.waterTemperature, 0, 2);
            Assert.Contains(trip.startTimeHour, new[] { 5, 10, 15, 18 });
        }

        // The reward buttons stay hidden until the ad service reports a loaded ad for at least one
        // frame, and clearing the flag afterwards does not hide them again.
        Assert.False(Shown("ConditionSelect/Reward0"));
        AdmobRewardManager.Instance.IsLode = true;
        Engine.Frame();
        AdmobRewardManager.Instance.IsLode = false;
        Assert.True(Shown("ConditionSelect/Reward0") && Shown("ConditionSelect/Reward1"));

        Send("ConditionSelect", "OpenSettingGUI");
        Assert.True(Shown("GameGUIManager/Setting"));

        // Closing plays the cancel sound as the latest log entry and returns to the stage select.
        Send("ConditionSelect", "ClosseConditionSelectGUI");
        Assert.Equal("SE seCancel", Logs[^1]);
        Assert.False(Shown("ConditionSelect"));
        Assert.True(Shown("StageSelect"));
    }
}
