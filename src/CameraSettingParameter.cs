/*
 * Holds camera tuning data as a Unity asset, in inspector-edited nested groups: shared camera
 * values, the cast-point camera, and three post effects (shock wave, water drop and broken glass).
 * The groups are private, so other code reads them only through the flat read-only properties
 * below. Each property reaches one or two levels into a group. The one piece of logic is a
 * bit-mask test that tells whether a given camera type is flagged in the shared mask.
 */
using UnityEngine;

public class CameraSettingParameter : ScriptableObject
{
    [System.Serializable]
    private class CommonCameraParameter
    {
        [Header("初期のカメラ位置")]
        public float m_InitCameraAngle;

        /// <summary>
        /// Stored as the enum type but read as a bit set: bit n is set when the camera type whose
        /// underlying value is n is included, as IsFishLookCamera tests.
        /// </summary>
        [Header("カメラによる魚の大きさのマスク")]
        [EnumMask]
        public StageCameraManager.CameraType m_LookFishCameraMask;
    }

    [SerializeField]
    [Header("/---------カメラの共通パラメーター----------/")]
    private CommonCameraParameter m_CommonCameraParameter;

    [System.Serializable]
    private class CastPointCameraParameter
    {
        [Header("カメラのY軸位置")]
        public float m_PosY;

        [Header("カメラのX軸の初期角度")]
        public float m_InitAngleX;
    }

    [SerializeField]
    [Header("/---------キャストポイントカメラのパラメーター----------/")]
    private CastPointCameraParameter m_CastPointCameraParameter;

    [System.Serializable]
    private class PostEffectCameraParameter
    {
        [System.Serializable]
        public class ShockWave
        {
            /// <summary>
            /// Range limits only the inspector slider; a value written from code or stored in the
            /// asset is not clamped, so readers get whatever is stored.
            /// </summary>
            [Range(0.0f, 10.0f)]
            [Header("エフェクト速度")]
            public float Speed = 1.0f;
        }

        [System.Serializable]
        public class WaterDrop
        {
            [Range(0.0f, 10.0f)]
            [Header("波の深さ")]
            public float WaveIntensity = 1.0f;

            /// <summary>
            /// The float bounds apply to an int field, so the inspector slider steps through whole
            /// numbers from 0 to 10.
            /// </summary>
            [Range(0.0f, 10.0f)]
            [Header("波の量")]
            public int NumberOfWaves = 5;
        }

        [System.Serializable]
        public class BrokenGlass
        {
            [Range(0.0f, 128.0f)]
            [Header("壊れ表示度(小)")]
            public float Broken_Small = 128.0f;

            [Range(0.0f, 128.0f)]
            [Header("壊れ表示度(中)")]
            public float Broken_Medium = 128.0f;

            [Range(0.0f, 128.0f)]
            [Header("壊れ表示度(大)")]
            public float Broken_High = 128.0f;

            [Range(0.0f, 128.0f)]
            [Header("壊れ表示度(特大)")]
            public float Broken_Big = 128.0f;

            [Range(0.0f, 0.004f)]
            [Header("反射度合い")]
            public float LightReflection = 0.004f;

            [Range(0f, 1.0f)]
            [Header("エフェクトの大きさ")]
            public float Size = 0.68f;
        }

        [Header("衝撃波用パラメーター")]
        public ShockWave ShockWaveP;

        [Header("水滴用パラメーター")]
        public WaterDrop WaterDropP;

        [Header("ガラスが壊れるエフェクトパラメーター")]
        public BrokenGlass BrokenGlassP;
    }

    [SerializeField]
    [Header("/---------カメラのポストエフェクト用の項目----------/")]
    private PostEffectCameraParameter m_PostEffectCameraParameter;

    
    /// <summary>
    /// Each getter below dereferences a nested group, so a group left null in the asset makes the
    /// read throw a NullReferenceException.
    /// </summary>
    public float InitCameraAngle
    {
        get { return m_CommonCameraParameter.m_InitCameraAngle; }
    }

    public float CastPointCamera_PosY
    {
        get { return m_CastPointCameraParameter.m_PosY; }
    }

    public float CastPointCamera_InitAngleX
    {
        get { return m_CastPointCameraParameter.m_InitAngleX; }
    }

    public float ShockWave_Speed
    {
        get { return m_PostEffectCameraParameter.ShockWaveP.Speed; }
    }

    public float WaterDrop_WaveIntensity
    {
        get { return m_PostEffectCameraParameter.WaterDropP.WaveIntensity; }
    }

    public int WaterDrop_NumberOfWaves
    {
        get { return m_PostEffectCameraParameter.WaterDropP.NumberOfWaves; }
    }

    public float BrokenGlass_Broken_Small
    {
        get { return m_PostEffectCameraParameter.BrokenGlassP.Broken_Small; }
    }

    public float BrokenGlass_Broken_Medium
    {
        get { return m_PostEffectCameraParameter.BrokenGlassP.Broken_Medium; }
    }

    public float BrokenGlass_Broken_High
    {
        get { return m_PostEffectCameraParameter.BrokenGlassP.Broken_High; }
    }

    public float BrokenGlass_Broken_Big
    {
        get { return m_PostEffectCameraParameter.BrokenGlassP.Broken_Big; }
    }

    public float BrokenGlass_LightReflection
    {
        get { return m_PostEffectCameraParameter.BrokenGlassP.LightReflection; }
    }

    public float BrokenGlass_Size
    {
        get { return m_PostEffectCameraParameter.BrokenGlassP.Size; }
    }

    /// <summary>
    /// Shifts 1 left by the type's underlying value and ANDs the result with the mask. Example:
    /// type value 2 gives 4, and a mask of 5 (binary 101) AND 4 is 4, so the result is true; type
    /// value 1 gives 2, and 5 AND 2 is 0, so the result is false. Type values of 32 or more wrap,
    /// because C# masks an int shift count to five bits.
    /// </summary>
    public bool IsFishLookCamera(StageCameraManager.CameraType type)
    {
        return ((int)m_CommonCameraParameter.m_LookFishCameraMask & (1 << (int)type)) != 0;
    }
}
