/*
 * Defines ScriptableObject tuning assets. GameSettingParameter carries a divisor for line and cast
 * lengths, plus the maximum and per-second increase and decrease of a lock gauge. The other seven
 * types declare no fields and hold no values.
 */
using UnityEngine;

/// <summary>
/// The tuning assets DefineTable holds. Only the in-game one has values the scripts read.
/// </summary>
public class GameSettingParameter : ScriptableObject
{
    [Header("ライン長・キャスト長の補正（割る数）")]
    public float Line_CastLineLengthCorrection = 1.0f;

    [Header("ロックゲージの最大値")]
    public float FightControl_MaxLockGauge = 100.0f;

    /// <summary>
    /// It has no initializer, so it stays 0 unless the asset supplies a value; the same holds for
    /// the decrease below.
    /// </summary>
    [Header("ロックゲージの毎秒の増加量")]
    public float FightControl_LockGaugeCorrection;

    [Header("ロックゲージの毎秒の減少量")]
    public float FightControl_SubLockGaugeCorrection;
}

public class NetworkSettingParameter : ScriptableObject
{
}

public class FishSettingParameter : ScriptableObject
{
}

public class MapSettingParameter : ScriptableObject
{
}

public class LureSettingParameter : ScriptableObject
{
}

public class PlayerSettingParameter : ScriptableObject
{
}

public class MapColorSettingParameter : ScriptableObject
{
}

public class MenuSettingParameter : ScriptableObject
{
}
