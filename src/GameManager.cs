using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Lasting game state: the player's saved data, the chosen course and free-fishing trip, and the
/// clock of the daily login bonus.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public enum Season
    {
        Spring,
        Summer,
        Autumn,
        Winter,
    }

    public enum Weather
    {
        Sunny,
        Cloudiness,
        Rainy,
    }

    public enum WaterTemperatureType
    {
        LOW,
        MIDDLE,
        HIGH,
    }

    public enum TimeZone
    {
        AM5,
        AM10,
        PM15,
        PM18,
    }

    public enum CourseType
    {
        Thunder,
        Circle,
        North,
        Lake,
        South,
        Red,
        MaeLong,
        Kyokuyo,
        Ounabara,
        Ooki,
    }

    public enum PlayerRankNum
    {
        Beginner,
        Amateur,
        SemiPro,
        Pro,
        Master,
        Champion,
    }

    public enum GameStatusNum
    {
        MainMenu,
    }

    /// <summary>
    /// The conditions of a free-fishing trip, handed to the fishing scene.
    /// </summary>
    [Serializable]
    public class FreeFishingInfo
    {
        public int startTimeHour;
        public int startTimeMinute;
        public int endTimeHour;
        public int endTimeMinute;
        public Season season;
        public Weather weather;
        public WaterTemperatureType waterTemperature;
        public Vector3 initPosition;
        public Vector3 initRotation;
    }

    // コースごとに釣れる魚（コース開放画面の魚名表示）
    private static readonly int[,] FishFlgData = {
        { 0, 3, 4 },
        { 0, 3, 6 },
        { 0, 1, 7 },
        { 0, 2, 8 },
        { 0, 4, 5 },
        { 0, 1, 9 },
        { 0, 5, 6 },
        { 1, 7, 9 },
        { 1, 2, 8 },
        { 0, 1, 2 },
    };

    private const string SaveFileName = "PlayerData.json";

    public GameStatusNum GameStatus = GameStatusNum.MainMenu;

    // 起動後最初のメニューでログインボーナスを確認する
    public bool DrawLogInBonusFlag = true;

    // サーバーから得た現在時間
    public DateTime NowDayTime;

    private CourseType mCourseType;

    // 前回釣行したコース（まだ釣行していなければnull）
    private CourseType? mPreCourseType;

    private FreeFishingInfo mFreeFishingInfo = new FreeFishingInfo();

    public PlayerData PlayerData { get; private set; }

    private static string SavePath
    {
        get { return Path.Combine(Application.persistentDataPath, SaveFileName); }
    }

    public int PlayerMoney
    {
        get { return PlayerData.Money; }
    }

    public int PlayerLV
    {
        get { return PlayerData.Lv; }
    }

    public int[,] GetFishFlgData
    {
        get { return FishFlgData; }
    }

    public int EventBonusNum
    {
        get { return PlayerData.EventBonusNum; }
        set { PlayerData.EventBonusNum = value; }
    }

    // 最後にログインボーナスを取得した時間（未取得なら最小値）
    public DateTime BonusDayTime
    {
        get { return PlayerData.BonusDayTime == "" ? DateTime.MinValue : DateTime.Parse(PlayerData.BonusDayTime, CultureInfo.InvariantCulture); }
        set { PlayerData.BonusDayTime = value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }
    }

    void Awake()
    {
        // セーブがなければ新規プレイヤー
        PlayerData = File.Exists(SavePath) ? JsonUtility.FromJson<PlayerData>(File.ReadAllText(SavePath)) : new PlayerData();
    }

    public void Save()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SavePath, JsonUtility.ToJson(PlayerData, true));
    }

    // NCMB通信プラグイン　プレイヤーデータをクラウドに保存
    public void SetCloudData_SaveConnect()
    {
        Singleton<NCMBEventManager>.Instance.SaveCloudData(JsonUtility.ToJson(PlayerData));
    }

    public void AddPlayerMoney(int money)
    {
        PlayerData.Money += money;
    }

    public void AddCourseReleaseFlag(CourseType course)
    {
        PlayerData.CourseReleaseFlag[(int)course] = true;
    }

    public bool IsCourseRelease(CourseType course)
    {
        return PlayerData.CourseReleaseFlag[(int)course];
    }

    public CourseType getCourseType()
    {
        return mCourseType;
    }

    public void setCourseType(CourseType course)
    {
        mCourseType = course;
    }

    public CourseType? getPreCourseType()
    {
        return mPreCourseType;
    }

    public FreeFishingInfo GetFreeFishingInfo()
    {
        return mFreeFishingInfo;
    }

    public void SetFreeFishingInfo(FreeFishingInfo freeFishingInfo)
    {
        mFreeFishingInfo = freeFishingInfo;
    }

    // 釣り場へ　今のコースを前回のコースとして覚えておく
    public void LoadGameScene()
    {
        mPreCourseType = mCourseType;
        Application.LoadLevel("FreeFishing");
    }
}
