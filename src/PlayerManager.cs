/*
 * Exposes the scene's Player, its PlayerInfoData asset, the equipped lure's root object and the
 * lure's summary object through getter-only properties backed by serialized private fields. Other
 * scripts reach these through the inherited Singleton Instance, which finds this component in the
 * scene.
 */
using UnityEngine;

/// <summary>
/// The fishing scene's player, its data and the equipped lure's objects.
/// </summary>
public class PlayerManager : Singleton<PlayerManager>
{
    [SerializeField]
    private Player m_Player;

    [SerializeField]
    private PlayerInfoData m_PlayerInfoData;

    [SerializeField, Header("装備中のルアーのルート")]
    private GameObject m_CurrentEquipLureRoot;

    [SerializeField, Header("ルアーの代表位置")]
    private GameObject m_SummaryLure;

    public Player Player
    {
        get { return m_Player; }
    }

    public PlayerInfoData PlayerInfoData
    {
        get { return m_PlayerInfoData; }
    }

    public GameObject CurrentEquipLureRoot
    {
        get { return m_CurrentEquipLureRoot; }
    }

    public GameObject SummaryLure
    {
        get { return m_SummaryLure; }
    }
}
