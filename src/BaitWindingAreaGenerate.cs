public static class BaitWindingAreaGenerate
{
    public enum CreateSize
    {
        Small,
        Nomal,
        Big,
    }
}
