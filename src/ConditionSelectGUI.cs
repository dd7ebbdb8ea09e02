/*
 * Lets the player choose the season, weather, water temperature and time window for free fishing,
 * and writes that choice into the GameManager every frame. Four index fields hold the shared
 * state. OnEnable resets them, and Start may then restore them from the stored free-fishing info,
 * because Unity runs OnEnable before Start on the first activation. The button handlers step or
 * randomize the indices, and Update draws them through TextUpdate before FreeFishingInfoUpdate
 * copies them back. UpdateQuestUI fills the target-fish panels from the player's saved size
 * ranking for the current course.
 */
using System;
using UnityEngine;
using DebugUtil;


public class ConditionSelectGUI : MonoBehaviour {
    /// <summary>
    /// Inclusive upper bounds, so each index runs from 0 to its Max. Random.Range(0, Max + 1)
    /// reaches every value because the int overload excludes its upper bound.
    /// </summary>
    private const int WeatherIndexMax = 2;
    private const int WaterTempIndexMax = 2;
    private const int TimeIndexMax = 3;
    private const int SeasonMaxTypeA = 3;
    private const int SeasonMinTypeA = 0;
    private const int SeasonMaxTypeB = 2;
    private const int SeasonMinTypeB = 0;
    private const int SeasonMaxTypeC = 3;
    private const int SeasonMinTypeC = 2;

    /// <summary>
    /// These four indices are the screen's whole selection state; every text, icon and
    /// FreeFishingInfo field is derived from them.
    /// </summary>
    private int mWeatherIndex;
    private int mSeasonIndex;
    private int mWaterTempIndex;
    private int mTimeIndex;
    // 釣れる時間の名前の情報(12〜15時など)
    public static string[] TimeTbl = {
        "5:00 ～ 8:00", "10:00 ～ 13:00", "15:00 ～ 18:00", "18:00 ～ 21:00"
    };

    // 指定時間開始〜終了の格納(5〜8時など)
    public static int[,] TimeSettingTbl = {
        {5, 8},
        {10, 13},
        {15, 18},
        {18, 21},
    };

    // 各コース目標釣行データの表示
    [System.Serializable]
    class TargetFishDisplay {
        // 魚の画像
        [SerializeField, Header("魚の画像")]
        public tk2dSprite m_FishSprite;
        // 魚の名前
        [SerializeField, Header("魚の名前")]
        public AutoTextSetter m_FishName;
        // 何キロ以上か
        [SerializeField, Header("重さ")]
        public UnityEngine.UI.Text m_Weight;
        // 何cm以上か
        [SerializeField, Header("長さ")]
        public UnityEngine.UI.Text m_Length;

        // データがない時出すテキスト
        [SerializeField, Header("データがない時のテキスト")]
        public UnityEngine.UI.Text m_NoData;

        /// <summary>
        /// Extra objects such as unit labels that are shown and hidden together with the fish data.
        /// </summary>
        [SerializeField, Header("ユニット,その他")]
        public UnityEngine.GameObject[] m_Common;

        /// <summary>
        /// この魚情報に登録されているオブジェクトすべてのSetActiveを行います
        /// </summary>
        /// <param name="Active">falseで非表示　trueで表示</param>
        public void CommonSetActive(bool Active)
        {
            for (int k = 0; k < m_Common.Length; k++)
            {
                // Unity's bool conversion skips unassigned or destroyed entries, so gaps in the
                // array are tolerated.
                if (m_Common[k])
                {
                    m_Common[k].SetActive(Active);
                }
            }
        }
    }

    // ステージセレクト画面で選択しているステージの画像
    [SerializeField]
    GameObject m_StageSelectGUI;

    // 季節テキスト
    [SerializeField]
    private AutoTextSetter m_SeasonText;

    // 天気テキスト
    [SerializeField]
    private AutoTextSetter m_WeatherText;

    // 水温テキスト
    [SerializeField]
    private AutoTextSetter m_WaterTempText;

    // 時間テキスト
    [SerializeField]
    private UnityEngine.UI.Text m_TimeText;

    // 初期位置＋回転情報テーブル
    [SerializeField]
    private FreeFishingInitTransTbl m_FreeFishingTransInfoTbl;

    // セッティング画面
    [SerializeField]
    private UnityEngine.GameObject m_SettingGUI;

    // アイテム購入ボタン
    [SerializeField]
    private UnityEngine.GameObject m_ItemPurchaseGUI;

