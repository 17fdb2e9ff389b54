/*
 * Runs one battle scene as a singleton MonoBehaviour. Awake builds the character and stage systems
 * from saved upgrade levels and the stage data, sizes the camera to the screen, and waits for the
 * black mask callback before entering Battle. Each frame, Update calls whichever per-state
 * delegate ChangeState last installed, so battle ticking, the end-of-game camera zoom and paused
 * shadow updates never run at the same time. During battle it accrues in-battle money, charges the
 * special attack, and runs a touch coroutine for pinch zoom, horizontal panning and swipe group
 * changes. GameOver records rewards and progress through SaveManager and switches to End, and
 * GameContinue restores the field and returns to Battle.
 */
using DG.Tweening;
using GoogleMobileAds.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public BlackMaskController _blackMaskController;
    [Header("Game Setting")]
    public AnimationCurve m_KickBackAnimationCurve;
    public float m_CharacterPositionHeightLimit;     //캐릭터 소환 높이 제한. 카메라 너무 줌인된 상태에서 늘어나면 보기가 어려움
    public float m_CharacterSpawnOffset = 0.01f;     //캐릭터 소환 x간격 (0일 경우 안겹침 휠체어 제외)

    [Header("Scene Object")]
    public SpecialAttack m_SpecialAttack;
    public GodAttack m_GodAttack;

    public Tower m_PlayerTower;
    public Tower m_EnemyTower;

    public Transform m_CharacterContent;
    public Transform m_CharacterShadowContent;

    public GameObject m_AttackEffect;

    public Animator m_BossEffect;

    public SpriteRenderer m_Background;
    private Camera m_MainCamera;
    public Transform m_CameraBasePos;

    [Header("UI Manager")]
    public GameTeamUI m_GameTeamUI;
    public GameInfoUI m_GameInfoUI;
    public GamePauseUI m_GamePauseUI;
    public GameGodUI m_GameGodUI;
    public GameBattleItemUI m_GameBattleItemUI;

    [Header("GestureRecognitionModule")]
    public GestureRecognitionModule GRModule;

    [Header("Tutorial")]
    public TutorialBattle m_TutorialUI;

    /// <summary>
    /// Starts as 9/16 and is replaced in Initialize by height divided by the effective width, so
    /// from then on it is never below 0.5625. Camera size and pan limits multiply or divide by it.
    /// </summary>
    private float m_ScreenRate = 0.5625f;  //9 / 16
    private float m_CameraBleedSize = 1.5f;     //카메라 연출용. MaxSize에 넉넉하게 더해주는 값

    private CharacterSystem m_CharacterSystem;
    private StageSystem m_StageSystem;
    #region InitGameSetting
    /// <summary>
    /// Default only. InitGameSetting replaces it with the castle upgrade's max HP before
    /// SetTowerPos hands it to the player tower.
    /// </summary>
    private int m_PlayerTowerHP = 1000;
    private float m_EndDelayTime = 2f;
    private float m_MoneyIncrease = 0.8f;   //증가량
    private float m_MoneyIncreaseBattle = 1f;   //배틀아이템 돈버는 능력 증가로 인함
    private float m_EnemyMoneyIncreaseRate = 1.2f;  //적 처치시 재화 상승비율
    private float m_BattleExpRate = 1;   //전투 경험치 상승비율
    private int m_ChargeLevelMax = 10;
    #endregion
    /// <summary>
    /// Seconds per charge level, not for the full bar, because InitGameSetting divides the total
    /// charge time by m_ChargeLevelMax.
    /// </summary>
    private float m_ChargeTime = 6;
    private int m_SpecialAttackValue = 100;
    private float m_SpecialRange = 5;
    /// <summary>
    /// Overwritten in SetTowerPos from the stage. The player tower is initialized at +distance and
    /// the enemy tower at -distance on x.
    /// </summary>
    private float m_TowerDistance = 7;  //타워 사이 거리. 소환 지점으로 이용함
    /// <summary>
    /// Recomputed in SetTowerPos as -distance - 1, which gives -8 for the default distance of 7.
    /// </summary>
    private float m_AfterTownPosX = -8;  //타운 철거
    private float m_CameraMinSize = 2.6f;
    private float m_PlayerTickBackTime = 0.5f;
    /// <summary>
    /// Lets an up/down swipe change the team group only once per touch. It is cleared after
    /// ChangeGroup and set again in OnTouchEnd.
    /// </summary>
    private bool _isCanChangeGroup = true;

    [Header("Game Setting")]
    private const int m_BaseWidth = 1920;
    private const int m_BaseHeight = 1080;

    /// <summary>
    /// Gesture distance a move must exceed before it locks into horizontal panning or a vertical
    /// group change.
    /// </summary>
    private const float m_ChangeZoomLimit = 50;
    private const float m_ChangeGroupLimit = 200;

    private BattleState m_BattleState;
    /// <summary>
    /// Per-state tick called from Update. ChangeState swaps it among BattleUpdate, EndUpdate and
    /// PauseUpdate, and StartUpdate keeps Update harmless until StartGame runs.
    /// </summary>
    private UnityAction m_Update;

    private MapSelectNode mapSelectNode;
    /// <summary>
    /// Created once in Initialize and reused. Because the same enumerator object is passed to
    /// StartCoroutine after a pause, it resumes inside its loop instead of starting fresh, so its
    /// event handlers are added only on the first run.
    /// </summary>
    IEnumerator m_Touch;

    private int stageIndex;
    private float m_TempZoomInX;
    private bool m_IsPlayerWin;
    private float m_PlayingTime;
    private float m_EndDelayTimeCurrent;
    private bool m_IsEnd;
    private int m_ClearExp;
    private Dictionary<int, BattleMoneyAttr> m_BattleMoneyAttr;
    private BattleMoneyAttr m_BattleMoneyAttrCurrent;
    private float m_Money;
    private int m_ChargeLevelCurrent;
    private float m_ChargeTimeCurrent;
    private float m_ColdDownReduce;
    private float m_CameraMaxSize;
    private float m_CameraMinHeight;
    private float m_CameraMaxHeight;
    public float m_CameraHeightOffset;
    /// <summary>
    /// Largest distance the camera's x may move from center, recalculated whenever zoom changes.
    /// Zero or negative means the whole field already fits in view.
    /// </summary>
    private float m_CameraPosLimit;
    private float m_GameOverCameraMoveTimer;
    private bool m_FixedCameraCenter;
    private bool m_IsSpeedUp;
    /// <summary>
    /// Holds the speed-up choice across GameOver, which forces normal speed, so that GameContinue
    /// can restore it.
    /// </summary>
    private bool m_IsSpeedUpTemp;
    private bool m_IsBossShowBGM;
    private bool m_IsExpUp;
    private const float NORMAL_SPEED = 1f;
    private const float UPPER_SPEED = 2f;
    private const float NORMAL_EXP = 1f;
    private const float UPPER_EXP = 1.5f;
    private bool m_IsGodState;

    void Awake()
    {
        // Set before Initialize because the god UI is initialized with Instance rather than this.
        Instance = this;
        Input.multiTouchEnabled = true;
        Initialize();

        // Battle begins only when the mask controller invokes this callback. Until then m_Update
        // stays on the empty StartUpdate.
        _blackMaskController._callback = () =>
        {
            StartGame();
        };

        _blackMaskController.HideBlackMask();
    }
    void Update()
    {
        // Has no null check, so Initialize must assign m_Update, and Awake runs it before the
        // first Update.
        m_Update();
    }

    #region BattleSate
    private void StartUpdate()
    {
    }

    private void BattleUpdate()
    {
        // Money and charge advance with scaled time, so 2x speed doubles them. Playing time below
        // uses unscaled time and counts real seconds.
        MoneyIncrease();
        Charging();
        m_PlayingTime += Time.unscaledDeltaTime;
        m_CharacterSystem.Update();
        m_StageSystem.Update();
        m_SpecialAttack.SpecialAttackUpdate();
        m_GameTeamUI.UIUpdate();
        m_GameInfoUI.UIUpdate();
    }

    private void EndUpdate()
    {
        m_CharacterSystem.Update();
        m_SpecialAttack.SpecialAttackUpdate();
        if (!m_IsEnd)
        {
            // This timer uses scaled time, but GameOver has already reset the scale to normal
            // before End, so the delay runs at normal speed.
            m_EndDelayTimeCurrent += Time.deltaTime;    //유닛들에게 비전투상태 시간을 주기 위해
            m_GameInfoUI.m_CharacterLimitText.gameObject.SetActive(false);
            SetCameraZoom(m_IsPlayerWin);

            // Once the delay passes, m_IsEnd stops the zoom and opens the result UI only once.
            // GameContinue clears the flag.
            if (m_EndDelayTimeCurrent >= m_EndDelayTime)
            {
                m_IsEnd = true;
                m_GameOverCameraMoveTimer = 0.0f;
                m_GameInfoUI.GameOver(m_IsPlayerWin);
            }
        }
    }

    /// <summary>
    /// Zooms toward the enemy tower on a win and the player tower on a loss, aiming one unit above
    /// it at size 1.8. The lerp factor is the accumulated timer, so after one second it reaches 1
    /// and the camera sits exactly on the target. Before that, each frame closes part of the
    /// remaining gap.
    /// </summary>
    private void SetCameraZoom(bool isWin)
    {
        Vector3 center = isWin ? m_EnemyTower.transform.position : m_PlayerTower.transform.position;

        // Keeps the camera's depth from the base transform, so only x and y follow the tower.
        center.z = m_CameraBasePos.position.z;

        m_GameOverCameraMoveTimer += Time.deltaTime;
        m_MainCamera.transform.localPosition = Vector3.Lerp(m_MainCamera.transform.localPosition, center + Vector3.up, m_GameOverCameraMoveTimer / 1.0f);
        m_MainCamera.orthographicSize = Mathf.Lerp(m_MainCamera.orthographicSize, 1.8f, m_GameOverCameraMoveTimer / 1.0f);
        m_CameraBasePos.localPosition = Vector3.Lerp(m_CameraBasePos.localPosition, new Vector3(0, 0, -10), m_GameOverCameraMoveTimer / 1.0f);
    }

    private void PauseUpdate()
    {
        m_CharacterSystem.UpdateShadowPos();
    }

    #endregion

    #region Initialize
    public static GameManager Instance
    {
        get;
        private set;
    }

    /// <summary>
    /// The order matters. InitGameSetting loads the stage node and tower HP that SetTowerPos and
    /// the background need. SetTowerPos sets the tower distance that camera sizing reads.
    /// SetInitCameraPos decides m_FixedCameraCenter before the touch routine is chosen.
    /// </summary>
    private void Initialize()
    {
        m_Update = StartUpdate;
        InitGameSetting();

        m_MainCamera = Camera.main;

        FactoryManager.ReleaseCharacterFactory();
        m_CharacterSystem = new CharacterSystem(this);
        m_StageSystem = new StageSystem(this);
        SetTowerPos();
        m_GameTeamUI.Initialze(this);
        m_GameInfoUI.Initialze(this);
        m_GamePauseUI.Initialze(this);
        m_GameBattleItemUI.Initialze(this);
        m_GameGodUI.Initialze(Instance);
        m_SpecialAttack.Initialize(this);
        m_GodAttack.Initialize(this);

        m_Background.sprite = FactoryManager.GetAssetFactory().LoadSprite(mapSelectNode.m_StageBackground);

        // This is height / width, compared against 9/16 = 0.5625.
        var screenRate = (float)Screen.height / Screen.width;
        var screenHeight = (float)Screen.height;
        var screenWidthScale = (float)Screen.width;

        if (screenRate <= m_ScreenRate)
        {//폭이 커서 잘림
            screenWidthScale = (screenHeight / 9) * 16;   //이에 대한 비율 변경
        }

        // For a 2400x1080 screen, the rate 0.45 is at most 0.5625, so the width is treated as
        // 1080/9*16 = 1920 and m_ScreenRate becomes exactly 0.5625. A 1024x768 screen keeps its
        // own width and gives 0.75.
        m_ScreenRate = screenHeight / screenWidthScale;

        SetCameraMaxSize();
        m_GameGodUI.SetGodPosition();
        SetInitCameraPos();

        if (m_FixedCameraCenter)
        {
            m_Touch = FixedTouchControl();
        }
        else
        {
            m_Touch = TouchControl();
        }
    }

    /// <summary>
    /// Turns saved building levels into battle numbers through the attribute factory. The money
    /// table is keyed by money level and starts at level 1, or at level 8 when the max-money battle
    /// item is in use.
    /// </summary>
    private void InitGameSetting()
    {
        var attrFactory = FactoryManager.GetAttrFactory();
        m_BattleMoneyAttr = attrFactory.GetBattleMoneyAttr(SaveManager.GetSkillLevel(BUILDING_TYPE.POLICE));
        m_BattleMoneyAttrCurrent = m_BattleMoneyAttr[1];

        if (SaveManager.GetBattleItemUsing(GameDefinition.ItemKey.BATTLE_MONEY_MAX))
            m_BattleMoneyAttrCurrent = m_BattleMoneyAttr[8];

        if (SaveManager.GetBattleItemUsing(GameDefinition.ItemKey.BATTLE_FINISH_EXP_UP)) m_IsExpUp = true;

        SetBattleMoneyIncrease();
        m_PlayerTowerHP = attrFactory.GetBattleCastleAttr(SaveManager.GetSkillLevel(BUILDING_TYPE.CASTLE)).GetMaxHP();
        var chargeAttrCurrent = attrFactory.GetSpecialChargeAttr(SaveManager.GetSkillLevel(BUILDING_TYPE.HOWITZER));
        var attackAttrCurrent = attrFactory.GetSpecialAttackAttr(SaveManager.GetSkillLevel(BUILDING_TYPE.HOWITZER_IMPROVE_1));
        var rangeAttrCurrent = attrFactory.GetSpecialRangeAttr(SaveManager.GetSkillLevel(BUILDING_TYPE.HOWITZER_IMPROVE_2));
        // For example, a total of 60 seconds plus 0 extra gives 6 seconds per level, so the bar
        // fills after 60 seconds of battle.
        m_ChargeTime = (chargeAttrCurrent.GetTotalTime() + attackAttrCurrent.GetPlusTime()) / m_ChargeLevelMax;
        m_SpecialAttackValue = attackAttrCurrent.GetAttack();

        m_ColdDownReduce = attrFactory.GetCharacterCreateReduceAttr(SaveManager.GetSkillLevel(BUILDING_TYPE.ACADEMY)).GetReduceTime();

        m_EnemyMoneyIncreaseRate = attrFactory.GetEnemyMoneyRateAttr(SaveManager.GetSkillLevel(BUILDING_TYPE.DIYPLOMAT_IMPROVE_2)).GetMoneyRate();
        // Base money per second: skill level 0 gives 0.15*30 = 4.5 and level 2 gives 0.35*30 =
        // 10.5, before the money-level multiplier is applied.
        m_MoneyIncrease = (0.15f + SaveManager.GetSkillLevel(BUILDING_TYPE.DIYPLOMAT_IMPROVE_1) * 0.1f) * 30;

        m_BattleExpRate = attrFactory.GetBattleExpRateAttr(SaveManager.GetSkillLevel(BUILDING_TYPE.HOSPITAL)).GetExpRate();
        m_SpecialRange = rangeAttrCurrent.GetRange();

        stageIndex = SaveManager.GetCurrentMapRecode();

        string storyName = SaveManager.GetCurrentStoryName();
        string chapter = SaveManager.GetCurrentChapter().ToString();
        
        // Picks this stage's node by index from the map data of the current story and chapter.
        mapSelectNode = FactoryManager.GetAssetFactory().LoadMapSelectData(storyName, chapter, "MapBase").mapSelectNodeGroup[stageIndex];
        // The exp rate is applied in GetGameClearExp.
        m_ClearExp = mapSelectNode.m_ClearExp;
    }

    private void SetBattleMoneyIncrease() {
        // Money level 1 gives 1.0 and level 8 gives 1.7. MoneyIncrease multiplies the per-second
        // income by this value.
        m_MoneyIncreaseBattle = 1 + ((m_BattleMoneyAttrCurrent.GetLevel() - 1) * 0.1f);
    }

    /// <summary>
    /// GameOver runs this after CheckGetCharacter, because that method reads whether the stage was
    /// already cleared before this one marks it.
    /// </summary>
    private void SaveGameClearData() {
        var stageCurrentMax = SaveManager.GetStageCurrentMax();
        var stageFinishMax = SaveManager.GetCurrentStageFinalMax();

        AppsFlyerManager.LogStageEvent("StageLevel", stageIndex.ToString());
        GoogleAnalyticsV4.instance.LogEvent("StageLevel" + stageIndex.ToString(), "RecodeLevel", "", 0);
        
        // Progress advances by one only on the first clear of a stage, and only while the recorded
        // max differs from the final stage max. Replays still grant exp below.
        if (!SaveManager.IsCurrentStageClear(stageIndex) && stageCurrentMax != stageFinishMax)
        {//최대 Stage를 클리어하지 않았을 때 최대 Stage를 순서대로 증가시켜준다

            SaveManager.SetStageCurrentMax(stageCurrentMax + 1);
            SaveManager.SetCurrentMapRecode(stageIndex + 1);
        }
        

        SaveManager.IncreaseExp(GetGameClearExp());
        SaveManager.SetCurrentStageClear(stageIndex);       //현재 스테이지 클리어 표시

        SaveManager.SaveData();

    }
    #endregion

    #region 필살기 함수
    /// <summary>
    /// Fires the cannon, then empties the charge bar so Charging starts again from level 0.
    /// </summary>
    public void SpecialAttack()
    {
        m_SpecialAttack.Shoot();
        m_GameInfoUI.m_LaserShootAnimator.SetBool("IsCanShoot", false);
        CommonManager.m_AmbientSE.PlaySEAudio(AmbientSE.SE_AudioClip.SpecialAttackFire, m_GameInfoUI.m_playerCastleGunAudioSource);
        ResetCharge();
    }
    public void SpecialAttackPosition(Vector3 position, float range)
    {//Special Attack 
        m_CharacterSystem.SpecialAttack(position, range, m_SpecialAttackValue);
    }

    public void ResetSpecialAttack()
    {
        m_CharacterSystem.ResetSpecialAttack();
    }
    #endregion

    #region 칡도사 필살기
    /// <summary>
    /// m_IsGodState also stops OnApplicationPause from opening the pause menu over the god panel.
    /// </summary>
    public void OpenGodPanel()
    {
        m_IsGodState = true;
        ChangeState(BattleState.Pause);
    }
    public void GodResume()
    {
        m_IsGodState = false;
        ChangeState(BattleState.Battle);
    }

    /// <summary>
    /// Three times the special attack value, so 100 gives 300.
    /// </summary>
    public int GodAngerAttack()
    {
        return m_SpecialAttackValue * 3;
    }
    #endregion

    #region 효근 필살기
    public void BabyBoomersTimer()
    {
        m_GameInfoUI.SetGodTimer(60f);
    }
    /// <summary>
    /// True while the 60 second timer started by BabyBoomersTimer is still running.
    /// </summary>
    public bool CheckBabyBoomers()
    {
        return (m_GameInfoUI.GetGodTime() > 0);
    }
    #endregion

    #region Get
    public float GetColdDownReduce()
    {
        return m_ColdDownReduce;
    }
    public float GetPlayingTime()
    {
        return m_PlayingTime;
    }
    public bool GetPlayerCountLimit()
    {
        return m_CharacterSystem.GetPlayerCountLimit();
    }
    public bool GetEnemyCountLimit()
    {
        return m_CharacterSystem.GetEnemyCountLimit();
    }

    public void AddPlayerKilledCount()
    {//적 처치
        m_StageSystem.AddPlayerKilledCount();
    }
    public void AddEnemyKilledCount()
    {//아군 처치
        m_StageSystem.AddEnemyKilledCount();
    }

    public bool GetSpecialAttackReady()
    {
        return m_GameInfoUI.GetSpecialAttackReady();
    }
    public float GetSpecialAttackRange()
    {
        return m_SpecialRange;
    }

    public int GetPlayerTowerHP()
    {
        return m_PlayerTower.GetCurrentHP();
    }

    public int GetPlayerTowerMaxHP()
    {
        return m_PlayerTowerHP;
    }

    public int GetEnemyTowerHP()
    {
        return m_EnemyTower.GetCurrentHP();
    }

    public float GetCameraMaxSize()
    {
        return m_CameraMaxSize;
    }

    public int GetGameClearExp()
    {
        // For example, clear exp 100 at rate 1.2 becomes 120, then 180 with the exp item.
        return (int)((m_ClearExp * m_BattleExpRate) * (m_IsExpUp ? UPPER_EXP : NORMAL_EXP));
    }

    public int GetStageIndex()
    {
        return stageIndex;
    }

    public MapSelectNode GetMapSelectNode()
    {
        return mapSelectNode;
    }

    public bool GetIsEnd()
    {
        return m_BattleState == BattleState.End;
    }

    /// <summary>
    /// Reports a win only once the state is End, so it stays false during battle and pause.
    /// </summary>
    public bool GetIsPlayerWin()
    {
        return GetIsEnd() && m_IsPlayerWin;
    }
    #endregion

    #region 생성
    /// <summary>
    /// Places a new unit just behind its own tower: the player at tower x minus
    /// m_CharacterSpawnOffset, and the enemy at tower x plus it. Both y and z get the same random
    /// value in [0, m_CharacterPositionHeightLimit).
    /// </summary>
    private Vector3 GetCharacterSpwanPosition(bool isPlayer)
    {//겹치지 않게 위치시켜줌
        // Seeds each call from a new Guid hash, so every call gets its own seed.
        System.Random random = new System.Random(Guid.NewGuid().GetHashCode());
        var randomHeight = (float)(random.NextDouble() * m_CharacterPositionHeightLimit);

        if (isPlayer)
        {
            return new Vector3(m_PlayerTower.GetPositionX() - m_CharacterSpawnOffset, randomHeight, randomHeight);
        }
        else
        {
            return new Vector3(m_EnemyTower.GetPositionX() + m_CharacterSpawnOffset, randomHeight, randomHeight);
        }
    }
    #endregion

    #region Touch관련
    private Vector2 m_screenPos;
    private Vector2 m_screenPos2;

    [HeaderAttribute("Game Setting")]
    public float _testLimit;

    private float _regCameraLocalX;
    private float _regOrthographicSize;

    private bool _isLeftRightActive;
    private bool _isUpDownActive;
    private bool _isScaleActive;

    /// <summary>
    /// Records the zoom and x at touch start. Pinch and pan are applied relative to these values,
    /// not to the previous frame.
    /// </summary>
    private void OnTouchStart()
    {
        _regOrthographicSize = m_MainCamera.orthographicSize;
        _regCameraLocalX = m_MainCamera.transform.localPosition.x;
    }

    /// <summary>
    /// Clears the gesture locks, so the next touch must pass the thresholds again.
    /// </summary>
    private void OnTouchEnd()
    {
        _isCanChangeGroup = true;
        _isLeftRightActive = false;
        _isUpDownActive = false;
        _isScaleActive = false;
    }

    /// <summary>
    /// Maps zoom linearly to camera height: min size gives m_CameraMinHeight and max size gives
    /// m_CameraMaxHeight. With max 4.78 and min 2.6, heights run from 0.52 to about 1.59, plus
    /// m_CameraHeightOffset. The near-equal branch avoids dividing by a tiny range.
    /// </summary>
    private void SetCameraHeight(float currentCameraSize)
    {
        float cameraHeight = 0.0f;
        if (Math.Abs(m_CameraMaxSize - m_CameraMinSize) < 0.1f)
        {
            cameraHeight = m_CameraMinHeight;
        }
        else
        {
            cameraHeight = ((currentCameraSize - m_CameraMinSize) / ((m_CameraMaxSize - m_CameraMinSize))) * (m_CameraMaxHeight - m_CameraMinHeight) + m_CameraMinHeight;
        }

        m_CameraBasePos.localPosition = new Vector3(0, cameraHeight + m_CameraHeightOffset, -10.0f);
    }

    /// <summary>
    /// Loops for as long as it runs. A gesture must first cross a threshold, a scale outside 0.8 to
    /// 1.2 or a move distance over m_ChangeZoomLimit. It then stays locked to that kind for the
    /// rest of the touch, until OnTouchEnd.
    /// </summary>
    private IEnumerator TouchControl()
    {
        GRModule.EventOnTouchBegin += OnTouchStart;
        GRModule.EventOnTouchEnd += OnTouchEnd;

        while (true)
        {
            if (GRModule.CurrentGestureType == GestureRecognitionModule.GestureType.Scale)
            {
                var distanceScale = GRModule.CurrentCategoryValue;

                if (_isScaleActive)
                {
                    // Size follows the pinch factor times the size at touch start, so 3 * 1.5 =
                    // 4.5, then is clamped to the allowed range.
                    m_MainCamera.orthographicSize = _regOrthographicSize * distanceScale;
                    m_MainCamera.orthographicSize = Mathf.Clamp(m_MainCamera.orthographicSize, m_CameraMinSize, m_CameraMaxSize);
                    SetCameraHeight(m_MainCamera.orthographicSize);
                    // Zooming changes the visible width, so the pan limit is recalculated and the
                    // start x is clamped to the new limit.
                    SetCameraPosLimit();

                    Vector2 currentLocalPos = m_MainCamera.transform.localPosition;
                    currentLocalPos.x = _regCameraLocalX;
                    currentLocalPos.x = Mathf.Clamp(currentLocalPos.x, -m_CameraPosLimit, m_CameraPosLimit);
                    m_MainCamera.transform.localPosition = currentLocalPos;
                }
                else if (distanceScale < 0.8f || distanceScale > 1.2f)
                {
                    GRModule.ResetStartTouchForEveryPoint();
                    _isScaleActive = true;
                }
            }
            else if (GRModule.CurrentGestureType == GestureRecognitionModule.GestureType.Move)
            {
                Vector2 cameraPos = m_MainCamera.transform.localPosition;

                var moveVector = GRModule.CurrentCategoryVector;
                var distanceValue = GRModule.CurrentCategoryDistance;

                if (_isLeftRightActive)
                {
                    // Converts the drag at 0.01 world units per unit of gesture vector and inverts
                    // it, so dragging right moves the camera left.
                    cameraPos.x = _regCameraLocalX - moveVector.x * 0.01f;

                    // Clamps only the side the camera is heading toward: a positive x drag moves
                    // the camera toward -limit.
                    if (moveVector.x >= 0)
                        cameraPos.x = Mathf.Max(cameraPos.x, -m_CameraPosLimit);   //화면 이동 제한
                    else
                        cameraPos.x = Mathf.Min(cameraPos.x, m_CameraPosLimit);    //화면 이동 제한                    

                    m_MainCamera.transform.localPosition = cameraPos;
                }
                else if (_isCanChangeGroup && _isUpDownActive)
                {
                    m_GameTeamUI.ChangeGroup();
                    _isCanChangeGroup = false;
                }
                else if (distanceValue > m_ChangeZoomLimit)
                {
                    // The direction is decided once by the larger axis. Horizontal locks panning,
                    // and vertical arms a single group change.
                    if (Mathf.Abs(moveVector.x) >= Mathf.Abs(moveVector.y))
                    {
                        GRModule.ResetStartTouchForEveryPoint();
                        _isLeftRightActive = true;
                    }
                    else
                        _isUpDownActive = true;
                }
            }

            yield return null;
        }
    }

    IEnumerator FixedTouchControl()
    {
        yield return null;
    }
    #endregion

    /// <summary>
    /// With tower distance 7, bleed 1.5 and rate 0.5625, the max size is 8.5 * 0.5625 ≈ 4.78. It is
    /// never smaller than m_CameraMinSize, so the clamp range in TouchControl stays valid.
    /// </summary>
    private void SetCameraMaxSize()
    {//얼마만큼 확대해주는지 세팅
        m_CameraMaxSize = (m_TowerDistance + m_CameraBleedSize) * m_ScreenRate;
        m_CameraMaxSize = Mathf.Max(m_CameraMaxSize, m_CameraMinSize);

        m_CameraMinHeight = m_CameraMinSize / 5.0f;
        m_CameraMaxHeight = m_CameraMaxSize / 3.0f;
    }

    /// <summary>
    /// orthographicSize / m_ScreenRate is the view's half-width, so the limit lets the view edge
    /// reach ±(distance + bleed). At size 2.6 and rate 0.5625, the half-width is about 4.62 and the
    /// limit about 3.88.
    /// </summary>
    private void SetCameraPosLimit()
    {//카메라의 확대에 따라 이동 가능 제한 변경
        var cameraWidth = m_MainCamera.orthographicSize / m_ScreenRate;
        m_CameraPosLimit = m_TowerDistance + m_CameraBleedSize - cameraWidth;
    }
    /// <summary>
    /// Needs m_StageSystem and m_PlayerTowerHP, so Initialize runs it after both are set.
    /// </summary>
    private void SetTowerPos()
    {//타워 세팅
        m_TowerDistance = m_StageSystem.GetTowerDistance();
        m_AfterTownPosX = m_TowerDistance * -1 - 1; //타운 철거 후 자리

        m_PlayerTower.Initialize(m_PlayerTowerHP, m_TowerDistance);
        m_EnemyTower.Initialize(m_StageSystem.GetEnemyTowerMaxHP(), -m_TowerDistance);
    }

    /// <summary>
    /// Starts fully zoomed in at the positive limit, on the player tower's side. If the view
    /// already spans the field, the camera is centered and fixed, and Initialize then picks
    /// FixedTouchControl.
    /// </summary>
    private void SetInitCameraPos()
    {
        m_MainCamera.orthographicSize = m_CameraMinSize;
        SetCameraHeight(m_MainCamera.orthographicSize);
        SetCameraPosLimit();

        if (m_CameraPosLimit <= 0)
        {
            m_FixedCameraCenter = true;
            m_MainCamera.transform.localPosition = new Vector3(0, 0, 0);
        }
        else m_MainCamera.transform.localPosition = new Vector3(m_CameraPosLimit, 0, 0);
    }

    #region Character
    /// <summary>
    /// Returns false without spending when money is short or the player cap is reached. The limit
    /// text is shown only when the cap is the cause and is hidden otherwise. On success, the cost
    /// is deducted before the factory creates the unit.
    /// </summary>
    public bool CreatePlayer(int attrID, int level, string assetName, int cost)
    {
        if (m_Money < cost || GetPlayerCountLimit())
        {
            m_GameInfoUI.m_CharacterLimitText.gameObject.SetActive(GetPlayerCountLimit());
            return false;
        }

        m_Money -= cost;
        var player = FactoryManager.GetCharacterFactory().CreatePlayer(attrID, level, assetName, GetCharacterSpwanPosition(true));
        player.transform.SetParent(m_CharacterContent);
        player.SetShadowParent(m_CharacterShadowContent);
        player.SetAttackEffect(m_AttackEffect);
        return true;
    }

    /// <summary>
    /// Enemies cost nothing and skip the unit cap check here.
    /// </summary>
    public void CreateEnemy(int attrID, float enemyPower)
    {
        var enemy = FactoryManager.GetCharacterFactory().CreateEnemy(attrID, enemyPower, GetCharacterSpwanPosition(false));
        enemy.transform.SetParent(m_CharacterContent);
        enemy.SetShadowParent(m_CharacterShadowContent);
        enemy.SetAttackEffect(m_AttackEffect);
    }
    #endregion

    #region Player
    public void AddPlayer(ICharacter player)
    {
        m_CharacterSystem.AddPlayer(player);
    }

    public int GetPlayerCount()
    {
        return m_CharacterSystem.GetPlayerCount();
    }

    public bool CheckEnemyRange(Vector3 postion, float range)
    {
        // True if any enemy unit is in range, or else if the enemy tower's x is within range of
        // the position, so the tower also counts as a target.
        return m_CharacterSystem.CheckEnemyRange(postion, range) ? true : Mathf.Abs(m_EnemyTower.GetPositionX() - postion.x) <= range;
    }

    public void PlayerAttack(Vector3 position, float range, AttackType attackType, int attack)
    {
        m_CharacterSystem.PlayerAttack(position, range, attackType, attack);
    }
    #endregion

    #region Enemy
    public void AddEnemy(ICharacter enemy)
    {
        m_CharacterSystem.AddEnemy(enemy);
    }

    public int GetEnemiesCount()
    {
        return m_CharacterSystem.GetEnemiesCount();
    }

    public bool CheckPlayerRange(Vector3 postion, float range)
    {
        // Same rule as CheckEnemyRange, with the player tower as the fallback target.
        return m_CharacterSystem.CheckPlayerRange(postion, range) ? true : Mathf.Abs(m_PlayerTower.GetPositionX() - postion.x) <= range;
    }
    public void EnemyAttack(Vector3 position, float range, AttackType attackType, int attack)
    {
        m_CharacterSystem.EnemyAttack(position, range, attackType, attack);
    }

    public void AttackAllEnemy(int attack, bool isForceKB)
    {
        m_CharacterSystem.AttackAllEnemy(attack, isForceKB);
    }

    public void SneezeAllEnemy()
    {
        m_CharacterSystem.SneezeAllEnemy(m_AfterTownPosX);
    }
    #endregion

    #region Tower
    public void ResumeTowerHP()
    {
        m_PlayerTower.FullHP();
    }
    public void ResumeAllPlayerHP()
    {
        m_CharacterSystem.CureAllPlayerHP();
    }
    #endregion

    #region Money
    /// <summary>
    /// Income per second is m_MoneyIncrease times the level multiplier, so 4.5 * 1.7 ≈ 7.65 at
    /// level 8. It is capped at the current level's max.
    /// </summary>
    private void MoneyIncrease()
    {
        m_Money += m_MoneyIncrease * m_MoneyIncreaseBattle * Time.deltaTime;
        m_Money = Mathf.Min(m_Money, GetMoneyMax());
    }

    public int GetMoneyLevelCurrent()
    {
        return m_BattleMoneyAttrCurrent.GetLevel();
    }

    public int GetMoneyLevelUp()
    {
        return m_BattleMoneyAttrCurrent.GetLevelUpMoney();
    }

    public int GetMoneyMax()
    {
        return m_BattleMoneyAttrCurrent.GetMaxMoney();
    }
    public int GetMoneyCurrent() {
        return (int)m_Money;
    }
    /// <summary>
    /// Kill reward scaled by the enemy money rate, so 10 * 1.2 = 12. It is also capped at the level
    /// max.
    /// </summary>
    public void MoneyIncrease(int value)
    {
        m_Money += value * m_EnemyMoneyIncreaseRate;
        m_Money = Mathf.Min(m_Money, GetMoneyMax());
    }

    /// <summary>
    /// Spends the current level's upgrade cost, then moves to the next level's attributes and
    /// recomputes the income multiplier. The cost is read before m_BattleMoneyAttrCurrent changes.
    /// </summary>
    public void MoneyMaxLevelUp()
    {
        if (m_BattleMoneyAttrCurrent.GetLevelUpMoney() == 0 || CheckMoneyCanLevelUp())
        {
            
            int level = m_BattleMoneyAttrCurrent.GetLevel();

            level++;
            CommonManager.m_AmbientSE.PlaySEAudio(AmbientSE.SE_AudioClip.CharacterCost);

            m_Money -= GetMoneyLevelUp();
            m_BattleMoneyAttrCurrent = m_BattleMoneyAttr[level];
            SetBattleMoneyIncrease();
        }
    }

    public void SetMoneyLevelMax() {
        m_BattleMoneyAttrCurrent = m_BattleMoneyAttr[8];
        SetBattleMoneyIncrease();
        SetMoneyMax();
    }

    public void SetMoneyMax()
    {
        m_Money = m_BattleMoneyAttrCurrent.GetMaxMoney();
    }

    public bool CheckMoneyCanLevelUp()
    {
        // Level 8 is the top of the money table used in this class.
        return GetMoneyLevelCurrent() < 8 && m_BattleMoneyAttrCurrent.GetLevelUpMoney() <= m_Money;
    }
    #endregion

    #region Charge
    /// <summary>
    /// Stops at m_ChargeLevelMax. Time past a level boundary is dropped, because the timer resets
    /// to 0.
    /// </summary>
    private void Charging()
    {
        if (m_ChargeLevelCurrent == m_ChargeLevelMax) return;
        
        m_ChargeTimeCurrent += Time.deltaTime;

        if (m_ChargeTimeCurrent >= m_ChargeTime)
        {
            m_ChargeLevelCurrent++;
            m_ChargeTimeCurrent = 0;
        }
    }
    public void ChargeFull()
    {//광고로 Charge 풀로 채우기
        m_ChargeLevelCurrent = m_ChargeLevelMax;
        m_ChargeTimeCurrent = 0;
    }
    public bool IsChargeFull()
    {
        return m_ChargeLevelCurrent == m_ChargeLevelMax;
    }
    /// <summary>
    /// Fill fraction from 0 to 1 in steps of 1/m_ChargeLevelMax, so 3 levels gives 0.3.
    /// </summary>
    public float GetCharageRate()
    {
        return (float)m_ChargeLevelCurrent / (float)m_ChargeLevelMax;
    }
    private void ResetCharge()
    {
        m_ChargeLevelCurrent = 0;
        m_ChargeTimeCurrent = 0;
    }
    #endregion

    #region ChangeState
    /// <summary>
    /// Each state installs its own tick in m_Update. Battle restarts the shared touch coroutine and
    /// resumes characters and UI. Pause and End both stop the coroutine, but only Pause pauses
    /// characters and UI, so EndUpdate keeps updating units during the end delay.
    /// </summary>
    private void ChangeState(BattleState battleState)
    {
        m_BattleState = battleState;

        switch (m_BattleState)
        {
            case BattleState.Battle:
                StartCoroutine(m_Touch);
                m_Update = BattleUpdate;
                m_CharacterSystem.Resume();
                m_GameInfoUI.Resume();
                m_GameGodUI.Resume();
                break;
            case BattleState.End:
                CommonManager.m_AmbientSE.PlaySEAudio(AmbientSE.SE_AudioClip.CastleExplostion, m_GameInfoUI.m_playerCastleGunAudioSource);
                StopCoroutine(m_Touch);
                m_Update = EndUpdate;
                break;
            case BattleState.Pause:
                StopCoroutine(m_Touch);
                m_Update = PauseUpdate;
                m_CharacterSystem.Pause();
                m_GameInfoUI.Pause();
                m_GameGodUI.Pause();
                break;
        }
    }

    /// <summary>
    /// Enters Battle first, then enables the pause button, starts the tutorial and plays the battle
    /// music.
    /// </summary>
    private void StartGame()
    {
        m_Update = StartUpdate;

        ChangeState(BattleState.Battle);
        m_GameInfoUI.m_Pause.interactable = true;
        m_TutorialUI.Initialize();

        CommonManager.m_AmbientBGM.PlayBGMAudio(AmbientBGM.BGM_AudioClip.Battle);
    }

    public void Pause()
    {
        m_GamePauseUI.Show();
        PauseGame();
    }

    /// <summary>
    /// Enters Pause without showing m_GamePauseUI.
    /// </summary>
    public void PauseGame() {
        ChangeState(BattleState.Pause);
    }

    public void Resume()
    {
        ChangeState(BattleState.Battle);
    }

    #endregion

    #region GameOver / Continue
    /// <summary>
    /// Saves the speed setting and forces normal speed first. Rewards are granted through
    /// CheckGetCharacter before SaveGameClearData, because the item choice depends on whether the
    /// stage was already cleared.
    /// </summary>
    public void GameOver(bool isPlayerWin)
    {
        m_IsPlayerWin = isPlayerWin;
        m_IsSpeedUpTemp = m_IsSpeedUp;
        SetTimeScale(false);
        m_CharacterSystem.KillerCharacterAll(m_IsPlayerWin);
        CheckGetCharacter();

        if (m_IsPlayerWin)
        {
            m_PlayerTower.PlayWinParticle();
            m_EnemyTower.PlayBrokenParticle();
            SaveGameClearData();
        }
        else
        {
            m_PlayerTower.PlayBrokenParticle();
            m_EnemyTower.PlayWinParticle();
        }

        ChangeState(BattleState.End);
    }

    /// <summary>
    /// Charges GAME_CONTINUE_COST from the saved money, resets the camera, and refills charge and
    /// battle money. It then clears the end flags and restores the speed saved by GameOver before
    /// returning to Battle.
    /// </summary>
    public void GameContinue()
    {
        SetInitCameraPos();
        PlayerMoneyDecrease(DefineGame.GAME_CONTINUE_COST);
        m_CharacterSystem.GameContinue(m_AfterTownPosX);
        m_PlayerTower.InitParticle();
        m_EnemyTower.InitParticle();
        ChargeFull();
        SetMoneyMax();
        m_EndDelayTimeCurrent = 0;
        m_IsEnd = false;
        SetTimeScale(m_IsSpeedUpTemp);
        ChangeState(BattleState.Battle);
    }
    #endregion

    public void WhenBossShow()
    {
        PlayBossBGM();
        BossWaveEffect();
        StartCoroutine(m_CharacterSystem.WhenBossShow(m_PlayerTickBackTime));
    }

    public void BossWaveEffect()
    {
        m_BossEffect.SetTrigger("BossArrive");
    }

    public void PlayBossBGM()
    {
        if (m_IsBossShowBGM) return;
        m_IsBossShowBGM = true;

        // Random.Range with int bounds excludes 4, so this picks BattleBoss1, BattleBoss2 or
        // BattleBoss3. The flag above lets only the first call change the music.
        string changeDigit = UnityEngine.Random.Range(1, 4).ToString();
        AmbientBGM.BGM_AudioClip selectBGM = (AmbientBGM.BGM_AudioClip)Enum.Parse(typeof(AmbientBGM.BGM_AudioClip), "BattleBoss" + changeDigit);

        CommonManager.m_AmbientBGM.PlayBGMAudio(selectBGM);
    }

    #region TimeScale
    public void SetTimeScale(bool iSpeedUp)
    {
        m_IsSpeedUp = iSpeedUp;
        // Sets the global Unity time scale. A value of 2 speeds up every scaled timer, including
        // money and charge.
        Time.timeScale = m_IsSpeedUp ? UPPER_SPEED : NORMAL_SPEED;
    }


    /// <summary>
    /// Rewards apply only on a win. The stage's character is granted once, only when its id is
    /// positive and not yet owned.
    /// </summary>
    private void CheckGetCharacter()
    {
        if (!m_IsPlayerWin) return;
        Dictionary<GameInfoUI.GetItemInfo, int> itemInfos = new Dictionary<GameInfoUI.GetItemInfo, int>();
        CheckGetItem(ref itemInfos);
         
        int CharacterId = mapSelectNode.m_GetCharacterID;
        if (CharacterId > 0 && SaveManager.CheckCharacterGet(CharacterId) <= 0)
        {
            SaveManager.AddPlayerCharacter(CharacterId);
            itemInfos.Add(new GameInfoUI.GetItemInfo(GameInfoUI.GetItemType.Character, CharacterId), 1);
        }

        m_GameInfoUI.SetGetItemList(itemInfos);
    }

    /// <summary>
    /// A stage that was already cleared grants one key drawn from its random table, with that
    /// entry's count. A first clear grants the fixed m_FirstGetItem set. A null random table grants
    /// nothing.
    /// </summary>
    private void CheckGetItem(ref Dictionary<GameInfoUI.GetItemInfo, int> itemInfos)
    {

        Dictionary<GameDefinition.ItemKey, int> items = new Dictionary<GameDefinition.ItemKey, int>();

        if (SaveManager.IsCurrentStageClear(stageIndex))
        {//스테이지 클리어 한 경우
            Dictionary<GameDefinition.ItemKey, float> getItemRate = new Dictionary<GameDefinition.ItemKey, float>();
            if (mapSelectNode.m_RandomGetItem == null) return;
            foreach (KeyValuePair<GameDefinition.ItemKey, RandomGetItem> item in mapSelectNode.m_RandomGetItem)
            {
                getItemRate.Add(item.Key, item.Value.rate);
            }

            GameDefinition.ItemKey[] selectItemKeys = CommonRandomResult.GetRandomResult(getItemRate, 1);

            foreach (GameDefinition.ItemKey itemKey in selectItemKeys)
            {

                items.Add(itemKey, mapSelectNode.m_RandomGetItem[itemKey].count);
            }

        }
        else
        {//스테이지 클리어를 못한 경우
            items = mapSelectNode.m_FirstGetItem;
        }

        SetGetItemInfo(ref itemInfos, items);
    }
    /// <summary>
    /// Records each reward both for the result UI and in SaveManager. The key ItemKey.Max stands
    /// for gacha tickets and is shown with id 0.
    /// </summary>
    private void SetGetItemInfo(ref Dictionary<GameInfoUI.GetItemInfo, int> itemInfos,Dictionary<GameDefinition.ItemKey, int> items)
    {
        if (items == null || items.Count == 0) return;
        foreach (var itemSet in items)
        {
            if (itemSet.Key == GameDefinition.ItemKey.Max) {
                itemInfos.Add(new GameInfoUI.GetItemInfo(GameInfoUI.GetItemType.GachaTicket, 0), itemSet.Value);
                SaveManager.AddGachaTicket(itemSet.Value);
            }
            else {
                itemInfos.Add(new GameInfoUI.GetItemInfo(GameInfoUI.GetItemType.Item, (int)itemSet.Key), itemSet.Value);
                SaveManager.AddItemCount(itemSet.Key, itemSet.Value);
            }
                
        }
    }
    /// <summary>
    /// Reads, changes and saves the persistent money at once, separately from the in-battle
    /// m_Money.
    /// </summary>
    public void PlayerMoneyDecrease(int money)
    {
        int playerMoney = SaveManager.GetMoney();

        playerMoney -= money;
        SaveManager.SetMoney(playerMoney);
        SaveManager.SaveData();
    }
    public void PlayerMoneyIncrease(int money)
    {
        int playerMoney = SaveManager.GetMoney();

        playerMoney += money;
        SaveManager.SetMoney(playerMoney);
        SaveManager.SaveData();
    }

    /// <summary>
    /// Opens the pause menu when the app is paused. This is skipped during the god panel, after the
    /// game has ended, when either tower is at 0 HP, or while a TutorialBattle object exists.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause && !m_IsGodState)
        {
            if (!m_IsEnd && m_PlayerTower.GetCurrentHP() > 0 && m_EnemyTower.GetCurrentHP() > 0)
            {
                if (FindObjectOfType<TutorialBattle>() == null) 
                {
                    Pause();
                }
            }
        }
    }
    #endregion

}
