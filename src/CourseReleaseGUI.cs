/*
 * A popup for unlocking a course with coins. Open computes the price from the player's level,
 * records the stage and fills the confirm window. PushBuy either charges, unlocks, saves and shows
 * the completion window, or closes and opens the coin error window. PushClose hides everything,
 * choosing its sound by whether a purchase happened.
 */
using UnityEngine;

public class CourseReleaseGUI : MonoBehaviour
{
	[SerializeField, Header("確認画面")]
	GameObject m_ComfirmWindow;

	[SerializeField, Header("コンプリート画面")]
	GameObject m_CompleteWindow;

	[SerializeField, Header("コインが足りない時の画面")]
	GameObject m_CoinErrorWindow;

	[SerializeField, Header("セレクト全体のGUI")]
	GameObject m_StageSelectGUI;

	[SerializeField, Header("買えるコインの数")]
	UnityEngine.UI.Text m_CoinNum;

	[SerializeField, Header("コインの総数")]
	UnityEngine.UI.Text m_CoinTotalNum;

    // コース名
    [SerializeField, Header("コース名表示")]
    tk2dSprite m_CourseTitle;
    // 魚名
    [SerializeField, Header("魚名表示")]
    AutoTextSetter[] m_FishName;
    // 地図
    [SerializeField, Header("コースマップ画像")]
    tk2dSprite m_Map;


    // プレイヤーが支払う必要があるコインの枚数
    private int mReleaseCoin;
	// 開放するステージの番号
	private int mStageNum;
    /// <summary>
    /// Cleared by Open and set only by a successful PushBuy; it picks PushClose's sound.
    /// </summary>
    private bool isBuy;

	// コインが持てなくなったので上限を定める
	public const int MaxBuyCoin = 3000;
	//一ステージ当たりのコイン
	public const int DefaultBuyCoin = 500;

	// ロードする画像ファイルの名前
	private readonly string[] CourseTitleName = {
		"thunder",
		"circle",
		"north",
		"lake",
		"south",
		"red",
		"red",
		"red",
		"red",
		"red"
	};

	void Start () {
	
	}

	void Update () {
		m_CoinTotalNum.text = Singleton<GameManager>.Instance.PlayerMoney.ToString ();
	}

	// 閉じるを押された時
	void PushClose(){
		m_ComfirmWindow.SetActive (false);
		m_CompleteWindow.SetActive (false);
		gameObject.SetActive (false);
        if (isBuy) {
            Singleton<SoundManager>.Instance.PlaySE("seButton");
        }
        else {
            Singleton<SoundManager>.Instance.PlaySE("seCancel");
        }
	}

	// 購入ボタンが押された時
	void PushBuy(){
		// The comparison uses <=, so an exact balance is enough. SettingLockGUI is delivered by
		// SendMessage to the stage-select object, which needs a method of that name.
		if (mReleaseCoin <= Singleton<GameManager>.Instance.PlayerMoney) {
			Singleton<SoundManager>.Instance.PlaySE ("seButton");
			// ステージ開放したよフラグを開放
			Singleton<GameManager>.Instance.AddCourseReleaseFlag((GameManager.CourseType)mStageNum);
			// ステージ管理クラスにロック設定をさせる
			m_StageSelectGUI.SendMessage("SettingLockGUI");
			// お金を払わせる
			Singleton<GameManager>.Instance.AddPlayerMoney(-mReleaseCoin);
			// セーブ
			Singleton<GameManager>.Instance.Save();
			// 購入完了画面の表示
			m_ComfirmWindow.SetActive(false);
			m_CompleteWindow.SetActive(true);
            isBuy = true;// 購入済み

            GoogleAnalyticsV3.instance.LogEvent("BuyItem", "ReleaseField_" + ((GameManager.CourseType)mStageNum).ToString(), "Label", 0);

            // NCMB通信プラグイン　開放情報を保存
            Singleton<GameManager>.Instance.SetCloudData_SaveConnect();
		} else {
			// お金が足りないので処理をキャンセル
			gameObject.SetActive(false);
			// SE
			Singleton<SoundManager>.Instance.PlaySE ("seCancel");
			m_CoinErrorWindow.SetActive(true);
		}
	}

	/// <summary>
	/// 外部からの呼び出し関数
	/// </summary>
	public void Open(int num){
		gameObject.SetActive (true);
		m_ComfirmWindow.SetActive(true);
		m_CompleteWindow.SetActive (false);

		m_CoinTotalNum.text = Singleton<GameManager>.Instance.PlayerMoney.ToString ();

        // 2015 11/11 チュートリアル終えなくても解放可能になったため　目標レベルまでにかかるお値段の算出を行う
        num = num == 0 ? 1 : num;
        // Price = (required level - player level) x 500, clamped to 0..3000. Needing level 10 at
        // level 8 costs 1000, at level 4 the raw 3000 holds, at level 1 the raw 4500 is clamped to
        // 3000, and at level 12 it is 0. An input of 0 is looked up as 1.
        mReleaseCoin = Mathf.Clamp((Bass3Define.OpenNeedLv[num] - Singleton<GameManager>.Instance.PlayerLV) * DefaultBuyCoin, 0, MaxBuyCoin);

        m_CoinNum.text = mReleaseCoin.ToString();

        // Maps 1 back to 0, so inputs 0 and 1 both unlock, title and map stage 0.
        num = num == 1 ? 0 : num;
        mStageNum = num;
        isBuy = false;// 購入未済

        // 各オブジェクトにこれを登録する手間と　処理負荷を考えて運用しているため
        // 購入画面の場合にのみこのロジックを走らせる
        if (m_CourseTitle) {
            // The suffix is "_jp" for Japanese and "_en" otherwise; stage 2 in English gives
            // "moji_fieldopen_north_en".
            string id = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? "_jp" : "_en";
            m_CourseTitle.SetSprite("moji_fieldopen_" + CourseTitleName[num] + id );

            for (int i = 0; i < m_FishName.Length; i++) {
                m_FishName[i].LoadText(Singleton<GameManager>.Instance.GetFishFlgData[num, i]);
            }

            // 地図データの変更
            m_Map.SetSprite("g_map" + num.ToString("D2"));
        }
    }
}
