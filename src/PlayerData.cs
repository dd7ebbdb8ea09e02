using System;

/// <summary>
/// The player's saved data: coins, level, released courses, equipped rod, items, login bonus and the
/// best catches of each course.
/// </summary>
[Serializable]
public class PlayerData
{
    public int Money;

    public int Lv = 1;

    // コース0と1は最初から開放済み
    public bool[] CourseReleaseFlag = { true, true, false, false, false, false, false, false, false, false };

    public TackleManager.TackleType EquipTackle;

    // アイテムの種類ごとの所持数
    public int[] ItemPossessionNum = new int[0];

    // 最後にログインボーナスを取得した時間（未取得なら空）
    public string BonusDayTime = "";

    // 何番目のログインボーナスか
    public int EventBonusNum;

    // コースごとの釣果ランキング
    public StageFishRank[] StageFishRanks = new StageFishRank[10];

    public PlayerData()
    {
        for (int i = 0; i < StageFishRanks.Length; i++)
        {
            StageFishRanks[i] = new StageFishRank();
        }
    }

    public TackleManager.TackleType getEquipTackle()
    {
        return EquipTackle;
    }

    public void addItemPossessionNum(int type, int num)
    {
        if (ItemPossessionNum.Length <= type)
        {
            Array.Resize(ref ItemPossessionNum, type + 1);
        }
        ItemPossessionNum[type] += num;
    }
}

/// <summary>
/// The three biggest catches of one course.
/// </summary>
[Serializable]
public class StageFishRank
{
    public FishSizeRanking[] FishSizeRankingList = { new FishSizeRanking(), new FishSizeRanking(), new FishSizeRanking() };
}

[Serializable]
public class FishSizeRanking
{
    // 32以上は記録なし
    public FishManager.FishType Fish = FishManager.FishType.Nothing;

    public float USAFishWeight;

    public float USAFishLength;
}
