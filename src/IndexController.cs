/*
 * Drives the title screen. Awake wires the sound and music toggles and starts the title music. The
 * start button either jumps straight into chapter 0 or opens stage selection, and chapter buttons
 * record the chosen story and chapter in SaveManager. The remaining public handlers change saved
 * progress, currency and tutorial state directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IndexController : MonoBehaviour
{
    public IndexView _indexView;

    void Awake ()
    {
        // Turning off multi-touch means only one finger is tracked, so two buttons cannot be
        // pressed at once.
        Input.multiTouchEnabled = false;

        GoogleAnalyticsV4.instance.LogScreen("Home");

        _indexView._buttonIsSound.onClick.AddListener(OnButtonIsSound_Click);
        _indexView._buttonIsMusic.onClick.AddListener(OnButtonIsMusic_Click);

        CommonManager.m_AmbientBGM.PlayBGMAudio(AmbientBGM.BGM_AudioClip.Title);
    }

    void OnButtonIsSound_Click()
    {
        CommonManager.m_AmbientSE.ToggleMuteAmbientAudio();
        // Refreshing after the toggle lets the view show the new mute state.
        _indexView.RefreshIndexView();
    }

    void OnButtonIsMusic_Click()
    {
        CommonManager.m_AmbientBGM.ToggleMuteAmbientAudio();
        _indexView.RefreshIndexView();
    }

    public void OnButtonGameStart_Click()
    {
        // If chapter 1 of the world story is still locked, stage selection is skipped and chapter
        // 0 starts directly.
        if (!SaveManager.IsUnLockChapter(GameDefinition.StoryStage.WorldStage, 1))
        {                    
            OnButtonChapter_Click(0);
            return;
        }

        _indexView._objSelectStage.SetActive(true);
        _indexView._objStartButton.SetActive(false);
        _indexView._objStartAnim.SetActive(false);
    }



    public void OnChangeScene_Invoke()
    {
        // LoadScene with one argument replaces every open scene with the one named Main.
        SceneManager.LoadScene("Main");
    }

    public void OnButtonStory_Click(GameDefinition.StoryStage story)
    {
        SaveManager.SetCurrentStory(story);
    }

    public void OnButtonChapter_Click(int chapter)
    {
        OnButtonStory_Click (GameDefinition.StoryStage.WorldStage);
        SaveManager.SetCurrentChapter (chapter);

        // Showing the black frame is the last step, after story and chapter are stored.
        _indexView._objBlackFrame.SetActive(true);
    }

    public void OnButtonClearFirstLogin_Click() {
        // DeleteAll also removes the tutorial index and every other saved preference before the
        // restart.
        PlayerPrefs.DeleteAll ();
        Debug.Log ("-> Clear First Login Success !");
        ApplicationX.RestartApplication (false);
    }

    public void OnButtonGetAllCharacter() {
        AttrFactory attrFactory = FactoryManager.GetAttrFactory();

        System.Collections.Generic.List<int> listAllIDs = attrFactory.GetAllPlayerAttrID();
        foreach (int characterID in listAllIDs)
        {
            // Only IDs with remainder 1 are added: 1, 4 and 7 are, but 2, 3, 5 and 6 are skipped.
            if (characterID % 3 != 1)
                continue;
            SaveManager.AddPlayerCharacter(characterID, 1);
        }

        // Saving once after the loop writes all added characters together.
        SaveManager.SaveData();
    }

    public void OnButtonSkipTutorialClick()
    {
        PlayerPrefs.SetInt("TutorialIndex", -1);
    }


    public void OnButtonAllStage(){
        // The loop runs only for i = 0, so only story value 0 is changed, and the current chapter
        // is left at that story's last chapter.
        for (int i = 0; i < 1; ++i) {
            SaveManager.SetCurrentStory ((GameDefinition.StoryStage)(i));                	
            for (int j = 0; j < SaveManager.GetCurrentStoryChapterCount (); ++j)
            {
                SaveManager.SetCurrentChapter (j);
                SaveManager.SetStageCurrentMax (SaveManager.GetCurrentStageFinalMax());
            }
        }
    } 

    public void OnButtonAllChapter() {
        int stageFinalMax = SaveManager.GetStageFinalMax (GameDefinition.StoryStage.WorldStage, 0);

        // Clears up to final max minus one, so a final max of 10 marks stage index 9 as cleared.
        SaveManager.SetStageClear (GameDefinition.StoryStage.WorldStage, 0, stageFinalMax - 1);

        stageFinalMax = SaveManager.GetStageFinalMax(GameDefinition.StoryStage.WorldStage, 1);
        SaveManager.SetStageClear(GameDefinition.StoryStage.WorldStage, 1, stageFinalMax - 1);

        SaveManager.SaveData();  

        _indexView.RefreshIndexView();
    }

    public void OnButtonMoneyMax() {
        // Setting the value to the defined limit fills money to its maximum.
        SaveManager.SetMoney (DefineGame.MoneyLimitMax);
    }
    public void OnButtonGachaTicketMax() {
        SaveManager.SetGachaTicket (DefineGame.GachaTicketMax);
    }
}
