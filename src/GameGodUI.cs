/*
 * Runs the god-mode panel. Each skill button opens a cost window filled from a dictionary keyed by
 * the skill's localized title, and stores the matching Choose method in SkillHandler for the buy
 * button to call. Each Choose method deducts the cost through GameManager, closes the window,
 * plays its sound, hides GodGroup and fires the skill on GodAttack. Closing the panel shows
 * GodGroup and the god button again and calls GameManager.GodResume. Skill buttons are enabled
 * only while saved money covers their cost, rechecked when the panel opens and after a money
 * purchase.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameGodUI : IGameUISystem
{
    /// <summary>
    /// Per-skill display data and price, filled once in SetGodItemData from each skill button's own
    /// sprites.
    /// </summary>
    private struct SkillData
    {
        public int cost;
        public string explain;
        public Sprite icon;
        public Sprite costImg;
    }

    //　神モードに遷移した際に　表示するゲームオブジェクト
    public GameObject MoneyShopPanel;
    public GameObject GodGroup;
    public GodAttack m_GodAttack;

    /// <summary>
    /// 神モードパネルを開くボタン
    /// </summary>
    public Button m_GodButton;
    public Animator m_GodButtonAnimator;

    ///<summary>
    ///神モードパネルをとじるボタン
    ///</summary>
    public Button m_BackButton;

    /// <summary>
    /// その場でお金を購入できるポップアップを開く
    /// </summary>
    public Button m_MoneyShopButton;

    //神モードパネルの題名
    public Text m_God_Title;

    //各スキルのゲームオブジェクト、什器。
    public Button m_GodsAnger;
    public Button m_GodSneeze;
    public Button m_GodsCure;
    public Button m_GodsBoomers;

    //スキル購入を確認するポップアップ
    public GameObject GodCostWindow;
    public Button m_BuyPowerButton;
    public Button m_CloseCostWindowButton;




    /// <summary>
    /// Keyed by the localized skill titles below; if two titles were equal, Add would throw
    /// ArgumentException during Initialze.
    /// </summary>
    private Dictionary<string, SkillData> m_GodItemDictionary = new Dictionary<string, SkillData>();

    /// <summary>
    /// Read from the localization texts when the object is created. They serve both as dictionary
    /// keys and as the title shown in the cost window.
    /// </summary>
    private string m_GodsAngerName = UnityMyMultiLanguage.MLManager.Texts.BATTLE_GODS_ANGER_TITLE;
    private string m_GodSneezeName = UnityMyMultiLanguage.MLManager.Texts.BATTLE_GODS_BREATH_TITLE;
    private string m_GodsCureName = UnityMyMultiLanguage.MLManager.Texts.BATTLE_GODS_HEALING_TITLE;
    private string m_GodsBoomersName = UnityMyMultiLanguage.MLManager.Texts.BATTLE_GODS_TIME_TITLE;

    //スキルポップアップ内の
    public Text m_CostWindowTitleNameText;      // スキル名
    public Image m_imgItemIcon;                 // アイコン
    public Image m_imgItemCost;                 // コストのアイコン
    public Text m_ItemExplainText;              // スキルの説明

    private AudioSource m_AudioSource;

    public AudioClip
        m_AngerSe,              // 八つ当たり
        m_SneezeSe,             // くしゃみ
        m_CureSe,               // 回復
        m_BabyBoomerSe,         // エンドレス赤ちゃん
        m_GodEndSe;             // 神モード終了

    // 現在の所持金。ゴッドモードポップとショップポップで共通。
    public Text m_MoneyText;

    /// <summary>
    /// Set by PrepareHandler each time a cost window opens; the buy button calls whichever delegate
    /// was stored last.
    /// </summary>
    private System.Action SkillHandler;                 // ハンドラ関数のデリゲート

    public override void Show()
    {
        base.Show();
        // Each show logs the screen name BattleItemShop through the GoogleAnalyticsV4 singleton.
        GoogleAnalyticsV4.instance.LogScreen("BattleItemShop");
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public override void Initialze(GameManager gameManager)
    {
        base.Initialze(gameManager);
        // The AudioSource must be on the same GameObject; the Choose methods and PlayGodEndSE play
        // through it.
        m_AudioSource = GetComponent<AudioSource>();
        // The dictionary is filled before any listener is added, because RefreshPanel and
        // OpenGodCostWindow index it.
        SetGodItemData();
        SetView();
        SetButoon();
        // The panel starts hidden, and CheckIsEnableGod then decides whether the god button itself
        // is shown.
        Hide();
        CheckIsEnableGod();
    }

    void CheckIsEnableGod()
    {
        // 神モードに遷移できるようになったら表示する
        m_GodButton.gameObject.SetActive(SaveManager.GetSkillLevel((int)GameDefinition.SkillLevelKey.GOD_POWER) > 0);
    }

    public void SetGodPosition()
    {
        float orthographicSize = m_GameManager.GetCameraMaxSize();
        // Places the button at 80% of the camera's max size on local y, so a size of 5 gives y =
        // 4.
        m_GodButton.image.rectTransform.localPosition = new Vector3(0f, orthographicSize * 0.8f, 0f);
    }

    /// <summary>
    /// ゴッドモードの内容たちをゲット = 説明文、アイコン、コスト。スキル名
    /// </summary>
    private void SetGodItemData()
    {
        var MultiLang = UnityMyMultiLanguage.MLManager.Texts;

        SetItemDictionary(m_GodsAngerName, DefineGame.GOD_ANGER_COST, MultiLang.BATTLE_GODS_ANGER_INFO, m_GodsAnger);
        SetItemDictionary(m_GodSneezeName, DefineGame.GOD_BREATH_COST, MultiLang.BATTLE_GODS_BREATH_INFO, m_GodSneeze);
        SetItemDictionary(m_GodsCureName, DefineGame.GOD_HEALING_COST, MultiLang.BATTLE_GODS_HEALING_INFO, m_GodsCure);
        SetItemDictionary(m_GodsBoomersName, DefineGame.GOD_TIME_COST, MultiLang.BATTLE_GODS_TIME_INFO, m_GodsBoomers);
    }
    /// <summary>
    /// ゴッドスキルごとの各情報辞書一件追加
    /// </summary>
    private void SetItemDictionary(string skillName, int cost, string explain, Button skillButton)
    {
        SkillData skillData;
        skillData = new SkillData();

        skillData.cost = cost;
        skillData.icon = skillButton.image.sprite;
        // The button's first child must carry an Image; its sprite becomes the cost picture in the
        // popup.
        skillData.costImg = skillButton.transform.GetChild(0).GetComponent<Image>().sprite;
        skillData.explain = explain;
        m_GodItemDictionary.Add(skillName, skillData);
    }

    /// <summary>
    /// テキスト系をセットする
    /// </summary>
    public void SetView()
    {
        m_God_Title.text = UnityMyMultiLanguage.MLManager.Texts.BATTLE_GOD_TITLE;
    }

    /// <summary>
    /// ボタンをクリックした時に実行する関数の設定
    /// </summary>
    private void SetButoon()
    {
        // 神モードへ移動
        m_GodButton.onClick.AddListener(() => { OpenGodPanel(); });

        // バトル画面へ戻る
        m_BackButton.onClick.AddListener(() => { CloseGodPanel(); });

        // 所持金を増やすために画面遷移
        m_MoneyShopButton.onClick.AddListener(() => { OpenMoneyShop(); });

        // 各スキルを使用する確認ポップアップを開く
        m_GodsAnger.onClick.AddListener(() => { OpenGodCostWindow(m_GodsAngerName); });
        m_GodSneeze.onClick.AddListener(() => { OpenGodCostWindow(m_GodSneezeName); });
        m_GodsCure.onClick.AddListener(() => { OpenGodCostWindow(m_GodsCureName); });
        m_GodsBoomers.onClick.AddListener(() => { OpenGodCostWindow(m_GodsBoomersName); });

        //　購入ポップアップのとじるボタン　と　ハンドラ関数を実行するボタン
        m_CloseCostWindowButton.onClick.AddListener(() => { CloseGodCostWindow(); });
        m_BuyPowerButton.onClick.AddListener(() => { SkillHandler(); });
    }

    /// <summary>
    /// 所持金の更新　＋　ゴッドスキルボタンの表示状態更新
    /// </summary>
    void RefreshPanel()
    {
        m_MoneyText.text = SaveManager.GetMoney().ToString();
        int NowMoney = SaveManager.GetMoney();

        // A skill is usable only if money is at least its cost: money 300 against cost 500
        // disables it, and 500 enables it.
        m_GodsAnger.interactable = NowMoney >= (m_GodItemDictionary[m_GodsAngerName].cost);
        m_GodSneeze.interactable = NowMoney >= (m_GodItemDictionary[m_GodSneezeName].cost);
        m_GodsCure.interactable = NowMoney >= (m_GodItemDictionary[m_GodsCureName].cost);
        m_GodsBoomers.interactable = NowMoney >= (m_GodItemDictionary[m_GodsBoomersName].cost);
    }



    /// <summary>
    /// 神モードに遷移 ボタンオブジェをとりあえず非表示
    /// </summary>
    public void OpenGodPanel()
    {
        // The god button stays hidden while the panel is open and is shown again by CloseGodPanel.
        m_GodButton.gameObject.SetActive(false);

        m_GameManager.OpenGodPanel();
        RefreshPanel();
        Show();
    }

    /// <summary>
    /// ゴッドパネルをとじて、ゴッドモード時間再始動　のち、ボタンオブジェ表示
    /// </summary>
    public void CloseGodPanel()
    {
        m_GodButton.gameObject.SetActive(true);

        m_GameManager.GodResume();
        // A Choose method hid GodGroup when a skill was used; it is restored here.
        GodGroup.SetActive(true);
        Hide();
    }

    /// <summary>
    /// 所持金を増やすために画面遷移
    /// </summary>
    public void OpenMoneyShop()
    {
        // Assignment replaces any earlier callback, so after a successful purchase only
        // RefreshPanel runs, updating the money text and button states.
        MoneyShopPanel.GetComponent<ShopMoneyController>()._OnPurchaseMoneySuccess = () =>
        {
            RefreshPanel();
        };
        MoneyShopPanel.SetActive(true);
    }




    /// <summary>
    /// 各スキルの購入ポップアップを開く処理 + アイコンなど情報を表示
    /// </summary>
    /// <param name="itemName">ゴッドスキルの選定用文字列</param>
    public void OpenGodCostWindow(string itemName)
    {
        m_CostWindowTitleNameText.text = itemName;
        m_imgItemIcon.sprite = m_GodItemDictionary[itemName].icon;
        m_imgItemCost.sprite = m_GodItemDictionary[itemName].costImg;
        m_ItemExplainText.text = m_GodItemDictionary[itemName].explain;

        // The handler must be stored before the window appears, because the buy button calls
        // SkillHandler directly.
        PrepareHandler(itemName);

        GodCostWindow.SetActive(true);
    }

    private void CloseGodCostWindow()
    {
        GodCostWindow.SetActive(false);
    }

    /// <summary>
    /// 使うスキルが確定した時点で、ハンドラを設定する
    /// </summary>
    /// <param name="skillName">ゴッドスキルの選定用文字列</param>
    public void PrepareHandler(string skillName)
    {
        // Compares against the same title strings used as keys; a name that matches none of them
        // leaves the previous handler in place.
        if (skillName == m_GodsAngerName)
        {
            SkillHandler = ChooseAngerSkill;
        }
        else if (skillName == m_GodSneezeName)
        {
            SkillHandler = ChooseSneezeSkill;
        }
        else if (skillName == m_GodsCureName)
        {
            SkillHandler = ChooseCureSkill;
        }
        else if (skillName == m_GodsBoomersName)
        {
            SkillHandler = ChooseBabyboomersSkill;
        }
    }

    /// <summary>
    /// ポップアップ内のアイコンを押した時の八つ当たり関数
    /// </summary>
    public void ChooseAngerSkill()
    {
        // The amount charged comes from the same dictionary entry RefreshPanel tested when it
        // enabled this button.
        m_GameManager.PlayerMoneyDecrease(m_GodItemDictionary[m_GodsAngerName].cost);
        Debug.Log("AngerSkill");

        CloseGodCostWindow();

        // SE を再生:   m_GodsAnger
        m_AudioSource.Stop();
        // Stopping first makes the new clip start from the beginning even if another god sound is
        // still playing.
        m_AudioSource.clip = m_AngerSe;
        m_AudioSource.Play();

        GodGroup.SetActive(false);
        m_GodAttack.UseGodsAnger();
    }

    /// <summary>
    /// ポップアップ内のアイコンを押した時のくしゃみ関数
    /// </summary>
    public void ChooseSneezeSkill()
    {
        m_GameManager.PlayerMoneyDecrease(m_GodItemDictionary[m_GodSneezeName].cost);
        Debug.Log("SneezeSkill");

        CloseGodCostWindow();

        // SE を再生:   m_GodSneeze
        m_AudioSource.Stop();
        m_AudioSource.clip = m_SneezeSe;
        m_AudioSource.Play();

        GodGroup.SetActive(false);
        m_GodAttack.UseGodSneeze();
    }

    /// <summary>
    /// ポップアップ内のアイコンを押した時の回復関数
    /// </summary>
    public void ChooseCureSkill()
    {
        m_GameManager.PlayerMoneyDecrease(m_GodItemDictionary[m_GodsCureName].cost);
        Debug.Log("CureSkill");

        CloseGodCostWindow();

        // SE を再生:   m_GodsCure
        m_AudioSource.Stop();
        m_AudioSource.clip = m_CureSe;
        m_AudioSource.Play();

        GodGroup.SetActive(false);
        m_GodAttack.UseGodCure();
    }

    /// <summary>
    /// ポップアップ内のアイコンを押した時の赤ちゃん攻撃関数
    /// </summary>
    public void ChooseBabyboomersSkill()
    {
        m_GameManager.PlayerMoneyDecrease(m_GodItemDictionary[m_GodsBoomersName].cost);
        Debug.Log("Babyboomer");

        CloseGodCostWindow();

        // SE を再生:   m_GodsBoomers
        m_AudioSource.Stop();
        m_AudioSource.clip = m_BabyBoomerSe;
        m_AudioSource.Play();

        GodGroup.SetActive(false);
        m_GodAttack.UseBabyBoomers();
    }

    public void PlayGodEndSE()
    {
        // Uses the same AudioSource as the skill sounds, so it cuts off any skill sound still
        // playing.
        m_AudioSource.Stop();
        m_AudioSource.clip = m_GodEndSe;
        m_AudioSource.Play();
    }

    public void Pause()
    {
        // Only the god button's Animator is stopped; the other components here are left as they
        // are.
        m_GodButtonAnimator.enabled=false;
    }

    public void Resume()
    {
        m_GodButtonAnimator.enabled = true;
    }
}
