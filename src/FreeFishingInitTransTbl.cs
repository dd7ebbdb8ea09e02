using UnityEngine;

/// <summary>
/// Start positions and rotations of a free-fishing trip, nine for each course.
/// </summary>
public class FreeFishingInitTransTbl : ScriptableObject
{
    [System.Serializable]
    public class FreeFishingTransInfo
    {
        public Vector3[] initPosition;

        public Vector3[] initRotation;
    }

    [SerializeField, Header("コースごとの初期位置と回転")]
    private FreeFishingTransInfo[] m_TransInfo;

    public FreeFishingTransInfo getFreeFishingTransInfo(int course)
    {
        return m_TransInfo[course];
    }
}
