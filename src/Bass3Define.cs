using UnityEngine;

/// <summary>
/// Game-wide constant tables.
/// </summary>
public static class Bass3Define
{
    // コース開放に必要なレベル（コース0と1は最初から開放済み）
    public static readonly int[] OpenNeedLv = { 1, 1, 7, 8, 10, 12, 15, 18, 21, 25 };

    // ルアーの種類ごとの影の大きさ
    public static readonly Vector3[] LureShadowOffsetScale = {
        new Vector3(0.3f, 1.0f, 0.3f),
        new Vector3(0.25f, 1.0f, 0.4f),
        new Vector3(0.15f, 1.0f, 0.5f),
        new Vector3(0.35f, 1.0f, 0.35f),
    };

    // ルアーの種類ごとに影をプレイヤー側へ寄せる距離
    public static readonly float[] LureShadowOffsetPosZ = { 0.1f, 0.15f, 0.05f, 0.2f };
}
