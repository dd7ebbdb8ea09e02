/// <summary>
/// Holds a nested enum of the two rod types, Bait and Spinning.
/// </summary>
public static class LureInfo
{
    public enum RodType
    {
        Bait,
        Spinning,
    }
}