    // 目標釣行獲得時に出る魚種類選択画面
    [SerializeField]
    private UnityEngine.GameObject m_SelectFishKindGUI;

    // ゲーム中の画面下部ステージ表示のテクスチャ
    [SerializeField]
    private tk2dSprite mSelectStageName;
    private string[] mSelectStageFileName = {
        "menu_field_thunder_",
        "menu_field_circle_",
        "menu_field_north_",
        "menu_field_lake_",
        "menu_field_south_",
        "menu_field_red_",

        "menu_field_red_",    // メーロング
        "menu_field_red_",    // 極洋
        "menu_field_red_",    // 大海原
        "menu_field_red_",    // 大沖

    };

	// 魚情報データ
	private const string FishSpriteName = "fish_icon_l_";

    // 魚情報ui
    [SerializeField, Header("魚情報")]
    private TargetFishDisplay[] m_FishInfo;

    // 天気アイコン
    [SerializeField, Header("天気アイコン")]
    private tk2dSprite m_WeatherIcon;

    // リワード画面の演出オブジェクト（エフェクト）
    [SerializeField, Header("リワードアイコン")]
    private GameObject[] m_RewardIcon;

    /// <summary>
    /// Restores the last selection only when the current course equals the previous one; otherwise
    /// the values from OnEnable's reset stay.
    /// </summary>
    void Start() {
        if (Singleton<GameManager>.Instance.getCourseType()
            == Singleton<GameManager>.Instance.getPreCourseType()) {
            var freeFishingInfo = Singleton<GameManager>.Instance.GetFreeFishingInfo();
            // タイムのindexを設定
            for (int i = 0; i < TimeIndexMax+1; i++) {
                // Matches only against the start-hour column. A stored hour of 15 gives index 2,
                // and 18 gives index 3 even though 18 is also row 2's end. With no match,
                // mTimeIndex keeps its reset value of 0.
                if (TimeSettingTbl[i,0] == freeFishingInfo.startTimeHour) {
                    mTimeIndex = i;
                    break;
                }
            }
            // The stored enums are cast straight to indices, so their numeric values must line up
            // with the text, icon and table indices.
            mSeasonIndex = (int)freeFishingInfo.season;
            mWeatherIndex = (int)freeFishingInfo.weather;
            mWaterTempIndex = (int)freeFishingInfo.waterTemperature;
            FreeFishingInfoUpdate();
        }
    }

    /// <summary>
    /// Each activation resets the choice: season 0, time 0, weather 0, and water temperature 1, the
    /// middle of 0..2.
    /// </summary>
    void OnEnable() {
        // リセット
        mSeasonIndex = 0;
        mTimeIndex = 0;
        mWeatherIndex = 0;
        // Labels are refreshed here so they are correct before the first Update. The fish panels
        // are only rebuilt on enable, not every frame.
        mWaterTempIndex = 1;
        // テキスト情報の初期化
        TextUpdate();

        // 目標情報の初期化
        UpdateQuestUI();
    }

    /// <summary>
    /// Runs every frame, so FreeFishingInfoUpdate also rolls a new random start point every frame.
    /// The stored start point is whichever roll came last before the scene is left.
    /// </summary>
    void Update() {
        // テキストの反映
        TextUpdate();
        // 自由釣りのときの情報をゲームマネージャに送る
        FreeFishingInfoUpdate();

        // リワードで演出オブジェクト適応
        if (AdmobRewardManager.Instance.IsLode) {
            // The reward effect objects follow the rewarded-ad manager's IsLode flag every frame,
            // on when it is true and off otherwise.
            for (int i = 0; i < m_RewardIcon.Length; i++) {
                m_RewardIcon[i].SetActive(true);
            }
        }
        else {
            for (int i = 0; i < m_RewardIcon.Length; i++) {
                m_RewardIcon[i].SetActive(false);
            }
        }
    }

