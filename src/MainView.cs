using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainView : MonoBehaviour
{
    /// <summary>
    /// ビュー命令の数
    /// </summary>
    public enum FrameType
    {
        Main,
        WorldMap,
        Team,
        PowerUp,
        Gacha,
        ShopMoney,
        ShopItem,
    }

    public HorizontalScrollController _shopItemHSVController;

    /// <summary>
    /// ボタンのフレーム全体
    /// </summary>
    public GameObject _objButtonsToFrame;

    /// <summary>
    /// 黒のフレーム
    /// </summary>
    public GameObject _objBlackFrame;

    /// <summary>
    /// 持つ有のお金
    /// </summary>
    public Text _textPlayerMoney;

    /// <summary>
    /// メインビュー全体の題
    /// </summary>
    public Text _textMainTitle;

    /// <summary>
    /// 持つ今のリ経験値
    /// </summary>
    public Text _textPlayerExp;

    /// <summary>
    /// アイテムショップに入るボタン
    /// </summary>
    public Button _buttonToItemShop;

    /// <summary>
    /// イベントに帰ってくるボタン
    /// </summary>
    public Button _buttonReturn;

    public Button _buttonToExpShop;

    public Button _buttonToMoneyShop;

    /// <summary>
    /// 新采配人物の旗サイン（Ａｇｉｔ）。 
    /// </summary>
    public GameObject _objNewSign;

    /// <summary>
    /// ガチャのチケットが増えるかどうか
    /// </summary>
    public GameObject _objGachaTicketCount;

    /// <summary>
    /// ガチャのチケットの数
    /// </summary>
    public Text _textGachaTicketCount;

    /// <summary>
    /// ログインボーナスTEXT
    /// </summary>
    public Text _textLoginBonus;

    /// <summary>
    /// 黒のメシクのコントローラのスクリプト（イベント遷移に使う）
    /// </summary>
    public BlackMaskController _blackMaskController;

    /// <summary>
    /// フレームメシクのコントローラのスクリプト（統一のフレームライン編集才能）
    /// </summary>
    public ChangeFrameMaskController _frameMaskController;

    /// <summary>
    ///マップシェーンのボタン Node
    /// </summary>
    public GameObject _objChaptersButtons;

    /// <summary>
    /// 各ビュー題の保存
    /// </summary>
    private Dictionary<int, string> _frameTitle;

    public void Init()
    {
        InitMainView();
        RefeshMainTotalView();
    }

    /// <summary>
    /// お金経験値名称情報初期化
    /// </summary>
    public void RefeshMainTotalView()
    {
        RefreshTextMoney();
        RefreshMainTitle(MainView.FrameType.Main);
        RefreshTextExp();
    }

    /// <summary>
    /// お金の情報更新
    /// </summary>
    public void RefreshTextMoney()
    {
        _textPlayerMoney.text = SaveManager.GetMoney().ToString();
    }

    /// <summary>
    /// 経験値情報更新
    /// </summary>
    public void RefreshTextExp()
    {
        _textPlayerExp.text = SaveManager.GetExp().ToString();
    }


    /// <summary>
    /// ビュー命令の経験値の加算（ビューの維持体の保存データに加算しない）
    /// </summary>
    public void FakeReFreshTexpExp(int exp)
    {
        // Parses the shown text, so the text must hold a plain integer such as the one
        // RefreshTextExp writes.
        int shownExp = int.Parse(_textPlayerExp.text);
        _textPlayerExp.text = (shownExp + exp).ToString();
    }

    /// <summary>
    /// ビューの名称を更新
    /// </summary>
    public void RefreshMainTitle(FrameType type)
    {
        // ShopMoney has no title entry, so passing it throws KeyNotFoundException.
        _textMainTitle.text = _frameTitle[(int)type];
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void InitMainView()
    {
        _textLoginBonus.text = string.Format(UnityMyMultiLanguage.MLManager.Texts.MAIN_LOGIN_BONUS, DefineGame.REWARDED_BONUS_COIN_COUNT);

        _frameTitle = new Dictionary<int, string>();
        _frameTitle.Add((int)FrameType.Main, "HOME");
        _frameTitle.Add((int)FrameType.WorldMap, "WORLD MAP");
        _frameTitle.Add((int)FrameType.Team, "TEAM");
        _frameTitle.Add((int)FrameType.PowerUp, "LEVEL UP");
        // Keys are enum values cast to int; any FrameType without an entry here cannot be used as
        // a title.
        _frameTitle.Add((int)FrameType.Gacha, "GACHA");
        _frameTitle.Add((int)FrameType.ShopItem, "SHOP");
    }
}
