/*
 * Exercises the purchase window that a locked course opens on the stage select. The tests cover
 * its price and course details, and a successful buy that spends coins, releases the course, logs
 * analytics and saves to the server. They also cover a buy refused for too few coins, the
 * level-based price, and the language of the shown text. Each save is dated today so the daily
 * bonus stays out of the way.
 */
using System.IO;
using NCMB;
using Xunit;

public class CourseReleaseTests : SceneTest
{
    [Fact]
    public void BuyingALockedCourseReleasesItTakesTheCoinsAndSaves()
    {
        // This save has no CourseReleaseFlag, so course 2 starts locked.
        WriteSave("{\"Money\":1200,\"Lv\":5,\"BonusDayTime\":\"" + Today + "\"}");
        Start();
        Assert.True(Shown("StageSelect/Lock02"));

        Send("StageSelect", "PushCourse", 2);
        Assert.True(Shown("CourseRelease"));
        Assert.Equal("1000", TextOf("CourseRelease/Confirm/CoinNum"));
        Assert.Equal("1200", TextOf("CourseRelease/CoinTotal"));
        Assert.Equal("moji_fieldopen_north_en", SpriteOf("CourseRelease/Confirm/CourseTitle"));
        Assert.Equal("Pike", TextOf("CourseRelease/Confirm/FishName2"));
        Assert.Equal("g_map02", SpriteOf("CourseRelease/Confirm/Map"));

        // Spending 1000 of 1200 leaves 200, and the new amount appears in the data saved to the
        // server.
        Send("CourseRelease", "PushBuy");
        Assert.Equal(200, Game.PlayerMoney);
        Assert.True(Game.IsCourseRelease(GameManager.CourseType.North));
        Assert.False(Shown("StageSelect/Lock02"));
        Assert.False(Shown("CourseRelease/Confirm"));
        Assert.True(Shown("CourseRelease/Complete"));
        Assert.Equal("200", TextOf("CourseRelease/CoinTotal"));
        Assert.Contains("Analytics BuyItem ReleaseField_North Label 0", Logs);
        Assert.Contains("\"Money\":200", NCMBServer.SavedData);

        // After a buy, closing plays the button sound rather than the cancel sound heard when
        // closing without buying.
        Send("CourseRelease", "PushClose");
        Assert.False(Shown("CourseRelease"));
        Assert.Equal("SE seButton", Logs[^1]);

        // Rebuilding the scene from the local save keeps both the money and the release.
        Start();
        Assert.Equal(200, Game.PlayerMoney);
        Assert.False(Shown("StageSelect/Lock02"));
    }

    [Fact]
    public void TooFewCoinsShowTheErrorWindowAndChangeNothing()
    {
        WriteSave("{\"Money\":200,\"Lv\":5,\"BonusDayTime\":\"" + Today + "\"}");
        // The file is read before Start so the test can later show that the refused buy left it
        // unchanged byte for byte.
        string save = File.ReadAllText(SavePath);
        Start();

        Send("StageSelect", "PushCourse", 3);
        Assert.Equal("1500", TextOf("CourseRelease/Confirm/CoinNum"));
        Send("CourseRelease", "PushBuy");
        Assert.False(Shown("CourseRelease"));
        Assert.True(Shown("CoinError"));
        Assert.Equal("SE seCancel", Logs[^1]);
        Assert.Equal(200, Game.PlayerMoney);
        Assert.False(Game.IsCourseRelease(GameManager.CourseType.Lake));
        Assert.Equal(save, File.ReadAllText(SavePath));

        Send("StageSelect", "PushCourse", 3);
        Send("CourseRelease", "PushClose");
        Assert.Equal("SE seCancel", Logs[^1]);
    }

    [Fact]
    public void ThePriceIsCappedAndFreeAtTheLevel()
    {
        // The price depends on level: course 9 costs 3000 at level 5 and nothing at level 25, and
        // a zero price still goes through PushBuy to release the course.
        WriteSave("{\"Lv\":5,\"BonusDayTime\":\"" + Today + "\"}");
        Start();
        Send("StageSelect", "PushCourse", 9);
        Assert.Equal("3000", TextOf("CourseRelease/Confirm/CoinNum"));

        WriteSave("{\"Lv\":25,\"BonusDayTime\":\"" + Today + "\"}");
        Start();
        Send("StageSelect", "PushCourse", 9);
        Assert.Equal("0", TextOf("CourseRelease/Confirm/CoinNum"));
        Send("CourseRelease", "PushBuy");
        Assert.True(Game.IsCourseRelease(GameManager.CourseType.Ooki));
    }

    [Fact]
    public void TitleAndFishNamesFollowTheLanguage()
    {
        WriteSave("{\"BonusDayTime\":\"" + Today + "\"}");
        // The base constructor sets LANG back to English for every test, so this change lasts only
        // for this test.
        System.Environment.SetEnvironmentVariable("LANG", "ja_JP.UTF-8");
        Start();
        Send("StageSelect", "PushCourse", 3);
        Assert.Equal("moji_fieldopen_lake_jp", SpriteOf("CourseRelease/Confirm/CourseTitle"));
        Assert.Equal("ラージマウスバス", TextOf("CourseRelease/Confirm/FishName0"));
    }
}
