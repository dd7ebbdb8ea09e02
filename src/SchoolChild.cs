public static class SchoolChild
{
    // Monster first and Num last: size lookups start their maximum at Monster and minimum at Num.
    public enum SizeType
    {
        Monster,
        Big,
        Middle,
        Small,
        Num,
    }
}
