/*
 * Runs the gacha screen, which draws random characters for coins or a ticket. A purchase first
 * draws every result from a GachaManager built from the GachaData text asset. The results go into
 * parallel lists (names, notes, rarities, owned flags) and a per-draw exp array. The animator then
 * shows the characters one at a time. Update polls the animator while _animState is set, and when
 * the tracked state finishes it reveals the OK button, the NEW sign and that draw's exp.
 * OnButtonChangeNextView walks _gachaIndex through the lists and, after the last entry, clears
 * them and restores the purchase view. Invoke timers open and close a short window in which
 * repeated clicks skip the opening animation.
 */
#define DEBUG_FILTER

using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Index i of gachasName, gachaNote, gachaRate, hadGachas and gachaExpTemp describes the same draw.
/// GachaListCollect adds to the lists together, and CreateGachaCharacter reads them at _gachaIndex,
/// so the lists must be filled before any play method runs.
/// </summary>
public class GachaController : MonoBehaviour, FrameRule
{
    /// <summary>
    /// デフォルトキャラクターサイズ
    /// </summary>
    public float m_BaseCharacterSize = 300f;

    /// <summary>
    /// ガチャ動画の映写機
    /// </summary>
    public Animator _gachaAnimator;

    /// <summary>
    /// ガチャキャラクターの下影
    /// </summary>
    public Image m_CharacterShadow;

    /// <summary>
    ///キャラクター「NEW」のマーク
    /// </summary>
    public Image m_CharacterNewSign;


    /// <summary>
    /// キャラクター星レーティングRoot
    /// </summary>
    public RectTransform m_CharacterStars;

    /// <summary>
    /// キャラクター星三つ
    /// </summary>
    public GameObject m_CharacterStar3;

    /// <summary>
    /// キャラクター星四つ
    /// </summary>
    public GameObject m_CharacterStar4;

    /// <summary>
    /// キャラクター星五つ
    /// </summary>
    public GameObject m_CharacterStar5;


    /// <summary>
    /// ガチャマネージャー
    /// </summary>
    private GachaManager _gachaManager;

    /// <summary>
    /// ガチャの数
    /// </summary>
    private int _gachaCount;

    /// <summary>
    /// 生成したガチャのキャラクター
    /// </summary>
    private GameObject _tempCharcater;

    /// <summary>
    /// ガチャビューのクラス
    /// </summary>
    public GachaView _view;

    /// <summary>
    /// 1回ガチャ代
    /// </summary>
    public int _priceGacha1 = 150;

    /// <summary>
    /// 10回ガチャ代
    /// </summary>
    public int _priceGacha11 = 1500;

    /// <summary>
    /// 現在のアニメの状態Hash
    /// </summary>
    private int _stateAnim;

    /// <summary>
    /// アニメをスキップ可能かどうか
    /// </summary>
    private bool _canSkip;

    /// <summary>
    /// スキップクリックの数
    /// </summary>
    private int _skipClickCount;

    /// <summary>
    /// 新しいキャラクターかどうか
    /// </summary>
    private bool _isNewCharacter;

    /// <summary>
    /// ガチャしたアニメの順
    /// </summary>
    private int _gachaIndex;

    /// <summary>
    /// アニメの状態を確認するためのField
    /// </summary>
    public bool _animState { get; private set; }

    /// <summary>
    /// TEMPリリスト
    /// </summary>
    List<string> gachasName = new List<string>();

    /// <summary>
    /// ガチャのレア度リスト
    /// </summary>
    List<string> gachaRate = new List<string>();

    /// <summary>
    /// ガチャの紹介テキストリスト
    /// </summary>
    List<string> gachaNote = new List<string>();

    /// <summary>
    /// キャラクターいるかどうか
    /// </summary>
    List<bool> hadGachas = new List<bool>();

    /// <summary>
    /// リリスト
    /// </summary>
    private int[] gachaExpTemp;

    /// <summary>
    /// リ配列索引
    /// </summary>
    private int expTempIndex;

