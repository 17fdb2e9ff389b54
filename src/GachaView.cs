/*
 * Holds the gacha screen's UI elements and switches them between the purchase state and the
 * animation state. ResetGachaView rebuilds the purchase state from the saved ticket count and coin
 * balance. OnGachaAnimView hides those controls while GachaController plays a draw. Start caches
 * the buttons' CanvasGroups, fills the localized titles and then calls ResetGachaView, so the
 * buttons are correct on first display.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GachaView : MonoBehaviour
{
    /// <summary>
    /// ガチャの結果
    /// </summary>
    public Text _textGachaResult;

    /// <summary>
    /// ガチャの結果時にキャラの名前
    /// </summary>
    public Text _textGachaResultName;

    /// <summary>
    /// ガチャの結果時にキャラのノート
    /// </summary>
    public Text _textGachaResultNote;

    /// <summary>
    /// 一回ガチャ代
    /// </summary>
    public Text _textGachaPrice1;

    /// <summary>
    /// 十一回ガチャ代
    /// </summary>
    public Text _textGachaPrice11;

    /// <summary>
    /// ガチャチケットの数
    /// </summary>
    public Text _textGachaTicket;

    /// <summary>
    /// コイン不足の情報
    /// </summary>
    public Text _textBuyHint;
    
    /// <summary>
    /// 一回ガチャ用のボタン
    /// </summary>
    public Button _btnGacha1;

    /// <summary>
    /// 十一回ガチャ用のボタン
    /// </summary>
    public Button _btnGacha11;

    /// <summary>
    /// ガチャチケット用のボタン
    /// </summary>
    public Button _btnGachaByTicket;
    
    /// <summary>
    /// ガチャの結果時のOKボタン
    /// </summary>
    public Button _btnOkGacha;

    /// <summary>
    /// ガチャチケットの数の層
    /// </summary>
    public Image _imgGachaTicketQuantity;

    /// <summary>
    /// ガチャした後で生成したキャラのノード
    /// </summary>
    public GameObject _gGachaCharacter;
    
    /// <summary>
    /// コイン不足情報の層
    /// </summary>
    public GameObject _buyHintFrame;

    /// <summary>
    /// 広告の層
    /// </summary>
    public Image _imgGachaAd;

    /// <summary>
    /// 一回ガチャ用のCanvasGroup
    /// </summary>
    private CanvasGroup _canGroupGacha1;

    /// <summary>
    /// 十一回ガチャ用のCanvasGroup
    /// </summary>
    private CanvasGroup _canGroupGacha11;


    /// <summary>
    /// Localized titles, filled in InitViewWithMlTextImage.
    /// </summary>
    public Text _textGachaTitle1, _textGachaTitle1_2, _textGachaTitle11, _textGacha11Info;

    /// <summary>
    /// 一回ガチャ用の値段
    /// </summary>
    public int _priceGacha1 = 150;
    /// <summary>
    /// 十一回ガチャ用の値段
    /// </summary>
    public int _priceGacha11 = 1500;

    void Start()
    {
        // ResetGachaView dims the buttons through these, so it depends on Start having cached them
        // and on each button carrying a CanvasGroup.
        _canGroupGacha1 = _btnGacha1.GetComponent<CanvasGroup>();
        _canGroupGacha11 = _btnGacha11.GetComponent<CanvasGroup>();

        InitViewWithMlTextImage();

        ResetGachaView();
    }

    /// <summary>
    /// ガチャアニメを再生する時のView調整
    /// </summary>
    public void OnGachaAnimView()
    {
        // Everything hidden here is shown again by ResetGachaView.
        _btnGacha1.gameObject.SetActive(false);
        _btnGacha11.gameObject.SetActive(false);
        _imgGachaAd.gameObject.SetActive(false);

        _btnGachaByTicket.gameObject.SetActive(false);
        _imgGachaTicketQuantity.gameObject.SetActive(false);
    }

    /// <summary>
    /// ガチャフレームに戻る
    /// </summary>
    public void ResetGachaView()
    {
        //チケットの数
        int ticketCount = SaveManager.GetGachaTicket();
        _textGachaTicket.text = ticketCount.ToString();
        // The ticket button replaces the single-draw button whenever any ticket is held. For
        // example, with 2 tickets the ticket button shows and the single-draw button hides. With 0
        // tickets, the reverse.
        _btnGachaByTicket.gameObject.SetActive(ticketCount > 0);
        _btnGacha1.gameObject.SetActive(ticketCount <= 0);

        //ボタンの状態
        _canGroupGacha1.alpha = SaveManager.GetMoney() >= _priceGacha1 ? 1f : 0.5f;
        // Only the alpha changes, so the buttons stay clickable. Clicking with too few coins shows
        // the buy hint instead of drawing.
        _canGroupGacha11.alpha = SaveManager.GetMoney() >= _priceGacha11 ? 1f : 0.5f;
        
        // The eleven-draw button is always shown, dimmed or not.
        _btnGacha11.gameObject.SetActive(true);
        _imgGachaTicketQuantity.gameObject.SetActive(true);
        _imgGachaAd.gameObject.SetActive(true);
    }

    /// <summary>
    /// ボタンの状態調整
    /// </summary>
    /// <param name="isInteractable">Interactable</param>
    /// <param name="button">ボタン</param>
    private void SetButtonGachaState(bool isInteractable, Button button)
    {
        button.interactable = isInteractable;
    }

    /// <summary>
    /// ガチャ結果View編集
    /// </summary>
    /// <param name="gachasName"></param>
    public void SetGachaResult(List<string> gachasName)
    {
        _textGachaResult.text = string.Empty;
        // Builds a comma-terminated list. For example, ["A","B"] gives "A,B,", and an empty list
        // leaves the text empty.
        foreach (string name in gachasName)
        {
            _textGachaResult.text += name + ",";
        }
    }

    /// <summary>
    /// ガチャ結果NoteのView編集
    /// </summary>
    /// <param name="id">キャラクターのID</param>
    public void SetGachaResultNotePower(int id)
    {
        PlayerInfoAttr attr = FactoryManager.GetAttrFactory().GetPlayerInfoAttr(id);
        _textGachaResultNote.text = attr.GetNotePower();           
    }

    /// <summary>
    /// ガチャ用ボタンの値段情報の初期化
    /// </summary>
    public void SetGachaBuyViewPrice(int gacha1, int gacha11)
    {
        // For example, 150 is shown as "x 150".
        this._textGachaPrice1.text = "x " + gacha1.ToString();
        this._textGachaPrice11.text = "x " + gacha11.ToString();
    }

    /// <summary>
    /// 文章情報の初期化
    /// </summary>
    public void InitViewWithMlTextImage()
    {
        _textGachaTitle1.text = UnityMyMultiLanguage.MLManager.Texts.MAIN_GACHA_1;
        _textGachaTitle1_2.text = UnityMyMultiLanguage.MLManager.Texts.MAIN_GACHA_1;
        _textGachaTitle11.text = UnityMyMultiLanguage.MLManager.Texts.MAIN_GACHA_11;
        _textGacha11Info.text = UnityMyMultiLanguage.MLManager.Texts.MAIN_GACHA_11_INFO;
    }
}
