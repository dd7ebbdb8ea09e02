/// <summary>
/// Holds a nested enum of two lure shape states, Normal and Big.
/// </summary>
public static class LureAction
{
    public enum LureShapeStatus
    {
        Normal,
        Big,
    }
}