    /// <summary>
    /// アクティブ時
    /// </summary>
    void OnEnable()
    {
        MainManager._manager._mainView.RefreshMainTitle(MainView.FrameType.Gacha);
        
        GoogleAnalyticsV4.instance.LogScreen("Gacha");

        //お金のショップーボタンの隠し
        MainManager._manager._mainView._buttonToItemShop.gameObject.SetActive(false);

        // OnEnable runs on every activation, so hiding these here stops the previous visit's
        // shadow and NEW sign from showing before a new draw.
        m_CharacterShadow.gameObject.SetActive(false);
        m_CharacterNewSign.gameObject.SetActive(false);
    }

    /// <summary>
    /// ディアクティブ時
    /// </summary>
    private void OnDisable()
    {
        //お金のショップーボタンの表示
        MainManager._manager._mainView._buttonToItemShop.gameObject.SetActive(true);
    }

    /// <summary>
    /// Start runs once, and every draw handler uses _gachaManager, so no draw can happen before
    /// this. Registering as _preFrameOrder lets MainController call RecodePageCommand before
    /// opening the item shop. That queues a reopen of this frame into MainFirstOrders, which
    /// MainController.Start replays after the scene reloads.
    /// </summary>
    void Start()
    {
        //ガチャマネージャーの設定
        _gachaManager = new GachaManager(Resources.Load<TextAsset>("GachaData").text);

        //値段の設定
        CheckGachaPrice();

        //priviousControllerの登録
        MainManager._manager._mainController._preFrameOrder = this;

        //画面を明くする効果
        MainManager._manager._mainView._frameMaskController.DarkToLight();
    }

