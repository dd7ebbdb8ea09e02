using UnityEngine;

/// <summary>
/// Switches for debugging.
/// </summary>
public class DebugManager : DebugUtil.Singleton<DebugManager>
{
    [System.Serializable]
    public class DebugParameter
    {
        [Header("ログインボーナスを毎回もらう（デバッグビルドのみ）")]
        public bool IsDebugInfinityBonus;
    }

    public DebugParameter DebugParams = new DebugParameter();
}
