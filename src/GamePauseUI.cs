/*
 * Pause panel for battle. It hides itself after initialization, refreshes its message each time it
 * is shown, and toggles music and sound-effect muting. On resume it hides and calls
 * GameManager.Resume; on exit it may refund stamina and used items before loading the Main scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePauseUI : IGameUISystem
{
    public Button m_Resume;
    public Button m_BGM;
    public Button m_SE;
    public Button m_Exit;
    public Text m_PauseInfo;

    /// <summary>
    /// Playing-time threshold in seconds under which the pause message names this value; ExitBattle
    /// checks its own 10f literal instead.
    /// </summary>
    public float m_resumeSec = 10;


    public override void Initialze(GameManager gameManager)
    {
        base.Initialze(gameManager);
        m_RootUI = gameObject;
        InitButton();
        SetText();
        Hide();


    }

    public override void Show()
    {
        SetText();
        base.Show();
    }

    private void InitButton()
    {
        m_Resume.onClick.AddListener(Resume);
        m_BGM.onClick.AddListener(ToggleBGM);
        m_SE.onClick.AddListener(ToggleSE);
        m_Exit.onClick.AddListener(ExitBattle);
    }

    private void Resume()
    {
        Hide();
        m_GameManager.Resume();
    }

    private void ToggleBGM()
    {
        CommonManager.m_AmbientBGM.ToggleMuteAmbientAudio();
    }

    private void ToggleSE()
    {
        CommonManager.m_AmbientSE.ToggleMuteAmbientAudio();
    }

    private void SetText()
    {
        if (GameManager.Instance.GetPlayingTime() <= m_resumeSec)
        {
            m_PauseInfo.text = string.Format(UnityMyMultiLanguage.MLManager.Texts.GAMEPLAY_INFO_PAUSE_RESUME, m_resumeSec.ToString());
        }
        else
        {
            m_PauseInfo.text = UnityMyMultiLanguage.MLManager.Texts.GAMEPLAY_INFO_PAUSE;
        }
    }

    private void ExitBattle()
    {

        //體力未消耗到，直接補回來 & 玩家有使用過道具，則補償
        int back_PlayerCurrentStamina = PlayerPrefs.GetInt("PlayerCurrentStamina");
        // Within the first 10 seconds of play, the stage's stamina cost is added back and each
        // item marked as used in battle gets one count back; after that, nothing is refunded. Data
        // is saved and the time scale reset before Main loads.
        back_PlayerCurrentStamina += GameManager.Instance.GetPlayingTime() <= 10f ? GameManager.Instance.GetMapSelectNode().m_Stamina : 0;
        PlayerPrefs.SetInt("PlayerCurrentStamina", back_PlayerCurrentStamina);

        for (int i = 0; i < (int)GameDefinition.ItemKey.Max; ++i)
        {
             GameDefinition.ItemKey itemKey = (GameDefinition.ItemKey)i;

            if (SaveManager.GetBattleItemUsing(itemKey) && GameManager.Instance.GetPlayingTime() <= 10f)
            {
                SaveManager.AddItemCount(itemKey, 1);
            }
        }
        SaveManager.SaveData();
        m_GameManager.SetTimeScale(false);
        SceneManager.LoadScene("Main");
    }
}