    void Update()
    {
        // ガチャアニメを再生する時のスキップ
        if (_animState)
        {
            // Update is the only caller of SkipGachaAnim, so clicks are counted only while an
            // animation is being tracked.
            SkipGachaAnim();
            // Only the state whose full-path hash was stored in _stateAnim counts. A
            // normalizedTime of 1 or more means one full pass of that state has played.
            if (_gachaAnimator.GetCurrentAnimatorStateInfo(0).fullPathHash == _stateAnim)
            {
                if (_gachaAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                {
                    //アニメ再生終わり
                    MainManager._manager._gachaView._btnOkGacha.gameObject.SetActive(true);
                    Debug.Log("OK:" + _isNewCharacter);
                    //「New」の設置
                    m_CharacterNewSign.gameObject.SetActive(_isNewCharacter);
                    //リを実体と混じる
                    MainManager._manager._mainView.FakeReFreshTexpExp(gachaExpTemp[expTempIndex]);
                    // Advances once per revealed character, so the displayed exp grows draw by
                    // draw. Entries stay 0 for new characters and level-ups, so those add nothing.
                    // OnGatchAnimationOverView later reloads the saved total into the same text.
                    expTempIndex++;

                    // Resetting the skip state here means the next character's animation needs its
                    // own skip window and a fresh run of clicks.
                    _animState = false;
                    _canSkip = false;
                    _skipClickCount = 0;

                }
            }
        }
    }

    /// <summary>
    /// ガチャを一回するボタンのクリック
    /// </summary>
    public void OnButtonGetGacha1_Click()
    {
        // SetBuyHintFrame returns early when coins suffice, so it can be called before the balance
        // check and only shows the hint on a shortfall.
        SetBuyHintFrame(_priceGacha1);

        if (SaveManager.GetMoney() >= _priceGacha1)
        {
            // _gachaCount bounds OnButtonChangeNextView. After PlayGacha1Animation, _gachaIndex is
            // 1, so the next call goes to the closing branch.
            _gachaCount = 1;

            BuyGachaByCount(1, _priceGacha1);
            OnGachaAnimationPlayView();
            PlayGacha1Animation();
            // Clicks only start counting toward a skip 3 seconds into the animation. EnterCanSkip
            // then keeps the window open for 4 seconds.
            Invoke("EnterCanSkip", 3f);
        }
    }

    /// <summary>
    /// ガチャチケットでガチャすることのクリック
    /// </summary>
    public void OnButtonGetGacha1ByTicket_Click()
    {   
        //チケット使用
        int count = SaveManager.GetGachaTicket();
        // No balance check is made here. ResetGachaView only shows the ticket button when at least
        // one ticket is held.
        count--;
        SaveManager.SetGachaTicket(count);

        _gachaCount = 1;
        _gachaIndex = 0;
        // Sized to 1 before GachaListCollect because LevelUpOrGetExp may write
        // gachaExpTemp[expTempIndex]. expTempIndex is 0 at this point, since BuyGachaByCount and
        // the closing branch of OnButtonChangeNextView both reset it.
        gachaExpTemp = new int[1];

        string gachaResult = _gachaManager.GetRandomGacha(GameDefinition.GachaLv.None);            
        // A result is split on commas into a rarity and a character id. For example, "SR,12" calls
        // GachaListCollect("SR", 12). int.Parse throws if the second field is not an integer.
        string[] resultFields = gachaResult.Split(',');
        GachaListCollect(resultFields[0], int.Parse(resultFields[1]));

        //各キャラの説明
        MainManager._manager._gachaView.SetGachaResultNotePower(int.Parse(resultFields[1]));

        //セーブ
        SaveManager.SaveData();

        OnGachaAnimationPlayView();
        PlayGacha1Animation();
        Invoke("EnterCanSkip", 3f);
    }

    /// <summary>
    /// ガチャを十一回するボタンのクリック
    /// </summary>
    public void OnButtonGetGacha11_Click()
    {
        SetBuyHintFrame(_priceGacha11);

        if (SaveManager.GetMoney() >= _priceGacha11)
        {
            // The third argument of 1 makes the last of the 11 draws use GachaLv.SR instead of
            // None (see BuyGachaByCount).
            _gachaCount = 11;

            //ガチャの実行
            BuyGachaByCount(11, _priceGacha11, 1);

            OnGachaAnimationPlayView();
            PlayGacha11Animation();
            // The skip window opens later here (5 seconds) than for a single draw.
            Invoke("EnterCanSkip", 5f);
        }
    }

    /// <summary>
    /// コインが足りない場合の補充方法の案内
    /// </summary>
    void SetBuyHintFrame(int price)
    {
        if (SaveManager.GetMoney() >= price)
            return;
        
        // The hint shows the shortfall. For example, a price of 1500 with 1200 coins formats 300
        // into the message.
        _view._textBuyHint.text = string.Format(UnityMyMultiLanguage.MLManager.Texts.MAIN_SHOP_COIN, price - SaveManager.GetMoney());
        _view._buyHintFrame.SetActive(true);
    }

    /// <summary>
    /// アニメスキップ
    /// </summary>
    public void SkipGachaAnim()
    {
        // A skip is only possible between EnterCanSkip and EndCanSkip.
        if (!_canSkip)
            return;

        if (Input.GetMouseButtonUp(0))
        {
            _skipClickCount++;
        }

        // Three mouse-button releases in the window trigger the skip. Decrementing _gachaIndex
        // makes OnButtonChangeNextView rebuild the same character. For example, after a single
        // draw the index goes 1 to 0 and back to 1, and the shorter LightTurn state replaces the
        // opening animation.
        if (_skipClickCount > 2)
        {
            _gachaIndex--;
            _skipClickCount = 0;
            OnButtonChangeNextView();
            _canSkip = false;
        }
    }

    /// <summary>
    /// ガチャキャラを順番に表示させる
    /// </summary>
    public void OnButtonChangeNextView()
    {
        Debug.Log("_gachaIndex:" + _gachaIndex);
        if (_gachaIndex < _gachaCount)
        {
            // A full-path name is hashed because Update compares against fullPathHash.
            _stateAnim = Animator.StringToHash("Base Layer.LightTurn");
            _gachaAnimator.SetTrigger("NextCharacter");

            //Tempのキャラクターをデリート
            Destroy(_tempCharcater);

            // CreateGachaCharacter reads every list at the current _gachaIndex, so the increment
            // has to come after it.
            CreateGachaCharacter(gachasName[_gachaIndex]);
            _isNewCharacter = !hadGachas[_gachaIndex];
            _gachaIndex++;

            MainManager._manager._gachaView._btnOkGacha.gameObject.SetActive(false);
            // _animState is switched on 0.5 seconds later through EnterAnimState. This gives the
            // trigger time to leave the earlier state, since a finished LightTurn from the
            // previous character carries the same hash and would otherwise count as already done.
            m_CharacterNewSign.gameObject.SetActive(false);

            //アニメ再生中判断のための引数
            Invoke("EnterAnimState", .5f);
        }
        else
        {
            //Tempのキャラクターをデリート
            Destroy(_tempCharcater);
            // The lists are filled with Add on each purchase. Clearing them, and resetting the exp
            // array and index, makes the next purchase start again at index 0.
            gachasName.Clear();
            gachaNote.Clear();
            gachaRate.Clear();
            hadGachas.Clear();
            gachaExpTemp = null;
            expTempIndex = 0;

            // Clears the animator's draw flags before the purchase view returns.
            OverGachaAnimation();
            MainManager._manager._gachaView._btnOkGacha.gameObject.SetActive(false);
            OnGatchAnimationOverView();

            m_CharacterShadow.gameObject.SetActive(false);
            m_CharacterNewSign.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// ガチャアニメを再生しているか判断するのための引数
    /// </summary>
    private void EnterAnimState()
    {
        _animState = true;
    }

    private void EnterCanSkip()
    {
        // Each opening schedules its own close 4 seconds later.
        _canSkip = true;
        Invoke("EndCanSkip", 4f);
    }

    private void EndCanSkip()
    {
        _canSkip = false;
    }

    /// <summary>
    /// ガチャするアニメ再生させる
    /// </summary>
    public void OnGachaAnimationPlayView()
    {
        // Hides the purchase controls and disables the return and shop buttons so the frame cannot
        // be left mid-animation. OnGatchAnimationOverView undoes this.
        MainManager._manager._gachaView.OnGachaAnimView();

        MainView mv = MainManager._manager._mainView;
        
        mv._buttonReturn.gameObject.SetActive(false);    
        mv._buttonToExpShop.interactable = false;
        mv._buttonToMoneyShop.interactable = false;
    }

    /// <summary>
    /// ガチャアニメの終り
    /// </summary>
    public void OnGatchAnimationOverView()
    {
        // Reloads the saved exp, replacing the running values FakeReFreshTexpExp added during the
        // reveal.
        MainManager._manager._mainView.RefreshTextExp();

        MainManager._manager._gachaView.ResetGachaView();

        MainView mv = MainManager._manager._mainView;
       
        mv._buttonReturn.gameObject.SetActive(true);   
        mv._buttonToExpShop.interactable = true;
        mv._buttonToMoneyShop.interactable = true;
    }

    /// <summary>
    /// 一回ガチャの再生
    /// </summary>
    void PlayGacha1Animation()
    {
        //ガチャキャラの生成
        CreateGachaCharacter(gachasName[0]);
        // Reads index 0 directly. Both single-draw paths leave _gachaIndex at 0 before this, and
        // CreateGachaCharacter reads the same index.
        _isNewCharacter = !hadGachas[0];
        _gachaIndex++;

        // The hash of the state the Click trigger leads into is stored so Update can tell when
        // that state has finished.
        _stateAnim = Animator.StringToHash("Base Layer.Gacha");
        _gachaAnimator.SetTrigger("Click");

        // Break (single draw) and Break11 (eleven draws) select the animator path.
        // OverGachaAnimation clears both.
        _gachaAnimator.SetBool("Break", true);

        _animState = true;
    }

    /// <summary>
    /// 十一回ガチャのアニメ再生
    /// </summary>
    void PlayGacha11Animation()
    {
        //ガチャキャラの生成
        CreateGachaCharacter(gachasName[_gachaIndex]);
        _isNewCharacter = !hadGachas[_gachaIndex];
        _gachaIndex++;

        // Only the first character is built here. Later ones come through OnButtonChangeNextView,
        // starting from index 1.
        _stateAnim = Animator.StringToHash("Base Layer.Gacha11");
        _gachaAnimator.SetTrigger("Click");

        _gachaAnimator.SetBool("Break11", true);

        _animState = true;
    }

    /// <summary>
    /// ガチャアニメを経由した判断
    /// </summary>
    void OverGachaAnimation()
    {
        _gachaAnimator.SetBool("Break", false);
        _gachaAnimator.SetBool("Break11", false);
        // Clearing the stored hash means no later animator state is matched until a new animation
        // sets it.
        _stateAnim = 0;
    }

    /// <summary>
    /// 値段合計によってガチャ用の判定
    /// </summary>
    /// <param name="count">ガチャの回数</param>
    /// <param name="price">値段</param>
    /// <param name="getRateCount">Ｒをあげる数</param>
    void BuyGachaByCount(int count, int price, int getRateCount = 0)
    {
        //フリーガチャランダムフラグインデクス
        int freeGachaRateCount;
        string gachaResult;
        string[] resultFields;

        //実際に使われたコインはガチャ用のコイン
        MainManager._manager._mainController.MinusPlayerMoney(price);
        // Coins are deducted before any draw. The callers have already checked the balance.
        _gachaIndex = 0;
        // The last getRateCount draws use the SR level. For example, count 11 with getRateCount 1
        // gives 10, so i = 10 uses SR and i = 0–9 use None. With the default of 0, every draw uses
        // None.
        freeGachaRateCount = count - getRateCount;
        // One slot per draw. A slot stays 0 unless that draw hit the max-level branch of
        // LevelUpOrGetExp.
        gachaExpTemp = new int[count];

        for (int i = 0; i < count; i++)
        {
            //リサイクルのインデクス
            expTempIndex = i;

            // expTempIndex tracks i so that LevelUpOrGetExp writes into this draw's slot.
            if (i >= freeGachaRateCount)
            {
                gachaResult = _gachaManager.GetRandomGacha(GameDefinition.GachaLv.SR);
            }
            else
            {
                gachaResult = _gachaManager.GetRandomGacha(GameDefinition.GachaLv.None);
            }

            resultFields = gachaResult.Split(',');
            GachaListCollect(resultFields[0], int.Parse(resultFields[1]));
        }

        //リサイクルのインデクス
        expTempIndex = 0;

        // Saved once, after all draws and their owned-character changes are recorded.
        SaveManager.SaveData();

        //ガチャの値段合計情報を更新する
        CheckGachaPrice();
    }

    /// <summary>
    /// ガチャ結果リストの管理
    /// </summary>
    /// <param name="gachaLv">ガチャのレア度</param>
    void GachaListCollect(string gachaLv, int id)
    {
        // Only R, SR and SSR results add entries. The reveal code indexes the lists up to
        // _gachaCount, so every draw must produce one entry.
        switch (gachaLv)
        {
            case "R":
            case "SR":
            case "SSR":
                //ガチャ用キャラクター
                PlayerInfoAttr playerInfoAttr = FactoryManager.GetAttrFactory().GetPlayerInfoAttr(id);
                // The stored name becomes the prefab path "Gacha/Char_<asset>" in
                // CreateGachaCharacter.
                gachasName.Add("Char_" + playerInfoAttr.GetAssetName());

                string noteResult = string.Empty;
                //キャラクターあるかどうか
                int ownedID = SaveManager.CheckCharacterGet(id);
                // A positive value means the character is already owned, and that value is passed
                // on as the id for the duplicate handling.
                if (ownedID > 0)
                {
                    //重複時の処理
                    LevelUpOrGetExp(ownedID, gachaLv, out noteResult);

                    //キャラクターある
                    hadGachas.Add(true);
                    Debug.Log("got");
                }
                else
                {
                    //キャラクター追加
                    SaveManager.AddPlayerCharacter(id, 1);
                    
                    //キャラクターねえ
                    hadGachas.Add(false);
                    Debug.Log("not yet got");
                }

                //キャラ名前とノートの表示
                string noteName = noteResult !=string.Empty ? noteResult : playerInfoAttr.GetName();
                // For a duplicate, the level-up or exp message replaces the character name. The
                // note is stored as "name,power" and split on the first comma at display time, so
                // a comma inside the name or message shifts the fields.
                string note = string.Format("{0},{1}", noteName, playerInfoAttr.GetNotePower());
                gachaNote.Add(note);

                gachaRate.Add(gachaLv);
                break;
        }
    }


    /// <summary>
    /// レベルアップあるいはリをゲット
    /// </summary>
    public void LevelUpOrGetExp(int id, string rate, out string result)
    {
        PlayerInfoAttr playerInfoAttr = FactoryManager.GetAttrFactory().GetPlayerInfoAttr(id);
        // At or above max level, the duplicate converts to exp based on rarity. Below it, the
        // character gains one level.
        if (SaveManager.GetUserCharacterLv(id) >= playerInfoAttr.GetMaxLevel())
        {
            //リをゲットする
            int expUp = _gachaManager.GetExpByCharacterRate(rate);
            // gachaExpTemp and expTempIndex must already be set by the caller, since the exp is
            // also recorded per draw for the reveal.
            SaveManager.IncreaseExp(expUp);

            //リを一時的に記録する
            gachaExpTemp[expTempIndex] = expUp;

            result = string.Format(UnityMyMultiLanguage.MLManager.Texts.MAIN_GACHA_CHARACTER_CHANGE_EXP, expUp);
        }
        else
        {
            //レベルアップする
            int lv = SaveManager.GetPlayerCharacterLv(id);
            // The level is read before the level-up, so the message shows old and new. For
            // example, 4 gives "4" and "5".
            SaveManager.CharacterLevelUp(id);

            result = string.Format(UnityMyMultiLanguage.MLManager.Texts.MAIN_GACHA_CHARACTER_LEVEL_UP, lv, lv + 1);
        }
    }

    /// <summary>
    /// ガチャ用ボタンの値段情報の初期化
    /// </summary>
    private void CheckGachaPrice()
    {
        MainManager._manager._gachaView.SetGachaBuyViewPrice(150, 1500);
    }

    /// <summary>
    /// プレファブロードガ命令きて、ガチャしたキャラクターの生成
    /// </summary>
    /// <param name="cName">キャラクターの名前</param>
    void CreateGachaCharacter(string cName)
    {
        // Loads the prefab, then replaces the reference with the instance created at the prefab's
        // own position. The instance is what gets destroyed on the next call.
        _tempCharcater = Resources.Load<GameObject>("Gacha/" + cName);
        _tempCharcater = Instantiate(_tempCharcater, _tempCharcater.transform.position, Quaternion.identity);

        float size = _tempCharcater.GetComponent<Image>().rectTransform.sizeDelta.x;
        // The shadow scales with the character width. For example, a width of 450 with a base size
        // of 300 gives a scale of 1.5.
        float scale = size / m_BaseCharacterSize;
        m_CharacterShadow.rectTransform.localScale = new Vector3(scale, scale, 1f);
        m_CharacterShadow.gameObject.SetActive(true);

        //キャラの層上に「NEW」サインまた星レーティングを設定する
        float height = _tempCharcater.GetComponent<Image>().rectTransform.sizeDelta.y;
        // The NEW sign sits at the character's top-right (width, height), and the star rating sits
        // at its top centre, both in local units.
        m_CharacterNewSign.rectTransform.localPosition = new Vector3(size, height, 1f);
        m_CharacterStars.localPosition = new Vector3(0f, height, 0f);

        //星レーティングの設定
        m_CharacterStar3.SetActive(gachaRate[_gachaIndex] == GameDefinition.GachaLv.R.ToString());
        m_CharacterStar4.SetActive(gachaRate[_gachaIndex] == GameDefinition.GachaLv.SR.ToString());
        m_CharacterStar5.SetActive(gachaRate[_gachaIndex] == GameDefinition.GachaLv.SSR.ToString());

        //ガチャ結果の表示
        string[] noteFields = gachaNote[_gachaIndex].Split(',');
        MainManager._manager._gachaView._textGachaResultName.text = noteFields[0];
        MainManager._manager._gachaView._textGachaResultNote.text = noteFields[1];

        // Passing false keeps the instance's local position, rotation and scale under the result
        // node rather than preserving its world placement.
        _tempCharcater.transform.SetParent(MainManager._manager._gachaView._gGachaCharacter.transform, false);            
    }

    /// <summary>
    /// PreFrameControllerを登録する
    /// </summary>
    public void RecodePageCommand()
    {
        //OnGetOnResumeが一回しか実現ため
        MainController.MainFirstOrders.Add(() => { MainManager._manager._mainController.OnButtonToGacha_Click(); });
    }
}
