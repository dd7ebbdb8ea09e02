using UnityEngine;

/// <summary>
/// Shows one line of a text file from Resources/Text/jp or Text/en, by the player's language, in this
/// object's Text.
/// </summary>
public class AutoTextSetter : MonoBehaviour
{
    [SerializeField, Header("テキストファイル名")]
    private string m_TextFileName;

    public void setTextFileName(string name, int line)
    {
        m_TextFileName = name;
        LoadText(line);
    }

    public void LoadText(int line)
    {
        string language = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? "jp" : "en";
        TextAsset textAsset = Resources.Load("Text/" + language + "/" + m_TextFileName) as TextAsset;
        GetComponent<UnityEngine.UI.Text>().text = textAsset.text.Split('\n')[line].TrimEnd('\r');
    }
}
