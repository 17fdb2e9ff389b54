/*
 * Controls navigation in the main scene, keeping one open frame in _currentFrame. ShowFrame swaps
 * the open frame, and the back methods close it and optionally reload the scene. Awake refreshes
 * the new-character and ticket badges and may offer a rewarded-video login bonus. Start replays
 * the last action queued in the static MainFirstOrders, which outlives a scene reload, so a frame
 * can reopen itself after "Main" is loaded again. The money and exp helpers write through
 * SaveManager, save, and then refresh the related texts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainController : MonoBehaviour
{
    /// <summary>
    /// メインシーンビューの初期化の命令一覧
    /// </summary>
    public static List<Action> MainFirstOrders = new List<Action>();

    /// <summary>
    /// 現在のフレーム
    /// </summary>
    private GameObject _currentFrame;

    /// <summary>
    /// 帰るプロトコール
    /// </summary>
    public delegate bool OnBackCallback();
    /// <summary>
    /// 帰るプロトコールの実態
    /// </summary>
    public OnBackCallback _publicOnBackCallback;

    /// <summary>
    /// ログインボーナスのフレーム
    /// </summary>
    public GameObject _loginBonusFrame;

    /// <summary>
    /// 広告を見るボタン
    /// </summary>
    public Button _buttonLoginBonusYes;

    /// <summary>
    ///見ない
    /// </summary>
    public Button _buttonLoginBonusNo;

    /// <summary>
    /// Set by a frame such as GachaController in its Start, and asked to record itself before the
    /// item shop opens.
    /// </summary>
    public FrameRule _preFrameOrder;

    void Awake()
    {
        Input.multiTouchEnabled = false;

        CommonManager.m_AmbientBGM.PlayBGMAudio(AmbientBGM.BGM_AudioClip.Common);

        // Awake runs before MainView.Init in Start, and these badge updates do not depend on it.
        CheckNewCharacter();

        CheckTicketCount();

        CheckLoginBonus();
    }

    void Start()
    {
        //最初のコントローラが来た後で、以前コントローラのビュー命令を受け取る
        MainManager._manager._mainView.Init();
        // Only the most recently queued action runs, and it is removed. For example, with [A, B]
        // queued, B runs and A stays for a later Start. EnterBlack starts the screen dark, and
        // GachaController.Start lifts it with DarkToLight.
        if (MainFirstOrders != null && MainFirstOrders.Count > 0)
        {
            MainManager._manager._mainView._frameMaskController.EnterBlack();
            MainFirstOrders[MainFirstOrders.Count - 1].Invoke();
            MainFirstOrders.RemoveAt(MainFirstOrders.Count - 1);
        }
    }

    /// <summary>
    /// ログインボーナスのチェック
    /// </summary>
    void CheckLoginBonus()
    {
        CommonManager.instance.CheckIsHasLoginKey();

        GameDefinition.LoginBonusReg loginReg = CommonManager.instance.GetLoginClass();

        //最新のUTC　TIME
        DateTime currentUtcTime = System.DateTime.UtcNow;
        //広告を見るため標準時間
        DateTime bonusDataTime = DateTime.Parse(loginReg.UTC_DATE_TIME);
        // The bonus is offered only when TutorialIndex is -1, the stored record is enabled, the
        // current UTC time is past the stored time, and a rewarded video is available.
        if (PlayerPrefs.GetInt("TutorialIndex") == -1 && loginReg.IS_ENABLE && currentUtcTime.CompareTo(bonusDataTime) > 0 && IronSourceManager.IsRewardedVideoAvailable)
        {
            _buttonLoginBonusYes.onClick.AddListener(
                delegate
                {
                    CommonManager.m_AmbientBGM.MuteAudioSource(true);
                    _loginBonusFrame.SetActive(false);
                    IronSourceManager.ShowRewardedVideo();
                });

            _buttonLoginBonusNo.onClick.AddListener(delegate 
            {
                _loginBonusFrame.SetActive(false);
            });

            // On reward, coins are added, saved and shown, and the audio muted by the Yes button
            // is restored.
            IronSourceManager.OnGetRewardedCallback = delegate 
            {
                SaveManager.SetMoney(SaveManager.GetMoney() + DefineGame.REWARDED_BONUS_COIN_COUNT);
                SaveManager.SaveData();
                MainManager._manager._mainView.RefreshTextMoney();
                CommonManager.m_AmbientBGM.MuteAudioSource(false);
            };

            // The record is disabled and stored before the frame appears, so the offer is used up
            // whether or not the video is watched.
            loginReg.IS_ENABLE = false;
            PlayerPrefsX.SetClass<GameDefinition.LoginBonusReg>("RewardedBonusTargetDateTimeRecord", loginReg, false);

            _loginBonusFrame.SetActive(true);
        }
    }

    /// <summary>
    /// チームボタンのクリック
    /// </summary>
    public void OnButtonTeam_Click()
    {
        ShowFrame(MainManager._manager._teamView.gameObject);
    }

    /// <summary>
    /// マップボタンのクリック
    /// </summary>
    public void OnButtonMap_Click()
    {
        // The map frame opens only once the black mask calls back.
        MainManager._manager._mainView._blackMaskController._callback = delegate 
        {
            ShowFrame(MainManager._manager._mapView.gameObject);
        };
        MainManager._manager._mainView._blackMaskController.ShowBlackMask();

    }

    /// <summary>
    /// 金のショップを開きボタンのクリック
    /// </summary>
    public void OnButtonToShopMoney_Click()
    {
        // The return button is hidden while the money shop is open.
        MainManager._manager._shopMoneyController._OnShowEvent = delegate {                
            MainManager._manager._mainView._buttonReturn.gameObject.SetActive(false);
        };
        MainManager._manager._shopMoneyController._onHideEvent = delegate {
            MainManager._manager._mainView._buttonReturn.gameObject.SetActive(true);
        };

        MainManager._manager._shopMoneyController._OnPurchaseMoneySuccess = delegate
        {
            RefreshRelativeView();
        };

        MainManager._manager._shopMoneyController.gameObject.SetActive(true);
    }

    /// <summary>
    /// アイテムショップ（金で経験値を買う）を開始するボタンのクリック
    /// </summary>
    public void OnButtonToShopItem_Click()
    {
        //画面を書き留めて
        if (_preFrameOrder != null)
            _preFrameOrder.RecodePageCommand();

        // The preceding call lets the registered frame queue its own reopening, which replays
        // after a later scene reload.
        ShowFrame(MainManager._manager._shopItemView.gameObject);
    }

    /// <summary>
    /// 強化のフレームを開始するボタンのクリック
    /// </summary>
    public void OnButtonToPowerUp_Click()
    {
        ShowFrame(MainManager._manager._powerUpView.gameObject);
    }

    /// <summary>
    /// ガチャフレームを開始するボタンのクリック
    /// </summary>
    public void OnButtonToGacha_Click()
    {
        ShowFrame(MainManager._manager._gachaView.gameObject);
    }

    /// <summary>
    /// 経験値を購入のフレームを開始するボタンのクリック
    /// </summary>
    public void OnButtonToBuyExp_Click()
    {
        if (_currentFrame != null)
        {
            // Closes the open frame without reloading the scene, so the shop opens in the same
            // scene.
            OnButtonBack_Click(false);
        }
        MainManager._manager._mainView._shopItemHSVController.Init();
        OnButtonToShopItem_Click();
        // Page 3 is selected after the scroller is initialized and the shop frame is shown.
        MainManager._manager._mainView._shopItemHSVController.ChangePageByIndexImmediately(3);
    }

    /// <summary>
    /// 帰るためにフレームゲージを変更する
    /// </summary>
    public void OnButtonChangeFrameBack_Click(bool isReload = true)
    {
        // A callback that returns false cancels going back. With no callback, going back always
        // proceeds.
        if (_publicOnBackCallback != null && !_publicOnBackCallback.Invoke())
        {
            return;
        }

        // Going back runs only after the dark transition finishes.
        MainManager._manager._mainView._frameMaskController.m_callBack = delegate              
        {
            OnButtonBack_Click(isReload);
        };
        MainManager._manager._mainView._frameMaskController.LightToDark();
    }

    /// <summary>
    /// 現在のビューを表示しなくて、元のビューを表示する
    /// </summary>
    public void OnButtonBack_Click(bool isReload = true)
    {
        if (_currentFrame == null)
        {
            MainManager._manager._mainView._objBlackFrame.SetActive(true);
        }
        else
        {
            //メインプレームの引数を設定
            MainManager._manager._mainView.RefreshMainTitle(MainView.FrameType.Main);
            //新キャラが現れる合図をするかどうか
            CheckNewCharacter();
            //ガチャチケットの数
            CheckTicketCount();
            
            _currentFrame.SetActive(false);
            // Reloading "Main" runs this controller's Start again, which replays the last entry in
            // MainFirstOrders.
            if (isReload)
            {
                SceneManager.LoadScene("Main");
            }
           
        }
        _currentFrame = null;
        MainManager._manager._mainView._objButtonsToFrame.SetActive(true);
    }

    /// <summary>
    /// お金の維持(引く)
    /// </summary>
    /// <param name="money">使う数量</param>
    public void MinusPlayerMoney(int money)
    {
        // There is no balance check here. Callers such as the gacha buttons compare GetMoney with
        // the price before spending.
        int playerMoney = SaveManager.GetMoney();
        playerMoney -= money;
        SaveManager.SetMoney(playerMoney);
        SaveManager.SaveData();

        MainManager._manager._mainView.RefreshTextMoney();
    }

    /// <summary>
    /// お金の維持（入る）
    /// </summary>
    /// <param name="money">金額</param>
    public void AddPlayerMoney(int money)
    {
        int playerMoney = SaveManager.GetMoney();
        playerMoney += money;
        SaveManager.SetMoney(playerMoney);
        SaveManager.SaveData();
        
        RefreshRelativeView();
    }

    /// <summary>
    ///金から関する情報を更新する
    /// </summary>
    public void RefreshRelativeView()
    {
        // Shop and gacha views are refreshed only when they are initialized or active, so a coin
        // change updates whatever is on screen.
        MainManager._manager._mainView.RefreshTextMoney();
        //アイテムが存在しているかどうか
        if (!MainManager._manager._shopItemController._scrollController._isNotInit)
            MainManager._manager._shopItemView.RefreshCurrentItemTitleAndInfo();

        //ガチャフレームするかどうか
        if (MainManager._manager._gachaView.gameObject.activeSelf)
            MainManager._manager._gachaView.ResetGachaView();
    }

    /// <summary>
    /// リを使う（引く）
    /// </summary>
    /// <param name="exp">取消ポイント</param>
    public void MinusPlayerExp(int exp)
    {
        int playerExp = SaveManager.GetExp();
        playerExp -= exp;
        SaveManager.SetExp(playerExp);
        SaveManager.SaveData();

        MainManager._manager._mainView.RefreshTextExp();
    }

    /// <summary>
    /// リを入れる（入る）
    /// </summary>
    /// <param name="exp">入るポイント</param>
    public void AddPlayerExp(int exp)
    {
        int playerExp = SaveManager.GetExp();
        playerExp += exp;
        SaveManager.SetExp(playerExp);
        SaveManager.SaveData();
        
        MainManager._manager._mainView.RefreshTextExp();
    }

    /// <summary>
    /// TitleSceneにシーンを転換
    /// </summary>
    public void OnChangeScene_Invoke()
    {
        SceneManager.LoadScene("Index");
    }



    /// <summary>
    /// フレームを表示させる
    /// </summary>
    /// <param name="frame">アクティブになるのフレーム</param>
    void ShowFrame(GameObject frame)
    {
        // The frame buttons are hidden while any frame is shown. OnButtonBack_Click restores them.
        MainManager._manager._mainView._objButtonsToFrame.SetActive(false);
        if (_currentFrame != null)
        {
            _currentFrame.SetActive(false);
        }
        _currentFrame = frame;
        _currentFrame.SetActive(true);
    }

    /// <summary>
    /// 新キャラが現れるかどうかをチェック
    /// </summary>
    void CheckNewCharacter()
    {
        bool isNew = SaveManager.CheckNewCharacter();
        MainManager._manager._mainView._objNewSign.SetActive(isNew);
    }

    /// <summary>
    /// ガチャチケットの数をチェック
    /// </summary>
    void CheckTicketCount()
    {
        int ticketCount = SaveManager.GetGachaTicket();
        // Counts above 99 show as "99+". For example, 120 shows "99+", and 0 hides the badge.
        string quantity = ticketCount > 99 ? "99+" : ticketCount.ToString();
        MainManager._manager._mainView._textGachaTicketCount.text = quantity;
        MainManager._manager._mainView._objGachaTicketCount.SetActive(ticketCount > 0);
    }
}
