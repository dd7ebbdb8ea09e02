using UnityEngine;

/// <summary>
/// The fish of the fishing scene.
/// </summary>
public class FishManager : Singleton<FishManager>
{
    // 32以上は魚なし
    public enum FishType
    {
        LargemouthBass,
        SmallmouthBass,
        SpottedBass,
        Bluegill,
        Crappie,
        Catfish,
        Carp,
        Pike,
        Trout,
        Perch,
        Nothing = 32,
    }

    public bool IsFighting { get; set; }
}
