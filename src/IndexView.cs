using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Title view: the mute buttons show the sound and music state, and each chapter button opens only
/// when its chapter is unlocked.
/// </summary>
public class IndexView : MonoBehaviour
{
    public Button _buttonIsSound;
    public Button _buttonIsMusic;

    public Sprite _spriteSoundOn;
    public Sprite _spriteSoundOff;
    public Sprite _spriteMusicOn;
    public Sprite _spriteMusicOff;

    /// <summary>
    /// Index = chapter of WorldStage.
    /// </summary>
    public Button[] _buttonChapters;

    public GameObject _objSelectStage;
    public GameObject _objStartButton;
    public GameObject _objStartAnim;
    public GameObject _objBlackFrame;

    void Start()
    {
        RefreshIndexView();
    }

    public void RefreshIndexView()
    {
        _buttonIsSound.image.sprite = CommonManager.m_AmbientSE.IsMute() ? _spriteSoundOff : _spriteSoundOn;
        _buttonIsMusic.image.sprite = CommonManager.m_AmbientBGM.IsMute() ? _spriteMusicOff : _spriteMusicOn;

        for (int i = 0; i < _buttonChapters.Length; i++)
        {
            _buttonChapters[i].interactable = SaveManager.IsUnLockChapter(GameDefinition.StoryStage.WorldStage, i);
        }
    }
}
