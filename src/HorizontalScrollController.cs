/*
 * Keeps a Unity ScrollRect snapped to evenly spaced horizontal pages. Init builds one normalized X
 * position per page, then selects the start page through the view's RadioButtonEvent, which calls
 * back into RefreshNormalizedPositionX to set _targetHorizontal and switch to Auto state. A drag
 * switches the state to Manul, so scroll changes and pointer presses and releases pick the nearest
 * page and hand that choice back to the view. Whenever the pointer is up and the fling has slowed
 * below _minVelocity, Update eases the position toward the target. Subclasses add visuals through
 * MyStart and the virtual handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;

public abstract class HorizontalScrollController : MonoBehaviour, IDragHandler
{
    public ScrollRect _scrollRect;
    public HorizontalScrollView _scrollView;

    /// <summary>
    /// Guards Init so it runs once; Start calls Init only when _isAutoInit is set, otherwise the
    /// owner must call it.
    /// </summary>
    public bool _isNotInit { get; private set; } = true;
    /// <summary>
    /// Must be a valid page index once the view has built its pages, because Init indexes both the
    /// page list and the radio buttons with it.
    /// </summary>
    public int _startPageIndex;
    public bool _isAutoInit = true;
	
    protected float _targetHorizontal;
    protected bool _isPointerDown;
    protected int _currentPageIndex;
    protected int _lastPageIndex;
    protected float _previousValue;
    public float _smooting = 15.0f;
    public float _minVelocity = 300.0f;

    protected List<float> _pagesNormalizedPositionX = new List<float>();
    protected List<float> PageNormalizedPositionX{
        get { return _pagesNormalizedPositionX; }
    }

    protected ScrollViewState _state = ScrollViewState.Auto;

    public event System.Action _onScroll;

    protected enum ScrollViewState
    {
        Manul,
        Auto
    }

    private void Start()
    {
        if (_isAutoInit)
        {
            Init();
        }
    }

    public virtual void Init()
    {
        if (_isNotInit)
        {
            _isNotInit = false;
            _scrollView._radioButtonPrefab.SetActive( _scrollView._bUseRadio);
            // The view creates its pages first, because the position list below is sized from the
            // view's page count.
            _scrollView.InitView();
            InitPageNormalizedPositionX();
            // Goes through the view so the radio buttons, the arrow buttons and _targetHorizontal
            // are all set for the start page.
            _scrollView.RadioButtonEvent(_startPageIndex);
            // Jumps straight to the start page so the first frames don't ease in from position 0.
            _scrollRect.horizontalNormalizedPosition = PageNormalizedPositionX[_startPageIndex];
            // The listener is added only after the jump above, so that assignment doesn't reach
            // OnValueChanged.
            _scrollRect.onValueChanged.AddListener(OnValueChanged);
            MyStart();
        }        
    }

    protected virtual void MyStart()
    {
        
    }

    private void OnEnable()
    {
        _isPointerDown = false;
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Only a press whose topmost UI hit is not an arrow button counts as a held pointer; a
            // press on an arrow leaves easing running so the arrow's page change animates.
            var result = IsPointerOverUIObject(Input.mousePosition);

            if (result != null)
            {
                var obj = ((RaycastResult)result).gameObject;

                if (obj.tag != "ScrollViewArrowButton")
                {
                    CaculateNormalizedPositionX();
                    _isPointerDown = true;
                }
            }           
        }
        else if (Input.GetMouseButtonUp(0))
        {
            _isPointerDown = false;
            CaculateNormalizedPositionX();
        }

        if (!_isPointerDown)
        {
            // Easing waits until the fling slows, letting inertia carry the content first. With
            // _smooting 15 at 60 fps the lerp factor is 0.25, so each frame closes a quarter of
            // the remaining gap.
            if (Mathf.Abs(_scrollRect.velocity.x) < _minVelocity)
            {
                _scrollRect.horizontalNormalizedPosition = Mathf.Lerp(
                    _scrollRect.horizontalNormalizedPosition, _targetHorizontal, Time.deltaTime * _smooting);
            }
        }
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        // Any drag hands control to the user until a page is chosen again through
        // RefreshNormalizedPositionX.
        _state = ScrollViewState.Manul;
    }
    
    protected virtual void OnValueChanged(Vector2 value)
    {
        CaculateNormalizedPositionX();
        if (_onScroll != null)
            _onScroll();
    }
    
    /// <summary>
    /// Acts only in Manul state. It scans linearly for the page nearest the current position, so a
    /// tie keeps the lower index. With pages at 0, 0.5 and 1 and a position of 0.3, the distances
    /// are 0.3, 0.2 and 0.7, so page 1 wins.
    /// </summary>
    private void CaculateNormalizedPositionX()
    {
        if (_state == ScrollViewState.Manul)
        {
            float currPosX = _scrollRect.horizontalNormalizedPosition;

            int nearestIndex = 0;
            float distance = Mathf.Abs(PageNormalizedPositionX[nearestIndex] - currPosX);

            for ( int i = 1; i < PageNormalizedPositionX.Count; i++)
            {
                float pageDistance = Mathf.Abs(PageNormalizedPositionX[i] - currPosX);
                if (pageDistance < distance)
                {
                    nearestIndex = i;
                    distance = pageDistance;
                }
            }

            if (_currentPageIndex != nearestIndex)
            {
                CommonManager.m_AmbientSE.PlaySEAudio(AmbientSE.SE_AudioClip.SideScroll);
            }
            _currentPageIndex = nearestIndex;
            
            // Once the content is slow, it stops the remaining motion and lets RadioButtonEvent
            // set the target and return to Auto, so easing then finishes the snap.
            if (Mathf.Abs(_scrollRect.velocity.x) < _minVelocity)
            {
                _scrollRect.StopMovement();
                _scrollView.RadioButtonEvent(nearestIndex);
            }
        }
    }

    public  int  GetCurrentIndex()
    {
        return _currentPageIndex;
    }

    public void RefreshNormalizedPositionX(int pageIndex)
    {
        // Auto state stops later scroll changes from recomputing the page until the next drag.
        _state = ScrollViewState.Auto;
        _targetHorizontal = PageNormalizedPositionX[pageIndex];
        _currentPageIndex = pageIndex;
    }

    public void ChangePageByIndex(int pageIndex)
    {
        _scrollView.RadioButtonEvent(pageIndex);
    }

    /// <summary>
    /// ChangePageByIndex sets _targetHorizontal through the view's callback, so by the next line
    /// the target is already the new page and the assignment jumps there.
    /// </summary>
    public virtual void ChangePageByIndexImmediately(int pageIndex)
    {
        ChangePageByIndex(pageIndex);
        _scrollRect.horizontalNormalizedPosition = _targetHorizontal;
    }

    public void ChangeNextPage()
    {
        if (_currentPageIndex < PageNormalizedPositionX.Count - 1)
            _scrollView.RadioButtonEvent(_currentPageIndex + 1);
    }

    public void ChangePrePage()
    {
        if (_currentPageIndex > 0)
            _scrollView.RadioButtonEvent(_currentPageIndex - 1);
    }    

    /// <summary>
    /// Spaces pages as i / (pageCount - 1), so four pages give 0, 1/3, 2/3 and 1. The i == 0 branch
    /// keeps a single page at 0 instead of dividing 0 by 0. The list is only appended to, so it
    /// relies on Init running once.
    /// </summary>
    protected virtual void InitPageNormalizedPositionX()
    {
        int pageCount = _scrollView.GetMenuButtonLayer().Count;

        for (int i = 0; i < pageCount; i++)
        {
            if(i == 0)
            {
                _pagesNormalizedPositionX.Add(0.0f);
            }
            else
            {
                _pagesNormalizedPositionX.Add((float)i / (pageCount - 1));
            }
        }
        _lastPageIndex = _pagesNormalizedPositionX.Count - 1;
    }

    /// <summary>
    /// Returns the first result of RaycastAll at that screen point, or null when there is no
    /// EventSystem or nothing was hit.
    /// </summary>
    protected RaycastResult? IsPointerOverUIObject(Vector2 screenPosition)
    {
        if (EventSystem.current != null)
        {
            PointerEventData eventData = new PointerEventData(EventSystem.current);
            eventData.position = new Vector2(screenPosition.x, screenPosition.y);
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventData, results);
            if (results.Count > 0)
                return results[0];
        }

        return null;
    }
}
