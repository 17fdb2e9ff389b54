/*
 * Draws the power-up screen from PowerUpController's active item list. Each slot shows a level, a
 * max marker and a sprite, and a detail area shows the title, info, cost, evolution progress and
 * upgrade button. Slot views are looked up again from the active page on each refresh, and slot i
 * is drawn from item i of the controller's list. The controller calls RefreshAll on page switches,
 * and calls ShinyItem then RefreshCurrentItemState after an upgrade.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PowerUpView : MonoBehaviour
{
    /// 타이틀, 설명, 버튼 텍스트
    public Text _textItemTitle;
    public Text _textItemInfo;
    public Text _textButtonText;
    public Text _textButtonTitle;

    public Text _textProgress1;
    public Text _textProgress2;
    public Text _textQuestion2;
    public Text _textQuestion3;
    public GameObject _evoProgressPanel;
    public GameObject _buyHineFrame;

    public Button _buttonUpgrage;
    public Button _buttonSwitch;

    public Sprite[] _spriteLevelUp;
    public Sprite[] _spriteUpgrage;
    public Color _colorLevelUp;
    public Color _colorUpgrage;

    //아이템 뷰
    public PowerUpItemView[] _powerItemView;

    public Image _imageLevel1;
    public Image _imageLevel2;
    public Image _imageLevel3;
    public Image _imageLevelProgress1;
    public Image _imageLevelProgress2;

    public PowerUpController _controller;

    public Sprite[] _skillSprites;

    /// <summary>
    /// The item last shown in the detail area; comparing against it tells whether the selection
    /// changed since the previous refresh.
    /// </summary>
    private IPowerUpItem _lockCurrentItem;

    public void InitPowerUpItemView()
    {
        RefreshAll();
    }

    public void RefreshAll()
    {
        /// 아이템의 현재가격, 이미지, 레벨, 버튼 상태를 갱신한다
        _powerItemView = _controller.CurrentPage.GetComponentsInChildren<PowerUpItemView>();
        // GetComponentsInChildren skips inactive objects by default, so only the slot views of the
        // currently active page are collected.
        for (int i = 0; i < _powerItemView.Length; i++)
        {
            RefreshItemStateByindex(i);
        }

        RefreshCurrentItemTitleAndInfo();
    }

    public void RefreshCurrentItemTitleAndInfo(bool isKeepInfo = false)
    {
        IPowerUpItem currentItem = MainManager._manager._powerUpController.GetCurrentPowerUpItem();

        bool isKeep = true;
        // This is a reference comparison, so the same item object counts as unchanged even after
        // its level changes.
        if (_lockCurrentItem != currentItem)
        {
            isKeep = false;
            _lockCurrentItem = currentItem;
        }

        //타이틀
        _textItemTitle.text = currentItem.GetItemName();

        //설명
        _textItemInfo.text = currentItem.GetItemInfo().Replace("\n", UnityMyMultiLanguage.MLManager.Texts.MAIN_LEVEL_CHARACTER_INFO_SPACE);

        //버튼 텍스트
        _textButtonText.text = (currentItem.IsMaxLevel()) ? string.Empty : "NEED\nEXP " + currentItem.GetItemLevelUpCost();
        // The cost label is hidden entirely at max level.
        _textButtonText.gameObject.SetActive(!currentItem.IsMaxLevel());

        // A new selection resets the area to the info text. Callers can pass isKeepInfo to keep
        // whatever the player toggled, as RefreshCurrentItemState does after an upgrade.
        if (!isKeepInfo && !isKeep)
        {
            _evoProgressPanel.SetActive(false);
            _textItemInfo.gameObject.SetActive(true);
        }

        // The switch between info and evolution progress is offered only for character items.
        _buttonSwitch.gameObject.SetActive(currentItem.GetIsCharacterItem());

        RefreshCharacterProgress(currentItem);

        string buttonTitle = string.Empty;
        Sprite spriteNormal = _spriteUpgrage[0];
        Sprite spritePress = _spriteUpgrage[1];
        Color buttonColor = _colorUpgrage;
        if (currentItem.IsEVOLevel())
        {
            spriteNormal = _spriteLevelUp[0];
            spritePress = _spriteLevelUp[1];
            buttonColor = _colorLevelUp;
        }

        SpriteState state;
        state = new SpriteState();
        // SpriteState is a struct, so it is copied out, changed and assigned back; editing the
        // returned copy alone would not change the button.
        state = _buttonUpgrage.spriteState;
        _buttonUpgrage.image.sprite = spriteNormal;
        state.pressedSprite = spritePress;
        _buttonUpgrage.spriteState = state;
        _textButtonText.color = buttonColor;
        // Colors are reset to their base values on every refresh before any graying, so repeated
        // refreshes do not darken them further.
        _buttonUpgrage.image.color = Color.white;

        int currentExp = SaveManager.GetExp();
        if (currentItem.GetItemLevelUpCost() > currentExp)
        {
            // When exp is short, multiplying by gray halves the red, green and blue of both the
            // label and the image and leaves alpha alone; white becomes mid gray.
            _textButtonText.color *= Color.gray;
            _buttonUpgrage.image.color *= Color.gray;
        }

        if (!currentItem.GetIsSpecialItem())
        {
            // Non-special items show MAX, EVO or LV UP, in that priority; special items get no
            // title and the button is hidden below.
            buttonTitle = (currentItem.IsMaxLevel()) ? "MAX" : ((currentItem.IsEVOLevel()) ? "EVO" : "LV UP");
        }
        else
        {
            buttonTitle = string.Empty;
        }

        // At max level the button stays visible but cannot be pressed.
        SetUpgradeButtonState(!currentItem.GetIsSpecialItem(), !currentItem.IsMaxLevel(), buttonTitle);
    }

    private void RefreshCharacterProgress(IPowerUpItem item)
    {
        _imageLevel1.sprite = item.GetSprite(1);
        _imageLevel2.sprite = item.GetSprite(2);
        _imageLevel3.sprite = item.GetSprite(3);

        int currentLevel = item.GetCurrentLevel();
        float max1 = item.GetCharacterMaxLevel(1);
        float max2 = item.GetCharacterMaxLevel(2);

        // max1 is a float, so this is float division. Image.fillAmount clamps to 0..1, so a level
        // past max1 simply shows a full first bar.
        _imageLevelProgress1.fillAmount = currentLevel / max1;
        // The second bar fills only once the first is full, over the span from max1 to max2; for
        // example, level 20 with max1 10 and max2 30 gives (20-10)/(30-10) = 0.5.
        _imageLevelProgress2.fillAmount = ((currentLevel / max1) >= 1.0f) ? ((currentLevel - max1) / (max2 - max1)) : 0.0f;

        _textProgress1.text = "LV " + max1;
        _textProgress2.text = "LV " + max2;

        // Stages not yet reached show a question mark and a black silhouette of their sprite.
        _textQuestion2.text = (currentLevel >= max1) ? " " : "?";
        _textQuestion3.text = (currentLevel >= max2) ? " " : "?";

        _imageLevel2.color = (currentLevel >= max1) ? Color.white : Color.black;
        _imageLevel3.color = (currentLevel >= max2) ? Color.white : Color.black;
    }
    private void SetUpgradeButtonState(bool isActive, bool isInteractable, string title)
    {
        _buttonUpgrage.gameObject.SetActive(isActive);
        _buttonUpgrage.interactable = isInteractable;

        _textButtonTitle.text = title;
    }

    public void RefreshCurrentItemState()
    {
        int index = MainManager._manager._powerUpController.GetCurrentIndex();
        RefreshItemStateByindex(index);
        RefreshCurrentItemTitleAndInfo(true);
    }

    public void ShinyItem()
    {
        int index = MainManager._manager._powerUpController.GetCurrentIndex();
        // This uses the view array from the last lookup, which reflects the active page.
        _powerItemView[index]._updateAnim.SetTrigger("LevelUp");
    }

    public void RefreshItemStateByindex(int index)
    {
        List<IPowerUpItem> powerUpItems = MainManager._manager._powerUpController.CurrentPowerUpItemViewDataList;
        // The views are looked up again here because this method is also called on its own after
        // an upgrade; index must be valid for both this array and the item list.
        _powerItemView = _controller.CurrentPage.GetComponentsInChildren<PowerUpItemView>();

        /// 레벨
        _powerItemView[index]._level.text = "LV" + powerUpItems[index].GetCurrentLevel();

        /// 가격
        if (powerUpItems[index].GetItemLevelUpCost() == 0)
        {
            // A level-up cost of zero is taken as max level.
            _powerItemView[index]._exp.text = "MAX";
        }
        else
        {
            _powerItemView[index]._exp.text = string.Empty;
        }

        /// CHARACTER image로딩
        Sprite sprite = powerUpItems[index].GetSprite(0);
        // A null sprite leaves the slot's previous image in place.
        if (sprite != null)
        {
            _powerItemView[index]._character.sprite = sprite;
        }
    }

    public void OnButtonInfoSwitch_Click()
    {
        // The two parts flip together. A selection change leaves them opposite, so only one is
        // visible at a time.
        _textItemInfo.gameObject.SetActive(!_textItemInfo.gameObject.activeSelf);
        _evoProgressPanel.SetActive(!_evoProgressPanel.activeSelf);
    }
}
