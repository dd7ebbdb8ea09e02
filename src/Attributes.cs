using UnityEngine;

/// <summary>
/// Shows an enum field as a bit mask in the inspector.
/// </summary>
public class EnumMaskAttribute : PropertyAttribute
{
}

/// <summary>
/// Marks a field shown for checking only, not to be edited while playing.
/// </summary>
public class NoPlayConstFieldAttribute : PropertyAttribute
{
}
