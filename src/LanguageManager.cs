using UnityEngine;

/// <summary>
/// The language the texts are shown in: the system's.
/// </summary>
public class LanguageManager : Singleton<LanguageManager>
{
    public SystemLanguage inLanguage
    {
        get { return Application.systemLanguage; }
    }
}
