/// <summary>
/// Holds a nested enum of four camera types, from Normal to Underwater.
/// </summary>
public static class StageCameraManager
{
    public enum CameraType
    {
        Normal,
        CastPoint,
        Fight,
        Underwater,
    }
}
