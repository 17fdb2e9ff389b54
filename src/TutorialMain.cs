/*
 * Runs a main-menu tutorial split into sections, with progress kept in the PlayerPrefs key
 * "TutorialIndex". Awake reads the saved section and calls the matching SetFrame methods, which
 * fill _levels with TutorialLevel steps; any other saved value writes -1 and removes the mask
 * canvas. Each step goes through TryAchieveTarget: wait its Delay, poll its Target until it
 * returns true, then ShowTutorial. The Target also aims UiTutorialMask at one of the
 * _buttonsSpecialAction objects. OnButtonOK_Click, also attached to the highlighted button when a
 * step has a SpecialAction, hides the panel and moves _counter on. After the last step,
 * FinishTutorial stores the next section index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialMain : MonoBehaviour {
    /// <summary>
    /// Hidden by SetFrameMain and after each step's target is met, so it covers the screen until
    /// the first step is ready.
    /// </summary>
    public GameObject _loadingMask;
    public Button _buttonOk;
    public GameObject _teamTutorialImage;
    /// <summary>
    /// The SetFrame methods index this array up to 10, so it needs at least eleven entries. Index 0
    /// is reused by almost every message step.
    /// </summary>
    public GameObject[] _buttonsSpecialAction;

    /// <summary>
    /// The object last passed to SetCurrentMaskButton. ShowTutorial rewires and shows it, and
    /// HideTutorial deactivates it.
    /// </summary>
    private GameObject _currentSpecialAction;
    public UiTutorialMask _mask;
    public GameObject _panelTutorial;
    public GameObject _panelTutoralMessageBox;
    public Text _textMessage;
    /// <summary>
    /// Holds only the current section's steps, added in Awake in the order they run.
    /// </summary>
    private List<TutorialLevel> _levels = new List<TutorialLevel>();
    /// <summary>
    /// Starts at -1 so the first TryNextTutorial moves it to step 0.
    /// </summary>
    private int _counter = -1;
    /// <summary>
    /// The section saved by FinishTutorial, normally the loaded section plus one.
    /// </summary>
    private int _nextSectionIndex;

    [Header("Buttons Hide Control")]
    public Button _buttonToMap;
    public Button _buttonToTeam;
    public Button _buttonToCustom;
    public Button _buttonToGacha;
    public Button _buttonToExp;
    public Button _buttonToItemShop;
    public Button _buttonToMoneyShop;
    //custom
    public Button _buttonItemUpgrade;
    public Button _buttonDrawGacha1;
    public Button _buttonBack;
    [Header("Other")]
    public Button _buttonBattleStart;
    public Text _textDragCharacter;

    private void Awake() {
        // A missing key reads as 0, the first section.
        int sectionIndex = PlayerPrefs.GetInt("TutorialIndex", 0);
        _nextSectionIndex = sectionIndex + 1;
        _textDragCharacter.text = UnityMyMultiLanguage.MLManager.Texts.TUTORIAL_MAIN_DRAG_CHARACTER;
        // 如果抽完新角色但沒抽券回來。
        if ( (sectionIndex == 4) && (SaveManager.GetGachaTicket() < 1) ) {
            sectionIndex = 3;
            _nextSectionIndex--;
            PlayerPrefs.SetInt("TutorialIndex", sectionIndex);
        }

        // Section 1 queues the shop steps and then the team steps in the same list.
        switch (sectionIndex) {
            case 0:
                SetFrameMain();
                break;
            case 1:
                SetFrameShop();
                SetFrameTeam();
                break;
            case 2:
                SetFramePowerUp();
                break;
            case 3:
                SetFrameMap();
                break;
            case 4:
                SetFrameGacha();
                break;
            // Any value outside 0 to 4 ends the tutorial for good, including the -1 written here
            // and the 5 that FinishTutorial saves after the gacha section. The mask canvas is
            // destroyed and no step starts.
            default:
                PlayerPrefs.SetInt("TutorialIndex", -1);
                Destroy(_mask._canvas.gameObject);
                return;
        }
        // Section 0 adds no steps, so this goes straight to FinishTutorial. That method turns
        // _nextSectionIndex 1 into 0 and saves 0 again.
        TryNextTutorial();
    }

    /// <summary>
    /// Disables every menu button that has a field here except the map button, and drops the
    /// loading mask at once because no step will do it.
    /// </summary>
    private void SetFrameMain() {
        _buttonToTeam.interactable = false;
        _buttonToCustom.interactable = false;
        _buttonToGacha.interactable = false;
        _buttonToExp.interactable = false;
        _buttonToItemShop.interactable = false;
        _buttonToMoneyShop.interactable = false;
        _loadingMask.SetActive(false);
    }

    private void SetFrameShop() {
        UnityMyMultiLanguage.MLTexts texts = UnityMyMultiLanguage.MLManager.Texts;
        // Steps built with a message and true show the message box and OK button. Steps with
        // string.Empty and false hide both, so the player must press the highlighted button.
        _levels.Add(new TutorialLevel(texts.TUTORIAL_MAIN_SHOP_OPEN, true,
                                new TutorialLevel.TutorialTarget(() => {
                                    SetCurrentMaskButton(_buttonsSpecialAction[0]);
                                    return true;
                                })));
    }

    private void SetFrameTeam() {
        UnityMyMultiLanguage.MLTexts texts = UnityMyMultiLanguage.MLManager.Texts;
        _levels.Add(new TutorialLevel(texts.TUTORIAL_MAIN_TEAM_TIP, true,
                                new TutorialLevel.TutorialTarget(() => {
                                    SetCurrentMaskButton(_buttonsSpecialAction[0]);
                                    return true;
                                })));
        // The second delegate is added to the highlighted button by ShowTutorial and runs before
        // OnButtonOK_Click moves to the next step.
        _levels.Add(new TutorialLevel(string.Empty, false,
                                new TutorialLevel.TutorialTarget(() => {
                                    SetCurrentMaskButton(_buttonsSpecialAction[7]);
                                    return true;
                                }), () => {
                                    // Opens the team view and lays the team image over it. The
                                    // next step hides the image and scrolls the team pages to
                                    // index 1.
                                    MainManager._manager._mainController.OnButtonTeam_Click();
                                    _teamTutorialImage.SetActive(true);
                                }));
        _levels.Add(new TutorialLevel(string.Empty, false,
                               new TutorialLevel.TutorialTarget(() => {
                                   SetCurrentMaskButton(_buttonsSpecialAction[8]);
                                   return true;
                               }), () => {
                                   _teamTutorialImage.SetActive(false);
                                   MainManager._manager._teamView.horizontalScrollController.ChangePageByIndex(1);
                               }));
    }

    private void SetFramePowerUp() {
        UnityMyMultiLanguage.MLTexts texts = UnityMyMultiLanguage.MLManager.Texts;
        _levels.Add(new TutorialLevel(texts.TUTORIAL_MAIN_TO_CUSTOM, true,
                               new TutorialLevel.TutorialTarget(() => {
                                   SetCurrentMaskButton(_buttonsSpecialAction[0]);
                                   return true;
                               })));
        _levels.Add(new TutorialLevel(string.Empty, false,
                                new TutorialLevel.TutorialTarget(() => {
                                    SetCurrentMaskButton(_buttonsSpecialAction[1]);
                                    return true;
                                }), () => {
                                    _buttonToCustom.onClick.Invoke();
                                }));
        _levels.Add(new TutorialLevel(string.Empty, false,
                                new TutorialLevel.TutorialTarget(() => {
                                    // Scrolls the custom page list back to index 0 before
                                    // highlighting. Because the target returns true on the first
                                    // check, this runs once.
                                    MainManager._manager._powerUpController._page1._scrollController.ChangePageByIndex(0);
                                    SetCurrentMaskButton(_buttonsSpecialAction[2]);
                                    return true;
                                }), () => {
                                    // This step's click only plays the confirm sound before the
                                    // tutorial advances.
                                    CommonManager.m_AmbientSE.PlaySEAudio(AmbientSE.SE_AudioClip.ButtonYes);
                                }));
        _levels.Add(new TutorialLevel(string.Empty, false,
                                new TutorialLevel.TutorialTarget(() => {
                                    SetCurrentMaskButton(_buttonsSpecialAction[3]);
                                    return true;
                                }), () => {
                                    _buttonItemUpgrade.onClick.Invoke();
                                }));
        _levels.Add(new TutorialLevel(string.Empty, false,
                                new TutorialLevel.TutorialTarget(() => {
                                    SetCurrentMaskButton(_buttonsSpecialAction[4]);
                                    return true;
                                }), () => {
                                    _buttonBack.onClick.Invoke();
                                }));
    }

    private void SetFrameMap() {
        UnityMyMultiLanguage.MLTexts texts = UnityMyMultiLanguage.MLManager.Texts;
        _levels.Add(new TutorialLevel(string.Empty, false,
                                new TutorialLevel.TutorialTarget(() => {
                                    // As the map section begins, the target sets the count of each
                                    // of three battle items to 1 before the map button is
                                    // highlighted.
                                    SetCurrentMaskButton(_buttonsSpecialAction[5]);
                                    // AddBonus
                                    SaveManager.SetItemCount(GameDefinition.ItemKey.SPEED_UP, 1);
                                    SaveManager.SetItemCount(GameDefinition.ItemKey.BATTLE_MONEY_MAX, 1);
                                    SaveManager.SetItemCount(GameDefinition.ItemKey.BATTLE_FINISH_EXP_UP, 1);
                                    return true;
                                }), () => {
                                    _buttonToMap.onClick.Invoke();
                                }));

        _levels.Add(new TutorialLevel(texts.TUTORIAL_MAIN_STAGE_AND_POWER_TIP, true,
                                new TutorialLevel.TutorialTarget(() => {
                                    SetCurrentMaskButton(_buttonsSpecialAction[0]);
                                    // Unlike most targets, this one keeps returning false until
                                    // the map view is active. The message therefore waits for the
                                    // view opened by the previous step.
                                    return MainManager._manager._mapView.gameObject.activeInHierarchy;
                                })));

        _levels.Add(new TutorialLevel(texts.TUTORIAL_MAIN_ALLOW_USE_ITEMS, true,
                                new TutorialLevel.TutorialTarget(() => {
                                    SetCurrentMaskButton(_buttonsSpecialAction[0]);
                                    return true;
                                })));

        _levels.Add(new TutorialLevel(string.Empty, false,
                                new TutorialLevel.TutorialTarget(() => {
                                    // Moves the tagged battle button and item group under this
                                    // object. The battle start button stays disabled until an item
                                    // button click finds that SaveManager reports an item in use.
                                    // This step has no OK and no SpecialAction, so the
                                    // TryNextTutorial listener on _buttonBattleStart is what
                                    // advances it, and then FinishTutorial runs.
                                    SetCurrentMaskButton(_buttonsSpecialAction[6]);
                                    // move button and item group
                                    GameObject battleButton = GameObject.FindWithTag("ButtonBattleStart");
                                    GameObject itemGroup = GameObject.FindWithTag("ItemsGroup");
                                    battleButton.transform.SetParent(transform);
                                    itemGroup.transform.SetParent(transform);
                                    Button[] itembuttons = itemGroup.GetComponentsInChildren<Button>();
                                    foreach (Button itembtn in itembuttons) {
                                        itembtn.onClick.AddListener(() => {
                                            _buttonBattleStart.interactable = SaveManager.IsAnyBattleItemUsing();
                                        });
                                    }

                                    _buttonBattleStart.interactable = false;
                                    _buttonBattleStart.onClick.AddListener(TryNextTutorial);

                                    return true;
                                })));
    }

    private void SetFrameGacha() {
        UnityMyMultiLanguage.MLTexts texts = UnityMyMultiLanguage.MLManager.Texts;
        _levels.Add(new TutorialLevel(texts.TUTORIAL_MAIN_GACHA_TIP, true,
                                new TutorialLevel.TutorialTarget(() => {
                                    SetCurrentMaskButton(_buttonsSpecialAction[0]);
                                    return true;
                                })));
        _levels.Add(new TutorialLevel(string.Empty, false,
                                new TutorialLevel.TutorialTarget(() => {
                                    SetCurrentMaskButton(_buttonsSpecialAction[9]);
                                    return true;
                                }), () => {
                                    _buttonToGacha.onClick.Invoke();
                                }));
        _levels.Add(new TutorialLevel(texts.TUTORIAL_MAIN_GACHA_TIP2, true,
                                new TutorialLevel.TutorialTarget(() => {
                                    SetCurrentMaskButton(_buttonsSpecialAction[0]);
                                    return true;
                                })));
        _levels.Add(new TutorialLevel(string.Empty, false,
                                new TutorialLevel.TutorialTarget(() => {
                                    SetCurrentMaskButton(_buttonsSpecialAction[10]);
                                    return true;
                                }), () => {
                                    _buttonDrawGacha1.onClick.Invoke();
                                }));
        _levels.Add(new TutorialLevel(texts.TUTORIAL_MAIN_GACHA_TIP3, true,
                                new TutorialLevel.TutorialTarget(() => {
                                    SetCurrentMaskButton(_buttonsSpecialAction[0]);
                                    // Waits until the gacha controller's _animState is false
                                    // before the last tip appears.
                                    return (!MainManager._manager._gachaController._animState);
                                }), () => {
                                    // This message step also has a SpecialAction, so clicking the
                                    // highlighted object sends the tutorial-end events to
                                    // AppsFlyer and Google Analytics before advancing.
                                    AppsFlyerManager.LogTutorialEndEvent();
                                    GoogleAnalyticsV4.instance.LogEvent("Tutorial End", "Tutorial End", "Tutorial End", 1);
                                }));
    }

    /// <summary>
    /// Clears the previous highlight first; the next step's target sets a new one once its delay
    /// has passed.
    /// </summary>
    private void TryNextTutorial() {
        _mask.ResetArea();
        _counter++;
        if (_counter < _levels.Count) {
            StartCoroutine(TryAchieveTarget(_levels[_counter].Target, _levels[_counter].Delay));
        }
        else {
            FinishTutorial();
        }
    }

    public void OnButtonOK_Click() {
        // Hiding must come before advancing, because HideTutorial deactivates
        // _currentSpecialAction, which the next step's target replaces.
        HideTutorial();
        TryNextTutorial();
    }

    private void SetCurrentMaskButton(GameObject buttonMask) {
        _mask.SetRefArea(buttonMask);
        _currentSpecialAction = buttonMask;
    }

    private void ShowTutorial() {
        if (_levels[_counter].LevelTextMessage == string.Empty) {
            _panelTutoralMessageBox.SetActive(false);
        }
        else {
            _textMessage.text = _levels[_counter].LevelTextMessage;
            _panelTutoralMessageBox.SetActive(true);
        }
        _panelTutorial.SetActive(true);
        _buttonOk.gameObject.SetActive(_levels[_counter].IsShowOk);

        // _currentSpecialAction must carry a Button. RemoveAllListeners drops runtime listeners
        // left by earlier steps that reused the same object, such as index 0, so actions don't
        // pile up. It does not remove persistent listeners set in the Inspector.
        Button thisBtn = _currentSpecialAction.GetComponent<Button>();
        thisBtn.onClick.RemoveAllListeners();
        if (_levels[_counter].SpecialAction != null) {
            thisBtn.onClick.AddListener(_levels[_counter].SpecialAction);
            thisBtn.onClick.AddListener(OnButtonOK_Click);
        }
        thisBtn.gameObject.SetActive(true);
    }

    private void HideTutorial() {
        _panelTutorial.SetActive(false);
        _currentSpecialAction.SetActive(false);
    }

    private void FinishTutorial() {
        print("Finish Tutorial !");
        // Finishing section 0 saves 0 rather than 1. Other sections save loaded plus one: section
        // 2 saves 3, and section 4 saves 5, which Awake treats as finished.
        if (_nextSectionIndex == 1) {
            _nextSectionIndex = 0;
        }
        PlayerPrefs.SetInt("TutorialIndex", _nextSectionIndex);
    }

    private IEnumerator TryAchieveTarget(TutorialLevel.TutorialTarget target, float delay) {
        // WaitUntil checks the target once per frame. A target that returns false keeps running
        // its side effects, such as setting the mask area, on every check.
        yield return new WaitForSeconds(delay);
        yield return new WaitUntil(() => {
            return target();
        });
        ShowTutorial();
        _loadingMask.SetActive(false);
    }
}
