using UnityEngine;

/// <summary>
/// The lure; keeps the cast phase it is told.
/// </summary>
public class BassLure : MonoBehaviour
{
    public enum LureType
    {
        Crank,
        Minnow,
        Worm,
        Frog,
    }

    public enum CastPhase
    {
        Rest,
        Loop,
        Hold,
        Throw,
        Released,
    }

    public CastPhase Phase { get; private set; }

    public void Reset()
    {
        Phase = CastPhase.Rest;
    }

    public void StartCastLoop()
    {
        Phase = CastPhase.Loop;
    }

    public void StartCastHold()
    {
        Phase = CastPhase.Hold;
    }

    public void StartCastThrow()
    {
        Phase = CastPhase.Throw;
    }

    // 投げたルアーに最初の力を加える
    public void FirstAddFource()
    {
        Phase = CastPhase.Released;
    }
}
