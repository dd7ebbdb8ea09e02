using UnityEngine;

/// <summary>
/// Base of the tables converted from the design spreadsheets.
/// </summary>
public class BaseExcelData : ScriptableObject
{
}

[System.Serializable]
public class FishActionProbability
{
}

[System.Serializable]
public class SelectionSizeProbability
{
}

[System.Serializable]
public class FishSizeProbability
{
    public string ProbabilityName;
}

[System.Serializable]
public class BassFishData
{
    // 生成サイズ別に出るサイズ
    public SchoolChild.SizeType[] SmallSize;
    public SchoolChild.SizeType[] NomalSize;
    public SchoolChild.SizeType[] BigSize;
}

[System.Serializable]
public class FishDifferentSizeProbability
{
}

[System.Serializable]
public class FishLineOut
{
}

// SizeDecisionは[下限, 上限]　負の値はその側の制限なし
[System.Serializable]
public class TensionSizeSpeedDecision
{
    public float[] SizeDecision;
    public float TensionSizeSpeed;
}

[System.Serializable]
public class ReelWeightChangeDecision
{
    public float[] SizeDecision;
    public float ReelRate;
}

[System.Serializable]
public class SizeProbabilityDecision
{
    public float[] SizeDecision;
    public float Probability;
}

[System.Serializable]
public class HookStrengthDecision
{
    public float[] HookStrength;
}

[System.Serializable]
public class LifeSizeDecision
{
    public float SizeDecision;
    public float Life;
}

[System.Serializable]
public class EscapeDeepMoveDecision
{
    // 体力(%)の[下限, 上限]
    public float[] LifeRate;
    // 体力の帯の中での重さ別の確率(%)
    public SizeProbabilityDecision[] SizeProbability;

    /// <summary>
    /// Same open-ended band rules as the other weight lookups; 100 when no band matches.
    /// </summary>
    public float GetSizeProbability(float Weight)
    {
        for (int i = 0; i < SizeProbability.Length; i++)
        {
            if (SizeProbability[i].SizeDecision[0] < 0)
            {
                if (SizeProbability[i].SizeDecision[1] >= Weight) return SizeProbability[i].Probability;
            }
            else if (SizeProbability[i].SizeDecision[1] < 0)
            {
                if (SizeProbability[i].SizeDecision[0] <= Weight) return SizeProbability[i].Probability;
            }
            else if (SizeProbability[i].SizeDecision[0] < Weight && SizeProbability[i].SizeDecision[1] > Weight) return SizeProbability[i].Probability;
        }
        return 100.0f;
    }
}

[System.Serializable]
public class FishFightParameterSet
{
    public TensionSizeSpeedDecision[] TensionSizeSpeed;
    // 行がルアー、列が魚のサイズ
    public HookStrengthDecision[] HookSize_Decision;
    // 行がプレイヤーランク、列が魚のサイズ
    public HookStrengthDecision[] PlayerRankWaitCorrection;
    public HookStrengthDecision[] PlayerAttackGaugeCorrection;
    public HookStrengthDecision[] PlayerLineEffectTime;
    public ReelWeightChangeDecision[] ReelWeightChange_Rate;
    public LifeSizeDecision[] LifeSize_Decision;
    public float[] ComboDamageDecision;
    public SizeProbabilityDecision[] OverAppeal_Probability;
    public EscapeDeepMoveDecision[] EscapeDeepMove_Probability;
    public SizeProbabilityDecision[] SubLineFishLifeCorrection;
    public SizeProbabilityDecision[] AttackFishLifeCorrection;
    public SizeProbabilityDecision[] SubLineFishWeightCorrection;
}

[System.Serializable]
public class NoticeRange
{
    public float Min;
    public float Max;
}

[System.Serializable]
public class RangeNotice
{
    public NoticeRange AppealRange;
    public float NoticeProbability;
}

[System.Serializable]
public class RangeNoticeList
{
    public RangeNotice[] RangeNotices;
}

[System.Serializable]
public class FishNoticeProbability
{
    // 魚のサイズ別の距離帯ごとの補正
    public RangeNoticeList[] SizeRangeNoticeCorrection;
    public RangeNoticeList[] SizeRangeNoticeCorrection_Big;
    // 魚種別の距離帯ごとの基本確率
    public RangeNoticeList[] FishRangeNotice;
}
