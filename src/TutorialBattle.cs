using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle's tutorial (section 0 of "TutorialIndex"): shows the TUTORIAL_BATTLE_* texts one by
/// one, then moves the tutorial on to section 1, which TutorialMain runs in the hub. With nothing
/// to teach it removes itself, so GameManager finds no TutorialBattle.
/// </summary>
public class TutorialBattle : MonoBehaviour
{
    public GameObject _panelTutorial;
    public Text _textMessage;
    public Button _buttonOk;

    private string[] _messages;
    private int _counter;

    public void Initialize()
    {
        if (PlayerPrefs.GetInt("TutorialIndex", 0) != 0)
        {
            Destroy(gameObject);
            return;
        }

        UnityMyMultiLanguage.MLTexts texts = UnityMyMultiLanguage.MLManager.Texts;
        _messages = new string[]
        {
            texts.TUTORIAL_BATTLE_WELCOME,
            texts.TUTORIAL_BATTLE_MONEY_INCREASING,
            texts.TUTORIAL_BATTLE_CREATE_NEW_SOLDIER,
            texts.TUTORIAL_BATTLE_UPDATE_PURSE,
            texts.TUTORIAL_BATTLE_PURSE_HAS_UPDATED,
            texts.TUTORIAL_BATTLE_SHOOT_EX_GUN,
            texts.TUTORIAL_BATTLE_FINGER_VIEW_CONTROL,
        };
        _counter = 0;
        ShowMessage();
    }

    public void OnButtonOK_Click()
    {
        _counter++;
        if (_counter < _messages.Length)
        {
            ShowMessage();
            return;
        }

        // 終了: ハブのチュートリアル (セクション1) へ
        _panelTutorial.SetActive(false);
        PlayerPrefs.SetInt("TutorialIndex", 1);
        PlayerPrefs.Save();
        Destroy(gameObject);
    }

    private void ShowMessage()
    {
        _textMessage.text = _messages[_counter];
        _panelTutorial.SetActive(true);
        _buttonOk.gameObject.SetActive(true);
    }
}