    private void FreeFishingInfoUpdate() {
        // A fresh info object is built each time, so nothing from an earlier call carries over.
        var freeFishingInfo = new GameManager.FreeFishingInfo();
        // The hours come from the selected row with minutes fixed at zero; for example, mTimeIndex
        // 1 gives 10:00 to 13:00.
        freeFishingInfo.startTimeHour
            = TimeSettingTbl[mTimeIndex, 0];
        freeFishingInfo.endTimeHour
            = TimeSettingTbl[mTimeIndex, 1];
        freeFishingInfo.startTimeMinute = 0;
        freeFishingInfo.endTimeMinute = 0;
        freeFishingInfo.season = (GameManager.Season)mSeasonIndex;
        freeFishingInfo.weather = (GameManager.Weather)mWeatherIndex;
        freeFishingInfo.waterTemperature = (GameManager.WaterTemperatureType)mWaterTempIndex;
       
        // 初期位置と初期回転情報の取得
        int stageIndex = (int)Singleton<GameManager>.Instance.getCourseType();// ステージのinit位置を取得
        // Returns 0..8. The course's initPosition and initRotation arrays each need at least nine
        // entries.
        int startPointIndex = UnityEngine.Random.Range(0, 9);// 9箇所に分けて釣れやすくランダムなどの都合で任意の場所から始める
        // Position and rotation use the same startPointIndex, so they always describe one start
        // point.
        freeFishingInfo.initPosition
            = m_FreeFishingTransInfoTbl.getFreeFishingTransInfo(stageIndex).initPosition[startPointIndex];
        freeFishingInfo.initRotation
            = m_FreeFishingTransInfoTbl.getFreeFishingTransInfo(stageIndex).initRotation[startPointIndex];
        Singleton<GameManager>.Instance.SetFreeFishingInfo(freeFishingInfo);
    }

    // テキストを現在のフラグ状態によってテキストを反映する
    private void TextUpdate() {
        // File names use the zero-padded two-digit index; for example, season 3 loads
        // "mission/season_03".
        m_SeasonText.setTextFileName(@"mission/season_" + mSeasonIndex.ToString("D2"), 0);
        m_WeatherText.setTextFileName(@"mission/weather_"+mWeatherIndex.ToString("D2"), 0);
        m_WaterTempText.setTextFileName(@"mission/watertemp_" + mWaterTempIndex.ToString("D2"), 0);
        // The weather icon uses the same two-digit suffix as the weather text, so both stay in
        // step.
        m_WeatherIcon.SetSprite("icon_wether_l_" + mWeatherIndex.ToString("D2"));
        // TimeTbl and TimeSettingTbl are indexed by the same mTimeIndex, so their rows must stay
        // aligned.
        m_TimeText.text = TimeTbl[mTimeIndex];
    }

    /// <summary>
    /// Season uses a literal upper bound of 4, giving 0..3. The other three use their Max + 1.
    /// </summary>
    private void RandomButtonPress() {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        // RANDOM

        mSeasonIndex = UnityEngine.Random.Range(0, 4);
        mTimeIndex = UnityEngine.Random.Range(0, TimeIndexMax + 1);

        mWeatherIndex = UnityEngine.Random.Range(0, WeatherIndexMax + 1);

        mWaterTempIndex = UnityEngine.Random.Range(0, WaterTempIndexMax + 1);

    }
    /// <summary>
    /// Only starts the scene load. The conditions were already stored by FreeFishingInfoUpdate in
    /// the latest Update.
    /// </summary>
    private void GoFishingPress() {
       //ロード画面に行くときに情報を記録する
       Singleton<GameManager>.Instance.LoadGameScene();
    }

    private void OpenSettingGUI() {
        Singleton<GameGUIManager>.Instance.PressFishingGo();
    }

    /// <summary>
    /// Stepping below Spring wraps to Winter.
    /// </summary>
    private void SeasonLeftPress() {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        mSeasonIndex--;
        if (mSeasonIndex < (int)GameManager.Season.Spring) {
            mSeasonIndex = (int)GameManager.Season.Winter;
        }
    }

    /// <summary>
    /// Stepping past Winter wraps back to Spring.
    /// </summary>
    private void SeasonRightPress() {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        mSeasonIndex++;
        if (mSeasonIndex > (int)GameManager.Season.Winter) {
            mSeasonIndex = (int)GameManager.Season.Spring;
        }
    }

    /// <summary>
    /// Stepping below Sunny wraps to WeatherIndexMax.
    /// </summary>
    private void WeatherLeftPress() {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        mWeatherIndex--;
        if (mWeatherIndex < (int)GameManager.Weather.Sunny) {
            mWeatherIndex = WeatherIndexMax;
        }
    }

    /// <summary>
    /// Stepping past WeatherIndexMax wraps to Sunny.
    /// </summary>
    private void WeatherRightPress() {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        mWeatherIndex++;
        if (mWeatherIndex > WeatherIndexMax) {
            mWeatherIndex = (int)GameManager.Weather.Sunny;
        }
    }

