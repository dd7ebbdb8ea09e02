/*
 * Checks how spawn rates combine a base value with season, time and weather corrections, each a
 * percent applied as a factor of 1 + rate/100 (20 gives 1.2, -50 gives 0.5). The shared Rates
 * fragment serves both a fishing point and a fish. The fish rate differs in that it is truncated
 * to an int and can leave the season out. Time lookups map an hour to one of four bands, with 0
 * between them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SpawnRateTests
{
    private const string Rates = """
    "m_SeasonGenerationRate": { "m_SpringRate": 20, "m_SummerRate": 10, "m_AutumnRate": 0, "m_WinterRate": -50 },
    "m_TimeGenerationRate": { "m_FirstTimeRate": 0, "m_SecondTimeRate": 10, "m_ThreadTimeRate": 50, "m_FifthTimeRate": -50 },
    "m_WeatherGenerationRate": { "m_SunnyRate": -10, "m_CloudinessRate": 0, "m_RainyRate": 30 }
    """;

    [Fact]
    public void APointsRateIsTheDefaultTimesEachCorrection()
    {
        // The point gets a default rate of 50 and is placed at index 0 of the stage's list.
        var point = JsonUtility.FromJson<FishPointGenerationRate>("{ \"m_DefaultRate\": 50, " + Rates + " }");
        var stage = new ConditionGenerationRate();
        stage.SetFishPointGenerationRate(new List<FishPointGenerationRate> { point });

        // 50 × 1.2 for spring × 1 at 8 o'clock × 0.9 for sunny = 54.
        Assert.Equal(54f, stage.GetStageGenerationRate(0, GameManager.Season.Spring, 8, GameManager.Weather.Sunny), 3);
        // 18 o'clock is in both the third and fourth bands; the third is taken
        Assert.Equal(97.5f, stage.GetStageGenerationRate(0, GameManager.Season.Autumn, 18, GameManager.Weather.Rainy), 3);
        // between the bands the time correction is 0
        Assert.Equal(25f, stage.GetStageGenerationRate(0, GameManager.Season.Winter, 14, GameManager.Weather.Cloudiness), 3);
    }

    [Fact]
    public void AFishsRateIsTruncatedAndCanLeaveTheSeasonOut()
    {
        var fish = JsonUtility.FromJson<FishConditionGenerationRate>("{ \"m_Name\": \"Bass\", " + Rates + " }");
        // 33 x 1.1 x 1.1 x 1.3 = 51.909
        Assert.Equal(51, fish.GetStageGenerationRate(33, GameManager.Season.Summer, 12, GameManager.Weather.Rainy));
        // Without the season the rate is 33 × 1.1 × 1.3 = 47.19, truncated to 47.
        Assert.Equal(47, fish.GetStageGenerationRate(33, 12, GameManager.Weather.Rainy));
        // At 20 o'clock the fifth-time band halves the rate, 33 × 0.5 = 16.5, and cloudiness adds
        // nothing, giving 16.
        Assert.Equal(16, fish.GetStageGenerationRate(33, 20, GameManager.Weather.Cloudiness));
    }

    [Fact]
    public void AFishsTimeProbabilityTakesTheThirdBandAtEighteen()
    {
        var list = JsonUtility.FromJson<TimeGenerationList>("{ \"m_FirstTime\": 1, \"m_SecondTime\": 2, \"m_ThreadTime\": 3, \"m_FifthTime\": 4 }");
        // Hours 5, 13, 18 and 19 fall in the first, second, third and fourth bands, while 9 and 22
        // fall in none and give 0.
        Assert.Equal(new[] { 1, 0, 2, 3, 4, 0 }, System.Array.ConvertAll(new[] { 5, 9, 13, 18, 19, 22 }, list.GetTimeProbability));
    }

    [Fact]
    public void APointIsFoundByNameAndAnUnknownNameLogsAnError()
    {
        var stage = JsonUtility.FromJson<StageGenerationRate>("{ \"m_Name\": \"Lake\", \"m_ConditionGenerationRate\": [ { \"m_Name\": \"Reed\" }, { \"m_Name\": \"Rock\" } ] }");
        Assert.Equal("Rock", stage.GetPointCondition("Rock").Name);

        var errors = new List<string>();
        LogCallback record = (message, stackTrace, type) => errors.Add(type + " " + message);
        Application.logMessageReceived += record;
        // An unknown name returns null and writes that error through the Unity log, and the
        // handler is removed before the recorded list is compared.
        Assert.Null(stage.GetPointCondition("Bridge"));
        Application.logMessageReceived -= record;
        Assert.Equal(new[] { "Error FishConditionGenerationRate:情報がありません。" }, errors);
    }
}

/// <summary>
/// Builds the scene with a same-day save and reads the camera parameters from the DefineTable
/// singleton. Camera types 1 and 2 are expected to look at the fish, and four scalar settings must
/// match the loaded values.
/// </summary>
public class CameraSettingTests : SceneTest
{
    [Fact]
    public void TheSceneCameraAssetTellsWhichCamerasLookAtTheFish()
    {
        WriteSave("{\"BonusDayTime\":\"" + Today + "\"}");
        Start();
        CameraSettingParameter camera = Singleton<DefineTable>.Instance.CameraParame;
        Assert.Equal(new[] { false, true, true, false }, System.Array.ConvertAll(new[] { 0, 1, 2, 3 }, t => camera.IsFishLookCamera((StageCameraManager.CameraType)t)));
        Assert.Equal((30f, 8f, 5, 0.68f), (camera.InitCameraAngle, camera.CastPointCamera_PosY, camera.WaterDrop_NumberOfWaves, camera.BrokenGlass_Size));
    }
}
