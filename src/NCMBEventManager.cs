/*
 * Fetches the server time for the login bonus and backs up player data to the cloud; callers poll
 * IsSyncConnecting until false, then IsPreparedNetwork to learn whether GameManager.NowDayTime was
 * set.
 */
using System;
using NCMB;
using UnityEngine;

/// <summary>
/// Talks to the cloud backend: the server's time for the login bonus, and the player data backup.
/// </summary>
public class NCMBEventManager : Singleton<NCMBEventManager>
{
    private bool mIsConnecting;

    private bool mIsPrepared;

    // サーバーの現在時間を取りに行く
    public void GetNiftyBonusTime()
    {
        mIsConnecting = true;
        // Cleared first so an earlier success is not read as this fetch's result.
        mIsPrepared = false;
        NCMBServer.FetchTime((error, time) =>
        {
            if (error == null)
            {
                Singleton<GameManager>.Instance.NowDayTime = time;
                mIsPrepared = true;
            }
            mIsConnecting = false;
        });
    }

    // 返答待ちの間true
    public bool IsSyncConnecting()
    {
        return mIsConnecting;
    }

    // 返答が届いていればtrue
    public bool IsPreparedNetwork()
    {
        return mIsPrepared;
    }

    // 前回のボーナス取得日から何日経ったか
    public int BonusPassTime(DateTime now)
    {
        // Compares calendar days only: a bonus at 23:50 and now 00:10 the next day gives 1.
        return (now.Date - Singleton<GameManager>.Instance.BonusDayTime.Date).Days;
    }

    public void SaveCloudData(string data)
    {
        NCMBServer.Save(data, error =>
        {
            if (error != null)
            {
                // A failed save is only logged, and callers are not told.
                Debug.LogWarning("NCMB save failed: " + error.Message);
            }
        });
    }
}