    /// <summary>
    /// Stepping below AM5 wraps to the last time window, TimeIndexMax.
    /// </summary>
    private void TimeLeftPress() {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        mTimeIndex--;
        if (mTimeIndex < (int)GameManager.TimeZone.AM5) {
            mTimeIndex = TimeIndexMax;
        }
    }

    /// <summary>
    /// Stepping past TimeIndexMax wraps to AM5.
    /// </summary>
    private void TimeRightPress() {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        mTimeIndex++;
        if (mTimeIndex > TimeIndexMax) {
            mTimeIndex = (int)GameManager.TimeZone.AM5;
        }
    }


    /// <summary>
    /// Here the right button lowers the index, and going below LOW wraps to WaterTempIndexMax.
    /// </summary>
    private void WaterTempRightPress() {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        mWaterTempIndex--;
        if (mWaterTempIndex < (int)GameManager.WaterTemperatureType.LOW) {
            mWaterTempIndex = WaterTempIndexMax;
        }
    }

    /// <summary>
    /// The left button raises the index, and going past WaterTempIndexMax wraps to LOW.
    /// </summary>
    private void WaterTempLeftPress() {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        mWaterTempIndex++;
        if (mWaterTempIndex > WaterTempIndexMax) {
            mWaterTempIndex = (int)GameManager.WaterTemperatureType.LOW;
        }
    }

    // ゲーム設定用GUIを閉じる
    private void ClosseConditionSelectGUI() {
        // SE(キャンセル)再生
        Singleton<SoundManager>.Instance.PlaySE("seCancel");

        // この条件セット画面を非表示
        gameObject.SetActive(false);

        // ステージセレクト画面を再表示
        m_StageSelectGUI.SetActive(true);
    }

    /// <summary>
    /// 画面のUIオブジェクトの表示状態を更新する
    /// </summary>
    private void UpdateQuestUI()
	{
        // Panel j shows entry j of the current course's ranking list, so that list must have at
        // least as many entries as m_FishInfo.
        for (int j = 0; j < m_FishInfo.Length; j++)
        {
            // An entry counts as data only when its fish enum compares below FishType.Nothing;
            // Nothing and anything ordered after it show the no-data text.
            bool isViewableData = (Singleton<GameManager>.Instance.PlayerData.StageFishRanks[(int)Singleton<GameManager>.Instance.getCourseType()].FishSizeRankingList[j].Fish < FishManager.FishType.Nothing);

            m_FishInfo[j].m_FishName.gameObject.SetActive(isViewableData);
            m_FishInfo[j].m_FishSprite.gameObject.SetActive(isViewableData);
            m_FishInfo[j].m_Length.gameObject.SetActive(isViewableData);
            m_FishInfo[j].m_Weight.gameObject.SetActive(isViewableData);
            m_FishInfo[j].CommonSetActive(isViewableData);

            // The no-data text is always the inverse of the data objects, so exactly one state is
            // visible per panel.
            m_FishInfo[j].m_NoData.gameObject.SetActive(!isViewableData);

            if (!isViewableData)
            {
                continue;
            }
            // スプライトもどき
            m_FishInfo[j].m_FishSprite.SetSprite(FishSpriteName + ((int)Singleton<GameManager>.Instance.PlayerData.StageFishRanks[(int)Singleton<GameManager>.Instance.getCourseType()].FishSizeRankingList[j].Fish).ToString("D2"));
            // The fish enum value drives both the sprite suffix and the text id; for example, fish
            // 7 uses sprite "fish_icon_l_07".
            m_FishInfo[j].m_FishName.LoadText((int)Singleton<GameManager>.Instance.PlayerData.StageFishRanks[(int)Singleton<GameManager>.Instance.getCourseType()].FishSizeRankingList[j].Fish);
            // "F2" rounds to two decimals, so 3.456 is shown as "3.46".
            m_FishInfo[j].m_Weight.text = Singleton<GameManager>.Instance.PlayerData.StageFishRanks[(int)Singleton<GameManager>.Instance.getCourseType()].FishSizeRankingList[j].USAFishWeight.ToString("F2");
            m_FishInfo[j].m_Length.text = Singleton<GameManager>.Instance.PlayerData.StageFishRanks[(int)Singleton<GameManager>.Instance.getCourseType()].FishSizeRankingList[j].USAFishLength.ToString("F2");
        }
    }
}
