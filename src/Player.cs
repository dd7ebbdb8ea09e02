using UnityEngine;

/// <summary>
/// The angler: the equipped rod and lure, and the start of the throw.
/// </summary>
public class Player : MonoBehaviour
{
    public enum Direction
    {
        Front,
        Left,
        Right,
        FrontUp,
        LeftUp,
        RightUp,
    }

    public TackleManager.TackleType CurrentEquipRod { get; set; }

    public BassLure.LureType CurrentEquipBassLure { get; set; }

    public bool IsCastThrow { get; private set; }

    // 投げ始め
    public void StartCastThrow()
    {
        IsCastThrow = true;
    }
}
