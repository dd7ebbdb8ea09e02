/*
 * Loads a small hand-written table into FishExcelData and checks how its lookups turn a size,
 * life, hook or appeal value into a correction. Most lists are bands given by a pair of bounds,
 * where -1 leaves that side open. A value that falls outside every band gives 1, or 100 for the
 * escape percentage. The expected numbers below are traced from this table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Size = SchoolChild.SizeType;

public class FishTableTests
{
    private const string Table = """
    {
     "m_FishSizeProbability": [ { "ProbabilityName": "Shallow" }, { "ProbabilityName": "Deep" } ],
     "m_BassFishData": [
      { "SmallSize": [3, 2], "NomalSize": [2, 1, 1], "BigSize": [] },
      { "SmallSize": [], "NomalSize": [], "BigSize": [0] }
     ],
     "m_FishFightParameterSet": {
      "TensionSizeSpeed": [
       { "SizeDecision": [-1, 2], "TensionSizeSpeed": 0.5 },
       { "SizeDecision": [2, 5], "TensionSizeSpeed": 1.5 },
       { "SizeDecision": [8, -1], "TensionSizeSpeed": 3.0 }
      ],
      "ReelWeightChange_Rate": [ { "SizeDecision": [-1, 2], "ReelRate": 0.8 }, { "SizeDecision": [2, -1], "ReelRate": 0.4 } ],
      "OverAppeal_Probability": [ { "SizeDecision": [1, 4], "Probability": 0.25 } ],
      "SubLineFishLifeCorrection": [ { "SizeDecision": [-1, 30], "Probability": 2.0 }, { "SizeDecision": [30, 70], "Probability": 1.5 } ],
      "AttackFishLifeCorrection": [ { "SizeDecision": [70, -1], "Probability": 0.7 } ],
      "SubLineFishWeightCorrection": [ { "SizeDecision": [3, 6], "Probability": 1.2 } ],
      "EscapeDeepMove_Probability": [
       { "LifeRate": [-1, 50], "SizeProbability": [ { "SizeDecision": [-1, 3], "Probability": 40 }, { "SizeDecision": [3, -1], "Probability": 60 } ] },
       { "LifeRate": [50, 80], "SizeProbability": [ { "SizeDecision": [1, 2], "Probability": 10 } ] }
      ],
      "HookSize_Decision": [ { "HookStrength": [1.1, 1.2] }, { "HookStrength": [2.1, 2.2] } ],
      "PlayerRankWaitCorrection": [ { "HookStrength": [0.9, 0.8] } ],
      "PlayerAttackGaugeCorrection": [ { "HookStrength": [0, 10] }, { "HookStrength": [0, 20] }, { "HookStrength": [0, 30] }, { "HookStrength": [0, 40] } ],
      "PlayerLineEffectTime": [ { "HookStrength": [2, 0] }, { "HookStrength": [0, 6] } ],
      "LifeSize_Decision": [ { "SizeDecision": 2, "Life": 100 }, { "SizeDecision": 5, "Life": 200 } ],
      "ComboDamageDecision": [ 1.0, 1.5, 2.0 ]
     },
     "m_FishNoticeProbability": {
      "SizeRangeNoticeCorrection": [ { "RangeNotices": [ { "AppealRange": { "Min": 0, "Max": 5 }, "NoticeProbability": 0.1 }, { "AppealRange": { "Min": 5, "Max": 10 }, "NoticeProbability": 0.05 } ] } ],
      "SizeRangeNoticeCorrection_Big": [ { "RangeNotices": [ { "AppealRange": { "Min": 0, "Max": 8 }, "NoticeProbability": 0.3 } ] } ],
      "FishRangeNotice": [
       { "RangeNotices": [ { "AppealRange": { "Min": 0, "Max": 5 }, "NoticeProbability": 0.5 }, { "AppealRange": { "Min": 5, "Max": 10 }, "NoticeProbability": 0.0 } ] }
      ]
     }
    }
    """;

    /// <summary>
    /// FromJsonOverwrite fills the fields of an existing ScriptableObject instance, a type
    /// JsonUtility.FromJson cannot create.
    /// </summary>
    private static FishExcelData Load()
    {
        var data = ScriptableObject.CreateInstance<FishExcelData>();
        JsonUtility.FromJsonOverwrite(Table, data);
        return data;
    }

    [Fact]
    public void WeightBandsHaveOpenEndsExclusiveInnerBoundsAndOneWhenNoneMatch()
    {
        FishExcelData data = Load();
        // Against the tension bands, -10 and 2 fall in [-1,2], 3 in [2,5], and 8 and 100 in
        // [8,-1]. A value of 5 equals the closed band's upper bound and 6 lies in the gap, so both
        // give 1.
        Assert.Equal(new[] { 0.5f, 0.5f, 1.5f, 1.0f, 1.0f, 3.0f, 3.0f },
            Array.ConvertAll(new[] { -10f, 2f, 3f, 5f, 6f, 8f, 100f }, data.GetTensionSpeedCorrection));
        // 2 is the finite end of [-1,2] and takes 0.8, while 2.5 falls into [2,-1].
        Assert.Equal(new[] { 0.8f, 0.4f }, Array.ConvertAll(new[] { 2f, 2.5f }, data.GetReelWeightChangeRate));
        // The over-appeal probability is scaled by 100, so 0.25 becomes 25, while 4, the upper
        // bound of [1,4], matches nothing and returns 1.
        Assert.Equal(new[] { 25f, 1f }, Array.ConvertAll(new[] { 2f, 4f }, data.GetOverAppealProbability));
        Assert.Equal(new[] { 1.2f, 1f }, Array.ConvertAll(new[] { 4f, 6f }, data.GetFishWeightSubLineCorrection));
    }

    [Fact]
    public void LifeBandsWorkOnTheTruncatedPercent()
    {
        // Life is turned into a percent of the maximum and truncated: 30.9 of 100 becomes 30,
        // which stays in [-1,30] for 2.0, while 31 moves into [30,70].
        FishExcelData data = Load();
        Assert.Equal(2.0f, data.GetFishLifeSubLineCorrection(30.9f, 100));
        Assert.Equal(1.5f, data.GetFishLifeSubLineCorrection(31f, 100));
        // A value of 70 opens [70,-1] for 0.7, while 69.9 truncates to 69 and matches nothing.
        Assert.Equal(0.7f, data.GetFishLifeAttackCorrection(70f, 100));
        Assert.Equal(1.0f, data.GetFishLifeAttackCorrection(69.9f, 100));
        // A life band is picked first and then a size band inside it. 20% with size 2 gives 40,
        // 50% with size 5 gives 60, and 60% with size 1.5 gives 10. Size 3 finds no size band in
        // [50,80] and 90% finds no life band, and both give 100.
        Assert.Equal((40, 60, 10, 100, 100), (data.GetEscapeDeepMoveProbability(20, 100, 2), data.GetEscapeDeepMoveProbability(50, 100, 5),
            data.GetEscapeDeepMoveProbability(60, 100, 1.5f), data.GetEscapeDeepMoveProbability(60, 100, 3), data.GetEscapeDeepMoveProbability(90, 100, 1)));
        // Each LifeSize_Decision entry acts as an exclusive upper limit, and the first one above
        // the input wins: 1 < 2 gives 100, 2 < 5 gives 200, and 5 is under none, giving 1.
        Assert.Equal(new[] { 100f, 200f, 1f }, Array.ConvertAll(new[] { 1f, 2f, 5f }, data.GetLifeCorrection));
    }

    [Fact]
    public void ComboDamageReusesTheLastEntryAndIsZeroBelowOne()
    {
        FishExcelData data = Load();
        // A combo count of 1 reads the first rate, counts past the end of the list reuse 2.0, and
        // a count of 0 gives 0.
        Assert.Equal(new[] { 0f, 1.0f, 1.5f, 2.0f, 2.0f }, Array.ConvertAll(new[] { 0, 1, 2, 3, 9 }, data.GetComboDamageRate));
    }

    [Fact]
    public void HookAndRankCorrectionsAreOneOutOfRange()
    {
        FishExcelData data = Load();
        // Big with a minnow reads 2.2, the second value of the second HookSize row, and the other
        // two pairs give 1.
        Assert.Equal(2.2f, data.GetHookStrengthCorrection(Size.Big, BassLure.LureType.Minnow));
        Assert.Equal(1.0f, data.GetHookStrengthCorrection(Size.Middle, BassLure.LureType.Minnow));
        Assert.Equal(1.0f, data.GetHookStrengthCorrection(Size.Monster, BassLure.LureType.Worm));
        // The rank table has one row, [0.9, 0.8]: Big with Beginner reads 0.8, and Amateur gives
        // 1.
        Assert.Equal(0.8f, data.GetPlayerRankSizeCorrection(Size.Big, GameManager.PlayerRankNum.Beginner));
        Assert.Equal(1.0f, data.GetPlayerRankSizeCorrection(Size.Big, GameManager.PlayerRankNum.Amateur));
    }

    [Fact]
    public void AttackGaugeBandsAndLineEffectInterpolation()
    {
        FishExcelData data = Load();
        // The gauge input is split into four equal parts, each picking one entry's second value. 0
        // gives 10, 0.25 and 0.3 give 20, and 0.99 gives 40, while 1 lies past the last part and
        // gives 1.
        Assert.Equal(new[] { 10f, 20f, 20f, 40f, 1f }, Array.ConvertAll(new[] { 0f, 0.25f, 0.3f, 0.99f, 1f }, data.GetPlayerAttackGaugeCorrection));
        // -1 gives the first entry's 2, 2 gives the second entry's 6, and 0.5 lands on 4 between
        // them.
        Assert.Equal(new[] { 2f, 4f, 6f }, Array.ConvertAll(new[] { -1f, 0.5f, 2f }, data.GetPlayerLineEffectTime));
    }

    [Fact]
    public void NoticeProbabilityAddsTheBandsByShape()
    {
        FishExcelData data = Load();
        FishManager.FishType bass = FishManager.FishType.LargemouthBass;
        // For appeal 3 the fish band [0,5] gives 0.5. A normal shape adds the plain correction 0.1
        // and a big shape the big-list correction 0.3, which become the percentages 60 and 80.
        Assert.Equal(60, data.GetFishNoticeProbability(3, Size.Monster, bass, LureAction.LureShapeStatus.Normal));
        Assert.Equal(80, data.GetFishNoticeProbability(3, Size.Monster, bass, LureAction.LureShapeStatus.Big));
        // Where the fish band's own probability is 0.0, as for appeals 5, 7 and 9 in [5,10], the
        // result is 0, even where the 0.05 correction band matches.
        Assert.Equal(0, data.GetFishNoticeProbability(7, Size.Monster, bass, LureAction.LureShapeStatus.Normal));
        Assert.Equal(0, data.GetFishNoticeProbability(5, Size.Monster, bass, LureAction.LureShapeStatus.Normal));
        Assert.Equal(0, data.GetFishNoticeProbability(9, Size.Monster, bass, LureAction.LureShapeStatus.Big));
    }

    [Fact]
    public void SizeListsGiveActivityRangeAndTheirOwnCount()
    {
        FishExcelData data = Load();
        FishManager.FishType first = FishManager.FishType.LargemouthBass;
        // A size kind is active when the fish's list for it is non-empty; SmallmouthBass is
        // expected to read the second entry, whose only non-empty list is BigSize.
        Assert.True(data.FishSizeActive(first, BaitWindingAreaGenerate.CreateSize.Small));
        Assert.False(data.FishSizeActive(first, BaitWindingAreaGenerate.CreateSize.Big));
        Assert.True(data.FishSizeActive(FishManager.FishType.SmallmouthBass, BaitWindingAreaGenerate.CreateSize.Big));

        // The count is the list's length, so [2,1,1] gives 3 and [3,2] gives 2, with min and max
        // set from the entries' SizeType values. An empty list returns 0 with min Num and max
        // Monster.
        Assert.Equal(3, data.GetMaxMinCreateSizeAndCount(first, BaitWindingAreaGenerate.CreateSize.Nomal, out Size min, out Size max));
        Assert.Equal((Size.Big, Size.Middle), (min, max));
        Assert.Equal(2, data.GetMaxMinCreateSizeAndCount(first, BaitWindingAreaGenerate.CreateSize.Small, out min, out max));
        Assert.Equal((Size.Middle, Size.Small), (min, max));
        Assert.Equal(0, data.GetMaxMinCreateSizeAndCount(first, BaitWindingAreaGenerate.CreateSize.Big, out min, out max));
        Assert.Equal((Size.Num, Size.Monster), (min, max));

        // The name lookup returns the matching probability entry, or null when no entry has that
        // name.
        Assert.Equal("Deep", data.FindFishSizeProbabilityName("Deep").ProbabilityName);
        Assert.Null(data.FindFishSizeProbabilityName("River"));
    }
}
