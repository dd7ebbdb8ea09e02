/*
 * Shows and grants the daily login reward. Start caches each daily icon's GetFrame child and
 * copies GameManager's DrawLogInBonusFlag. On the first main-menu Update with that flag set, it
 * asks NCMBEventManager for the bonus time and starts WaitConnectionBonus. The coroutine waits for
 * the sync, then either clears the flag and stops, or grants the coin or item for the current slot
 * of a seven-step cycle, advances the counter, saves and shows the item log. OKPush1 and OKPush2
 * then step through the log and bonus panels.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.ObjectModel;
using UnityEngine;

public class DailyBonusGUI : MonoBehaviour
{
    [SerializeField, Header("=================/警告※動かすとハングする可能性あり/==================")]
    private GameObject m_TodayItemIcon;

    [SerializeField]
    private GameObject[] m_DailyItemIcons;

    [SerializeField]
    private GameObject m_ItemLog;

    [SerializeField]
    private GameObject m_LogInBonus;

    [SerializeField]
    private GameObject m_Filter;

    [SerializeField]
    private ItemInfoTbl m_ItemInfoTbl;

	[Header("=======================================================================", order = 0)]
	//ボーナス時にもらえる個数
	[SerializeField, Header("=================/もらえるアイテムのステータス/==================", order = 1)]
	[Header("もらえる数", order = 2)]
	private int m_ItemGetNum;

    private string textName;
    private TextAsset itemNameText;

    // 読み込むパスのファイル言語ファイル
    readonly ReadOnlyCollection<string> LanguageName =
        Array.AsReadOnly(new string[] { "Text/jp/common/item_name_", "Text/en/common/item_name_" });

    // アイテムのアイコンオブジェクト名
    private const string ItemIconName = "ItemIcon";

    // アイテムのフレームアイコンオブジェクト名
    private const string ItemFrameName = "ItemFrame";

    // コインのアイコンオブジェクト名
    private const string CoinIconName = "CoinIcon";

    //アイテムの個数オブジェクト名
    private const string ItemNumName = "ItemNum";

    //アイテムの画像オブジェクト名
    private const string ItemIconSpriteName = "item_icon";

    // ログイン完了時に現れるアイコンの名前
    private const string GetFrameName = "GetFrame";

    // ロード中のフラグ　取ってくる暇が訪れたかを調べる
    private bool mIsConnectNiftyBonusTime;

    // アイテムのログイン完了に現れるアイコン
    private GameObject[] m_ItemGetLogo = new GameObject[7];

    // アイテムの個数のデータ
	readonly ReadOnlyCollection<string> ItemNumNameArray = System.Array.AsReadOnly(new string[]{
        "×1", "×2", "×3", "×4", "×5"
    });

    readonly ReadOnlyCollection<string> coinNumName = System.Array.AsReadOnly(new string[]{
        "100", "200", "300", "400", "500"
    });

    readonly ReadOnlyCollection<string> LanguageCoinName =
            System.Array.AsReadOnly(new string[] { "コイン", "Coin" });

    /// <summary>
    /// Item ids for the seven daily slots, indexed by EventBonusNum % 7. A value at or above the
    /// item table's key count is paid out as coins instead.
    /// </summary>
    public int[] m_ItemType = new int[7];

    public ItemInfoTbl ItemInfoTbl
    {
        get
        {
            return m_ItemInfoTbl;
        }
    }


    void Start()
    {
        // Each of the first seven daily icons must have a GetFrame child; otherwise Find returns
        // null and .gameObject throws.
        for (int i = 0; i < m_ItemGetLogo.Length; i++)
        {
            m_ItemGetLogo[i] = m_DailyItemIcons[i].transform.Find(GetFrameName).gameObject;
        }
        mIsConnectNiftyBonusTime = Singleton<GameManager>.Instance.DrawLogInBonusFlag;
    }

    /// <summary>
    /// First confirm: swaps the item log for the login bonus panel.
    /// </summary>
    private void OKPush1()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        m_ItemLog.SetActive(false);
        m_LogInBonus.SetActive(true);
    }
    /// <summary>
    /// Second confirm clears the draw flag and hides the bonus panel and filter.
    /// </summary>
    private void OKPush2()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        Singleton<GameManager>.Instance.DrawLogInBonusFlag = false;
        m_LogInBonus.SetActive(false);
        m_Filter.SetActive(false);
    }

    void Update()
    {
        // ウェイトを出す
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.MainMenu)
        {
            // The local flag is cleared before the request, so the request and coroutine start
            // only once per Start.
            if (mIsConnectNiftyBonusTime)
            {
                mIsConnectNiftyBonusTime = false;
                // ボーナス取得開始
                // ロード突入処理
                Singleton<NCMBEventManager>.Instance.GetNiftyBonusTime();
                // 返答がもらえているかの監視
                StartCoroutine("WaitConnectionBonus");
            }
        }
    }

    // NCMBから情報が取れているかどうか
    IEnumerator WaitConnectionBonus()
    {
        // 情報が取れているかどうかの監視
        while (Singleton<NCMBEventManager>.Instance.IsSyncConnecting())
        {
            // Polls once per frame until the sync call reports it is no longer connecting.
            yield return null;
        }

        // 通信失敗をした場合は何も処理をせずに返す
        if (!Singleton<NCMBEventManager>.Instance.IsPreparedNetwork())
        {
            // ログインボーナスなどは破壊せずに引き下がる
            Singleton<GameManager>.Instance.DrawLogInBonusFlag = false;
            // On a network failure the draw flag is cleared, so no reward is shown and nothing is
            // granted or saved.
            yield break;
        }

        // 時間を得る
        int dayNum = Singleton<NCMBEventManager>.Instance.BonusPassTime(Singleton<GameManager>.Instance.NowDayTime);
        // デバック用機能
        bool DebugFlag = DebugUtil.Singleton<DebugManager>.Instance.DebugParams.IsDebugInfinityBonus && Debug.isDebugBuild;
        // 経過時間が1を下回っていたら処理を行わない
        // ただしデバック演算があるのでそれを使う場合はスルー
        if (dayNum <= 0 && !DebugFlag)
        {
            // ログインボーナスなどは破壊せずに引き下がる
            Singleton<GameManager>.Instance.DrawLogInBonusFlag = false;
            // Stops when no full day has passed, unless the debug infinity-bonus option is on in a
            // debug build.
            yield break;
        }
        // ログインボーナスを取得したときの今の時間(仮の現在時間用で最日用)
        Singleton<GameManager>.Instance.BonusDayTime = Singleton<GameManager>.Instance.NowDayTime;

        // ボーナス取得間数(0_)
        int bonusNum = Singleton<GameManager>.Instance.EventBonusNum % 7 ;
        // 取得したアイテムの表記を高輝度で行う
        for (int i = 0; i < bonusNum + 1; i++)
        {
            // Lights the frames for slots 0 through the current slot; for example, a counter of 9
            // gives slot 2 and lights frames 0, 1 and 2.
            m_ItemGetLogo[i].SetActive(true);
        }
        // コインの場合
        if (m_ItemType[bonusNum] >= m_ItemInfoTbl.m_ItemInfoExtend.GetTable().Keys.Count)
        {
            // Coin payout is m_ItemGetNum x 100, and its label is coinNumName[m_ItemGetNum - 1],
            // so m_ItemGetNum must be 1..5. A value of 3 shows "300" and adds 300 coins.
            m_TodayItemIcon.transform.parent.Find("Canvas/ItemText").GetComponent<UnityEngine.UI.Text>().text = LanguageCoinName[LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? 0 : 1] + "       " + coinNumName[m_ItemGetNum - 1];
            m_TodayItemIcon.transform.Find(ItemIconName).gameObject.SetActive(false);
            m_TodayItemIcon.transform.Find(ItemNumName).gameObject.SetActive(false);
            m_TodayItemIcon.transform.Find("IteｍIconFrame").GetComponent<Renderer>().enabled = false;
            Singleton<GameManager>.Instance.PlayerData.Money += (m_ItemGetNum * 100);
        }
        else
        {
			//言語チェックしてパスをロードする
            textName = LanguageName[LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? 0 : 1] + m_ItemType[bonusNum].ToString("D2");
            // For example, item 4 in English loads "Text/en/common/item_name_04". Resources.Load
            // yields null for a missing asset, and the next line's .text then throws.
            itemNameText = Resources.Load(textName) as TextAsset;
            m_ItemLog.transform.Find("Canvas/ItemText").GetComponent<UnityEngine.UI.Text>().text = itemNameText.text + "       " + ItemNumNameArray[m_ItemGetNum - 1];
			
            m_TodayItemIcon.transform.Find(CoinIconName).gameObject.SetActive(false);
            m_TodayItemIcon.transform.Find(ItemIconName).GetComponent<tk2dSprite>().SetSprite(ItemIconSpriteName + m_ItemType[bonusNum].ToString("D2"));
			// Adds m_ItemGetNum units of the slot's item. Its label comes from ItemNumNameArray
			// with the same 1..5 range as the coin branch.
			Singleton<GameManager>.Instance.PlayerData.addItemPossessionNum(m_ItemType[bonusNum], m_ItemGetNum);
        }

        // ログインボーナスを取得したときの今の時間
        Singleton<GameManager>.Instance.BonusDayTime = Singleton<GameManager>.Instance.NowDayTime;
        // 何番目のログイン報酬かに＋１する(実はカウンタ)
        Singleton<GameManager>.Instance.EventBonusNum++;

        // データ保存
        Singleton<GameManager>.Instance.Save();
		
		// ログをオンにしてフィルターをかける（オフにしたがスクリプト側が制御するためフォーローだった）
		m_ItemLog.SetActive(true);
		// The log and filter are turned on only after the reward and save, so OKPush1 and OKPush2
		// follow a completed grant.
		m_Filter.SetActive(true);

        // 文字列
        string bonusStr = string.Empty;
        bonusStr += " bonus";
        // The analytics label is " bonus" plus the slot number, for example " bonus2" for slot 2.
        bonusStr += bonusNum.ToString();

        GoogleAnalyticsV3.instance.LogEvent("BONUS", bonusStr, "Label", 0);
    }
}
