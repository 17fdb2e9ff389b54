/*
 * Holds a scroll view's pages and its radio buttons, one per page, and keeps the two in step with
 * the paired controller. Subclasses fill both lists in InitMenuButtons. RadioButtonEvent is the
 * single selection path: it resets every radio button, marks the chosen one as non-interactable
 * and enlarged, gives the controller the new target page and updates the arrow buttons. The arrow
 * handlers just ask the controller for the neighbouring page.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public abstract class HorizontalScrollView : MonoBehaviour{
    public HorizontalScrollController _scrollController;
    public Transform _transformMenuNode;
    public Transform _transformRadioButtonNode;

    public GameObject _radioButtonPrefab;
    public GameObject _objNextPageArrow;
    public GameObject _objPreviousPageArrow;
    public bool _bUseRadio= true;

    /// <summary>
    /// The controller sizes its page-position list from this list, so its order defines page
    /// indices.
    /// </summary>
    protected List<GridLayoutGroup>_listMenuPages= new List<GridLayoutGroup>();
    protected List<Button> _listRadioButtons = new List<Button>();


    private Vector3 _originRadioScale = new Vector3(1, 1, 1);
    private Vector3 _activeRadioScale= new Vector3(1.5f, 1.5f, 1.5f);

    public void InitView()
    {
        InitMenuButtons();
        ReNewRadioButtons();
    }

    public void RadioButtonEvent(int index)
    {
        ReNewRadioButtons();
        // The index must be within the radio list, which has one entry per page.
        _listRadioButtons[index].interactable = false;
        _listRadioButtons[index].gameObject.transform.localScale = _activeRadioScale;
        _scrollController.RefreshNormalizedPositionX(index);
        UpdatePageButtton( index);
    }

    public void NextPageButton()
    {
        _scrollController.ChangeNextPage();
    }
    public void PrePageButton()
    {
        _scrollController.ChangePrePage();
    }

    public void UpdatePageButtton(int index)
    {
        _objNextPageArrow.SetActive(true);
        _objPreviousPageArrow.SetActive(true);

        // With a single page, index 0 is both first and last, so both arrows hide.
        if (index == _listRadioButtons.Count -1)
        {
            _objNextPageArrow.SetActive(false);
        }

        if(index == 0)
        {
            _objPreviousPageArrow.SetActive(false);
        }
    }

    public List<GridLayoutGroup> GetMenuButtonLayer()
    {
        return _listMenuPages;
    }

    protected virtual void InitMenuButtons()
    {
    }

    private void ReNewRadioButtons()
    {
        foreach (Button radioButton in _listRadioButtons)
        {
            radioButton.interactable = true;
            radioButton.gameObject.transform.localScale = _originRadioScale;
        }
    }
}
