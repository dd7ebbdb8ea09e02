using UnityEngine;

/// <summary>
/// Course select screen: a lock mark on each course not yet released; a released course opens the
/// condition screen, a locked one the unlock dialog.
/// </summary>
public class StageSelectGUI : MonoBehaviour
{
    [SerializeField, Header("コースごとのロックマーク")]
    private GameObject[] m_LockMark;

    [SerializeField, Header("コース開放画面")]
    private CourseReleaseGUI m_CourseReleaseGUI;

    [SerializeField, Header("条件選択画面")]
    private GameObject m_ConditionSelectGUI;

    void Start()
    {
        SettingLockGUI();
    }

    // 開放済みのコースのロックマークを外す
    private void SettingLockGUI()
    {
        for (int i = 0; i < m_LockMark.Length; i++)
        {
            m_LockMark[i].SetActive(!Singleton<GameManager>.Instance.IsCourseRelease((GameManager.CourseType)i));
        }
    }

    // コースボタンが押された時
    private void PushCourse(int num)
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        if (Singleton<GameManager>.Instance.IsCourseRelease((GameManager.CourseType)num))
        {
            Singleton<GameManager>.Instance.setCourseType((GameManager.CourseType)num);
            gameObject.SetActive(false);
            m_ConditionSelectGUI.SetActive(true);
        }
        else
        {
            m_CourseReleaseGUI.Open(num);
        }
    }
}
