/*
 * Keeps one scene object, reached through Singleton<DefineTable>, that holds inspector-assigned
 * references to each settings asset: network, fish, game, map, camera, lure, player, map color and
 * menu. It hands these out through read-only properties. Other code, such as TackleManager, reads
 * tuning values through calls like Singleton<DefineTable>.Instance.GameParame.
 */
using UnityEngine;

public class DefineTable : Singleton<DefineTable>
{
    [Header("/*システムのアセットデータ*/", order = 0)]
    [SerializeField]
    [Header("ネットワーク", order = 1)]
    private NetworkSettingParameter m_NetworkParame;
    /// <summary>
    /// These header attributes have no field of their own. Attribute lists may span blank lines, so
    /// they join the fish field's list and draw as section titles above it.
    /// </summary>
    [Header("/*シーン毎のアセットデータ*/", order = 0)]


    [Header("/*個別のオブジェクト毎のアセットデータ*/", order = 0)]
    [SerializeField]
    [Header("魚")]
    private FishSettingParameter m_FishParame;

    [SerializeField]
    [Header("ゲーム内")]
    private GameSettingParameter m_GameParame;

    [SerializeField]
    [Header("マップ")]
    private MapSettingParameter m_MapSettingParameter;

    [SerializeField]
    [Header("カメラ")]
    private CameraSettingParameter m_CameraParame;

    [SerializeField]
    [Header("ルアー")]
    private LureSettingParameter m_LureParame;

    [SerializeField]
    [Header("プレイヤー")]
    private PlayerSettingParameter m_PlayerParameter;

    [SerializeField]
    [Header("マップカラー")]
    private MapColorSettingParameter m_MapColorParameter;


    [SerializeField]
    [Header("メニュー")]
    private MenuSettingParameter m_MenuParameter;

    /// <summary>
    /// Each property returns the assigned reference as is, so an asset not set in the inspector
    /// comes back as null.
    /// </summary>
    public NetworkSettingParameter NetworkParame
    {
        get { return m_NetworkParame; }
    }

    public FishSettingParameter FishParame
    {
        get { return m_FishParame; }
    }

    public GameSettingParameter GameParame
    {
        get{ return m_GameParame; }
    }

    public MapSettingParameter MapParameter
    {
        get { return m_MapSettingParameter; }
    }

    public CameraSettingParameter CameraParame
    {
        get { return m_CameraParame; }
    }

    public LureSettingParameter LureParame
    {
        get { return m_LureParame; }
    }

    public PlayerSettingParameter PlayerParame
    {
        get { return m_PlayerParameter; }
    }

    public MapColorSettingParameter MapColorParame
    {
        get { return m_MapColorParameter; }
    }

    public MenuSettingParameter MenuParameter
    {
        get { return m_MenuParameter; }
    }
}
