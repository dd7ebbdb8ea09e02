using UnityEngine;

/// <summary>
/// The player's equipment data: each rod's stats, indexed by TackleManager.TackleType.
/// </summary>
public class PlayerInfoData : ScriptableObject
{
    public TackleStatus[] TackleStatus;
}

[System.Serializable]
public class TackleStatus
{
    public float Power;

    public float ReelSpeed;

    public float CastLength;

    public float LineLength;

    public float TolerantFishSize;
}
