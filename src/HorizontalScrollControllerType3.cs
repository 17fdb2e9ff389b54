/*
 * Adds distance-based emphasis to page snapping. Each page grows toward _maxScalePercentage and
 * loses a dark mask as the scroll position nears it. MyStart pads the layout so a fully enlarged
 * first or last page sits centred. It takes half the spacing between adjacent pages as the
 * distance scale, registers OnRefresh for scroll changes and applies it once. OnRefresh recomputes
 * every page's cell size, inner scale, current-page marker and mask colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class HorizontalScrollControllerType3 : HorizontalScrollController
{
    public HorizontalScrollViewType2 _viewType2;

    /// <summary>
    /// Unscaled cell size taken from the first page; every scaled size is a multiple of it.
    /// </summary>
    Vector2 _originCellSize;
    /// <summary>
    /// Half the normalized gap between adjacent pages; it stays 0 with one page, a case OnRefresh
    /// skips.
    /// </summary>
    float _baseDistanceScaleOffset;

    public float _maxScalePercentage = 1.1f;
    public float _scaleOffsetFactor = 1.0f;
    public Color _maskColor = Color.black;
    public float _colorOffsetFactor = 4.0f;
    public float _minColorGrayScale = 0.5f;

    Vector3 _baseScale = new Vector3(1, 1, 1);

    protected override void MyStart()
    {
        base.MyStart();
        if ( _viewType2._pages.Length > 0)
        {
            _originCellSize = _viewType2._pages[0].cellSize;
            float screenWidth = GetComponent<RectTransform>().sizeDelta.x;
            // Example: width 1000, cell width 600 and a maximum of 1.1 give (1000 - 660) / 2 = 170
            // padding on each side.
            float gap = (screenWidth - _originCellSize.x * _maxScalePercentage) * 0.5f;
            HorizontalLayoutGroup layout = _scrollView._transformMenuNode.GetComponent<HorizontalLayoutGroup>();
            layout.padding.left = (int)gap;
            layout.padding.right = (int)gap;
        }

        if (_viewType2._pages.Length > 1)
        {
            // With three pages at 0, 0.5 and 1 this is 0.25.
            _baseDistanceScaleOffset = (PageNormalizedPositionX[1] - PageNormalizedPositionX[0]) * 0.5f;
        }

        _scrollRect.onValueChanged.AddListener(OnRefresh);

        OnRefresh(Vector2.zero);

    }

    protected override void Update()
    {
        base.Update();        
    }

    void OnRefresh(Vector2 value)
    {
        if (_viewType2._pages.Length > 1)
        {           
            float posX = _scrollRect.horizontalNormalizedPosition;

            for ( int i = 0; i < _viewType2._pages.Length; i++)
            {
                float distance = Mathf.Abs(PageNormalizedPositionX[i] - posX);
                // The factor falls linearly from 1 at distance 0 to 0 at the base distance. Scale
                // only exceeds 1 while factor × 1.1 > 1; with a base of 0.25 that holds only
                // within about 0.023 of a page.
                float scaleOffsetFactor = Mathf.Clamp01(
                    (_baseDistanceScaleOffset - distance / _scaleOffsetFactor) / _baseDistanceScaleOffset);
                // Dividing by _colorOffsetFactor makes the colour fade four times more slowly than
                // the scale by default, and the fade never drops below _minColorGrayScale.
                float colorOffset = Mathf.Clamp(
                    (_baseDistanceScaleOffset - distance / _colorOffsetFactor) / _baseDistanceScaleOffset,
                    _minColorGrayScale, 1.0f);
                float scalePercentage = Mathf.Clamp(
                    scaleOffsetFactor * _maxScalePercentage, 1, _maxScalePercentage);

                _viewType2._pages[i].cellSize = _originCellSize * scalePercentage;


                // Expects a fixed hierarchy: the page's first grandchild holds child 4, a marker
                // shown only on the current page, and child 5, an Image used as the mask. The mask
                // alpha is (1 - colorOffset) × 1.5, so it is 0 on the centred page and 0.75 at a
                // minimum of 0.5.
                Transform target = _viewType2._pages[i].transform.GetChild(0).GetChild(0).transform;
                target.localScale = _baseScale * scalePercentage;

                target.GetChild(4).gameObject.SetActive(_currentPageIndex == i);
                target.GetChild(5).GetComponent<Image>().color = new Color(_maskColor.r, _maskColor.g, _maskColor.b, (1 - colorOffset) * 1.5f);
            }
        }
    }

    public override void ChangePageByIndexImmediately(int pageIndex)
    {
        // Enlarges the target page to full size before the jump, ahead of any OnRefresh.
        _viewType2._pages[pageIndex].cellSize = _originCellSize * _maxScalePercentage;
        base.ChangePageByIndexImmediately(pageIndex);
    }
}
