using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// 用來分析觸控類型 ( Handler ) 實作類別
/// </summary>
public class GestureRecognitionModule : MonoBehaviour
{
    #region Instance Variable Declarations

    /// <summary>
    /// 用來記錄觸控手指 Id 與 紀錄此手指觸控 List
    /// </summary>
    Dictionary<int, MyTouchLinkedList> _touchesCategory;
    /// <summary>
    /// 靜態 List 表手勢可作為紀錄與 類別廣域欄位 作為代言方法執行
    /// </summary>
    private delegate bool CustomDelegate();
    /// <summary>
    /// 靜態 List 表手勢可作為紀錄與 類別廣域欄位 作為代言方法執行
    /// </summary>
    List<CustomDelegate> _gestureImplements;
    #endregion

    /// <summary>
    /// 直接由 Unity 諸存效能很好選項 OR :做直接調用用處
    /// </summary>
    public bool _isActive = true;

    /// <summary>
    /// 直接由 Unity 諸存效能很好選項 手指指標最大不得超過
    /// 
    /// <para/> note : 與資料層共用記得做同步修改 !!
    /// </summary>
    public int _touchCountMax = 2;

    /// <summary>
    /// 目前類別分析所得向量值得無論幾個觸控點最後取得的值
    /// </summary>
    public Vector2 CurrentCategoryVector { get; private set; } = Vector2.zero;

    /// <summary>
    /// 用來概算分析手勢的量數值
    /// 
    /// </summary>
    public float CustomSlope = 1f;

    

    #region Properties

    /// <summary>
    /// 目前類別分析觸控類型
    /// </summary>
    public GestureType CurrentGestureType{ get;  private set; }
    /// <summary>
    /// 目前類別分析觸控點位移距離 ( 無論幾個觸控點 )
    /// </summary>
    public float CurrentCategoryDistance { get; private set; }
    /// <summary>
    /// 目前類別分析觸控點針對屬於觸控此種類下的值
    /// </summary>
    public float CurrentCategoryValue { get; private set; }
    #endregion

    #region Events

    /// <summary>
    /// 當觸控狀態成立時事件會被觸發
    /// EventOnTouchBegin 大部分會用於當你可能執行某些會檢查設置較為的功能
    /// </summary>
    public event Action EventOnTouchBegin;
    /// <summary>
    ///  當觸控狀態不存在時事件會被觸發
    ///  EventOnTouchEnd 大部分會用於當某個手勢判定結束或開始時的前置判定
    ///  如: -> 當進入 EventOnTouchBegin 認別是否要進入 移動相機的檢測系統開始計算
    ///      -> 時在 EventOnTouchEnd 用來認別是否重設檢測系統
    /// </summary>
    public event Action EventOnTouchEnd;

    #endregion


    void Awake()
    {
        InitModule();
    }
    void Update()
    {
        if (_isActive)
            CaculteGesture();
       
    }

    /// <summary>
    /// 重設手勢偵測記錄起始的開始點
    /// </summary>
    public void ResetStartTouchForEveryPoint()
    {
        foreach (var item in _touchesCategory)
        {          
            item.Value.ResetFirstTouch();
        }
    }


    /// <summary>
    /// 初始 ( 模組 )
    /// </summary>
    private void InitModule()
    {
        _touchesCategory = new Dictionary<int, MyTouchLinkedList>();

        // 新增手勢識別的 Delegate 到此列表內
        _gestureImplements = new List<CustomDelegate>();

        _gestureImplements.Add(DetectMagnifyMinify);
        _gestureImplements.Add(DetectDragUpDownRightLeft);

    }

    /// <summary>
    /// Tracking runs only while touches number at most _touchCountMax; with more fingers the
    /// recorded state is left untouched.
    /// </summary>
    private void CaculteGesture()
    {

        if (Input.touchCount < _touchCountMax + 1)
        {
            // -> [　End Detect !　]
            // 當手指觸控面板被移除
            if (_touchesCategory.Count > 0 && _touchesCategory.Count != Input.touchCount)
            {
                OnTouchOutFocus();
            }
            // -> [　Start Detect !　]
            // 當手指觸控面板 OR 當多數手指離開後還有手指至最後手指離開
            if (Input.touchCount > 0)
            {
                OnTouchInFocus();// -> [　EventOnTouchBegin　]
            }
        }

    }

    private void OnTouchOutFocus()
    {
        Debug.Log("-> End Detect !");

        // 觸發觸控結束事件
        if (EventOnTouchEnd != null)
            EventOnTouchEnd();

        // 設置目前分析手勢與初始值
        CurrentCategoryValue = 0;
        CurrentCategoryDistance = 0;
        CurrentCategoryVector = Vector2.zero;
        CurrentGestureType = GestureType.None;

        _touchesCategory.Clear();
    }

    private void OnTouchInFocus()
    {
        // Begin event fires only when no fingers are recorded yet, i.e. once per gesture start.
        if (_touchesCategory.Count == 0)
        {
            Debug.Log("-> Start Detect !");

            // 觸控前設置項目執行
            if (EventOnTouchBegin != null)
                EventOnTouchBegin();
        }

        // 1. 識別是否觸控
        ConfirmTouch();
        // 2. 識別手勢
        DetectGestures();
    }

    private void ConfirmTouch()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            var touch = Input.touches[i];

