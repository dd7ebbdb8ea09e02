using UnityEngine;

/// <summary>
/// Screens shared by the menus.
/// </summary>
public class GameGUIManager : Singleton<GameGUIManager>
{
    [SerializeField, Header("セッティング画面")]
    private GameObject m_SettingGUI;

    public void PressFishingGo()
    {
        m_SettingGUI.SetActive(true);
    }
}
