/*
 * Sets up the equipped rod. It textures the rod mesh from a per-tackle texture array and copies
 * that tackle's power, reel speed, cast length, line length and fish size limit into public fields
 * for other code to read. It also keeps a gauge, NowElektelVolume, that callers raise or lower per
 * frame between 0 and a maximum taken from the game settings. Start must run before ChangeRod,
 * since it fills the materials and tackle status that ChangeRod indexes.
 */
using UnityEngine;

public class TackleManager : Singleton<TackleManager>
{
    public enum TackleStyle
    {
        Beginner,
        Amateur,
        SemiPro,
        Pro,
        Master,
        Champion,

    }

    public enum TackleType
    {
        Tackle_00,
        Tackle_01,
        Tackle_02,
        Tackle_03,
        Tackle_04,
        Tackle_05,
        Tackle_06,
        Tackle_07,
        Tackle_08,
        Tackle_09,

        Num,
    }



    [SerializeField]
    [Header("ロッドテクスチャ")]
    private Texture[] m_RodTexture = new Texture[(int)TackleType.Num];

    private SkinnedMeshRenderer mRodRender;

    private Material[] mRodMaterials;


    //※確認用---------------------------

    [Header("※確認用-------------")]
    [NoPlayConstField]
    public float RodPower = 10.0f;

    /// <summary>
    /// Like RodPower above, this value and the next three defaults are replaced by the equipped
    /// tackle's values in ChangeRod.
    /// </summary>
    [NoPlayConstField]
    public float ReelSpeed = 1.0f;

    [NoPlayConstField]
    public float CastLength = 40.0f;

    [NoPlayConstField]
    public float LineLength = 150.0f;

    [NoPlayConstField]
    public float TolerantFishSize = 130.0f;

    //-----------------------------------

    [NoPlayConstField]
    public float MaxElektelVolume = 100.0f;

    [NoPlayConstField]
    public float NowElektelVolume = 0.0f;

    private float mFtCorrection = 0.0f;

    private TackleStatus[] mTackleStatus;


    /// <summary>
    /// Divides line length by the game's correction factor: for example, 150 with a factor of 3
    /// gives 50. MaxLineLength_Localize returns the raw value.
    /// </summary>
    public float MaxLineLength
    {
        get { return LineLength / Singleton<DefineTable>.Instance.GameParame.Line_CastLineLengthCorrection; }
    }

    public float MaxLineLength_Localize
    {
        get { return LineLength; }
    }

    public float MaxCastLength
    {
        get { return CastLength / Singleton<DefineTable>.Instance.GameParame.Line_CastLineLengthCorrection; }
    }

    /// <summary>
    /// Gives the gauge fill as a fraction. Both add and sub clamp to between 0 and the max, so with
    /// a max of 100 and a current value of 25 this returns 0.25.
    /// </summary>
    public float ElektelVolumeRate
    {
        get { return NowElektelVolume / MaxElektelVolume; }
    }

    void Awake()
    {
        // Awake runs before this object's Start, so the max is in place before Start and before
        // any per-frame adds.
        MaxElektelVolume = Singleton<DefineTable>.Instance.GameParame.FightControl_MaxLockGauge;
    }
        
    // Use this for initialization
    void Start()
    {
        mRodRender = GetComponent<SkinnedMeshRenderer>();

        mRodMaterials = mRodRender.materials;

        // This first pass uses the rod equipped at this moment, before the saved choice is read
        // below; ChangeRod then retextures the rod with the saved one.
        for (int i = 0; i < mRodMaterials.Length; i++)
        {
            mRodMaterials[i].mainTexture = m_RodTexture[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipRod];
        }

        mRodRender.materials = mRodMaterials;

        // Must be set before ChangeRod, which indexes it by the rod's enum value.
        mTackleStatus = Singleton<PlayerManager>.Instance.PlayerInfoData.TackleStatus;

        //どのタックルを持つか
        Singleton<PlayerManager>.Instance.Player.CurrentEquipRod = Singleton<GameManager>.Instance.PlayerData.getEquipTackle();

        ChangeRod();
    }

    public void ChangeRod()
    {
        for (int i = 0; i < mRodMaterials.Length; i++)
        {
            mRodMaterials[i].mainTexture = m_RodTexture[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipRod];
        }

        mRodRender.materials = mRodMaterials;


        RodPower = mTackleStatus[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipRod].Power;
        ReelSpeed = mTackleStatus[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipRod].ReelSpeed;
        CastLength = mTackleStatus[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipRod].CastLength;
        LineLength = mTackleStatus[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipRod].LineLength;
        TolerantFishSize = mTackleStatus[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipRod].TolerantFishSize;
    }

    public void AddElektelVolume()
    {
        // Adds the correction rate times the frame time and clamps the result. Example: a current
        // value of 50, a correction of 20 and a deltaTime of 0.5 give 60; from 95, the same step
        // would give 105, which is clamped to the max of 100. Scaling by Time.deltaTime makes
        // repeated per-frame calls change the gauge at a per-second rate.
        NowElektelVolume = Mathf.Clamp(NowElektelVolume + Singleton<DefineTable>.Instance.GameParame.FightControl_LockGaugeCorrection * Time.deltaTime, 0.0f, MaxElektelVolume);
    }

    public void SubElektelVolume()
    {
        // Works like the add, but subtracts its own correction, and it stops at 0.
        NowElektelVolume = Mathf.Clamp(NowElektelVolume - Singleton<DefineTable>.Instance.GameParame.FightControl_SubLockGaugeCorrection * Time.deltaTime, 0.0f, MaxElektelVolume);

    }
}