            if (_touchesCategory.ContainsKey(touch.fingerId))
            {
                _touchesCategory[touch.fingerId].AddTouch(touch);
            }
            else
            {
                // Keeps only 1 sample per finger, so LastTouch is always the newest touch and
                // StartTouch stays fixed until reset.
                var record = new MyTouchLinkedList(touch, 1);
                _touchesCategory.Add(touch.fingerId, record);
            }

        }
    }

    private void DetectGestures()
    {
        // 依 List 順序執行手勢識別方法，任一方法成立即中斷，越前面的方法優先權越高

        foreach (CustomDelegate impl in _gestureImplements)
        {
            // The first detector that returns true wins; pinch is listed ahead of drag.
            if(impl())
                break;
        }

    }

    /// <summary>
    /// 手勢：雙指縮放
    /// </summary>
    /// <returns></returns>
    private bool DetectMagnifyMinify()
    {
        if (_touchesCategory.Count == 2)
        {
            MyTouchLinkedList first = _touchesCategory.First().Value;
            // Dictionary order supplies the two fingers; with exactly two entries they are the two
            // distinct touches.
            MyTouchLinkedList last = _touchesCategory.Last().Value;


            float startDistance = Vector3.Distance(first.StartTouch.position, last.StartTouch.position);
            float lastDistance = Vector3.Distance(first.LastTouch.position, last.LastTouch.position);
            // 作為方向的向量計算
            CurrentCategoryVector = last.LastTouch.position - first.LastTouch.position;
            CurrentGestureType = GestureType.Scale;

            // 指針間距離
            CurrentCategoryDistance = lastDistance;

            // Start distance over current distance: fingers spreading from 100 to 200 give 0.5,
            // pinching in gives a value above 1. Fingers on the same spot make this divide by
            // zero.
            CurrentCategoryValue = startDistance / lastDistance;
            return true;
        }
        return false;
    }
    /// <summary>
    /// 手勢：單指拉動上下左右移
    /// </summary>
    /// <returns></returns>
    private bool DetectDragUpDownRightLeft()
    {
        if (_touchesCategory.Count == 1)
        {
            CurrentGestureType = GestureType.Move;
            MyTouchLinkedList first = _touchesCategory.First().Value;

            CurrentCategoryVector = first.GetVectorDirection(); 
            CurrentCategoryValue = first.GetDistance();
            CurrentCategoryDistance = CurrentCategoryValue;
            return true;
        }
        return false;
    }



    /// <summary>
    /// 手勢有：
    /// <para/>1. 無
    /// <para/>2. 縮放
    /// <para/>3. 移動
    /// </summary>
    public enum GestureType
    {
        None = 0,
        Scale,
        Move
    }

}

/// <summary>
/// <para/> 用來紀錄單指觸控坐標的 List 同時做觸控成立時間依時間演算紀錄指針起始點以便做後續判斷 ( Sample by Slope )
/// </summary>
public class MyTouchLinkedList
{
    /// <summary>
    /// 私有 :: 用來遭存每隻手指的觸控演算點
    /// </summary>
    LinkedList<Touch> _touches = new LinkedList<Touch>();
    /// <summary>
    /// 由手指 ID 所記錄的手指
    /// </summary>
    public int FigureId { get; private set; }
    /// <summary>
    /// 起始點的第一個觸控坐標
    /// </summary>
    public Touch StartTouch { get; private set; }
    /// <summary>
    /// 最後一個觸控坐標
    /// </summary>
    public Touch LastTouch { get { return _touches.Last.Value; } }
    /// <summary>
    /// 目前記錄的觸控點
    /// </summary>
    public int TouchCount { get { return _touches.Count; } }
    /// <summary>
    /// 最大記錄點
    /// </summary>
    public readonly int TouchRecordCountMax;

    /// <summary>
    /// 當建構時必須帶入參數
    /// </summary>
    /// <param name="firstTouch">初始化的起始觸控點</param>
    /// <param name="touchRecordCountMax">屬性 < TouchRecordCountMax > 傳值</param>
    public MyTouchLinkedList(Touch firstTouch, int touchRecordCountMax)
    {
        TouchRecordCountMax = touchRecordCountMax;

        FigureId = firstTouch.fingerId;
        StartTouch = firstTouch;
        _touches.AddLast(firstTouch);
    }

    /// <summary>
    /// 直接拿觸控點集合中的指定指針資料
    /// </summary>
    /// <param name="index">指針呈所記錄的位置</param>
    /// <returns>觸控資訊類別</returns>
    public Touch GetTouchByIndex(int index)
    {
        return _touches.ElementAt(index);
    }
    /// <summary>
    /// 添加一個手指觸控到指定的觸控 List 內
    /// </summary>
    /// <param name="touch">觸控所記錄的資訊</param>
    public void AddTouch(Touch touch)
    {
        _touches.AddLast(touch);

        // Drops the oldest sample once the record exceeds the cap, so the list keeps a fixed
        // sliding window.
        if (TouchCount > TouchRecordCountMax)
        {
            _touches.RemoveFirst();
        }
    }

    /// <summary>
    /// 重設觸控起始點
    /// </summary>
    public void ResetFirstTouch()
    {
        // Makes the current touch the new origin, so later distance and direction count from here.
        StartTouch = LastTouch;

    }
    /// <summary>
    /// 觸控滑動演算的演法
    /// </summary>
    /// <returns>斜率</returns>
    public float GetSlope()
    {
        var first = StartTouch;
        var last = LastTouch;

        var (deltaY, deltaX) = (last.position.y - first.position.y, last.position.x - first.position.x);

        // Horizontal moves under one pixel count as vertical and return 9999 instead of dividing
        // by a near-zero value.
        if ((int)deltaX == 0)
            return 9999f;

        return deltaY / deltaX;
    }
    /// <summary>
    /// 向量
    /// </summary>
    /// <returns></returns>
    public Vector2 GetVectorDirection()
    {
        var start = StartTouch;
        var last = LastTouch;

        return last.position - start.position;
    }
    /// <summary>
    /// 觸控點位置量值
    /// </summary>
    /// <returns></returns>
    public float GetDistance()
    {
        return Vector3.Distance(StartTouch.position, LastTouch.position);
    }
}
