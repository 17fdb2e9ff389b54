/*
 * Extends page snapping with per-page scaling and tinting for the instance-button view. MyStart
 * pads the layout so an enlarged end page sits centred, takes half the page spacing as the
 * distance scale and registers Refresh for scroll changes. Refresh grows each page's cells toward
 * _maxScalePercentage near the scroll position. It also multiplies every page Image and Text
 * colour by a distance factor applied to the prefab's base colours. OnValueChanged runs the base
 * page detection and then enables only the current page's button. Refresh is not called at start,
 * so tinting first appears on the first scroll change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class HorizontialScrollController_InstanceButtonType : HorizontalScrollController
{
    public HorizontalScrollView_InstanceButtonType _viewType;

    Vector2 _originCellSize;
    /// <summary>
    /// Half the normalized gap between adjacent pages; it stays 0 with one page, a case Refresh
    /// skips.
    /// </summary>
    float _baseDistanceScaleOffset;

    public float _maxScalePercentage = 1.1f;
    public float _scaleOffsetFactor = 1.0f;
    public Color _color = Color.white;
    public float _colorOffsetFactor = 4.0f;
    public float _minColorGrayScale = 0.5f;
    /// <summary>
    /// When false, each tinted colour has its alpha reset to 1, so only brightness changes with
    /// distance.
    /// </summary>
    public bool _isChangeAlpha = true;

    protected override void MyStart()
    {
        base.MyStart();
        if (_viewType._pages.Length > 0)
        {
            _originCellSize = _viewType._pages[0].cellSize;
            float screenWidth = GetComponent<RectTransform>().sizeDelta.x;
            // Example: width 1000, cell width 600 and a maximum of 1.1 give 170 padding on each
            // side.
            float gap = (screenWidth - _originCellSize.x * _maxScalePercentage) * 0.5f;
            HorizontalLayoutGroup layout = _scrollView._transformMenuNode.GetComponent<HorizontalLayoutGroup>();
            layout.padding.left = (int)gap;
            layout.padding.right = (int)gap;
        }

        if (_viewType._pages.Length > 1)
        {
            _baseDistanceScaleOffset = (PageNormalizedPositionX[1] - PageNormalizedPositionX[0]) * 0.5f;
        }

        _scrollRect.onValueChanged.AddListener(Refresh);

    }

    protected override void Update()
    {
        base.Update();
    }

    public void Refresh(Vector2 value)
    {
        if (_viewType._pages.Length > 1)
        {
            float posX = _scrollRect.horizontalNormalizedPosition;

            for (int i = 0; i < _viewType._pages.Length; i++)
            {
                float distance = Mathf.Abs(PageNormalizedPositionX[i] - posX);
                float scaleOffsetFactor = Mathf.Clamp01(
                    (_baseDistanceScaleOffset - distance / _scaleOffsetFactor) / _baseDistanceScaleOffset);
                // A Color times a float scales all four channels, alpha included. At distance 0
                // the factor is 1 and the base colour shows unchanged; far pages stop at
                // _minColorGrayScale, which is half brightness by default.
                float colorOffset = Mathf.Clamp(
                    (_baseDistanceScaleOffset - distance / _colorOffsetFactor) / _baseDistanceScaleOffset,
                    _minColorGrayScale, 1.0f);
                float scalePercentage = Mathf.Clamp(
                    scaleOffsetFactor * _maxScalePercentage, 1, _maxScalePercentage);

                _viewType._pages[i].cellSize = _originCellSize * scalePercentage;

                // Fetched for every page on every scroll change, so cost grows with the number of
                // pages and children.
                Image[] images = _viewType._pages[i].GetComponentsInChildren<Image>(true);
                Text[] texts = _viewType._pages[i].GetComponentsInChildren<Text>();

                for (int j = 0; j < images.Length; j++)
                {
                    // Stops before the last Image, so each page's final Image keeps its colour.
                    // Index j assumes the page and the prefab list their Images in the same order.
                    if ( j >= images.Length - 1)
                    {
                        break;
                    }
                    images[j].color =  _viewType._images[j].color * colorOffset;
                    if (!_isChangeAlpha)
                    {
                        images[j].color = new Color(images[j].color.r, images[j].color.g, images[j].color.b, 1);
                    }
                }

                for( int j = 0; j < texts.Length; j++)
                {
                    // Needs each page to have no more active Texts than the prefab's captured
                    // array.
                    texts[j].color = _viewType._texts[j].color * colorOffset;
                    if (!_isChangeAlpha)
                    {
                        texts[j].color = new Color(texts[j].color.r, texts[j].color.g, texts[j].color.b, 1);
                    }
                }
            }
        }
    }


    /// <summary>
    /// The base call updates _currentPageIndex only in Manul state, so this enables the button of
    /// whichever page is current at that moment.
    /// </summary>
    protected override void OnValueChanged(Vector2 value)
    {
        base.OnValueChanged(value);
        if( _viewType._bUseInteractable)
        {
            _viewType._buttons[_currentPageIndex].interactable = true;
            _viewType.ButtonEvent(_currentPageIndex);
        }        
    }

}
