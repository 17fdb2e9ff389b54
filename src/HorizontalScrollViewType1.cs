/*
 * Instantiates _PageCount page prefabs, each with its own radio button wired to select that page.
 * It then spreads _ButtonCount content buttons across the pages, _ButtonCountInOnePage to a page,
 * and starts with the first radio button selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class HorizontalScrollViewType1 : HorizontalScrollView {
    public GameObject _menuPagePrefab;
    public GameObject _menuContentButtonPrefab;

    public int _PageCount = 3;
    public int _ButtonCount = 30;
    public int _ButtonCountInOnePage = 12;

    protected override void InitMenuButtons()
    {
        // Instentiate MenuPanel
        for (int i = 0; i < _PageCount; i++)
        {
            GameObject instanceMenuLayerPrefab = Instantiate(_menuPagePrefab, _transformMenuNode, false);
            GridLayoutGroup layer = instanceMenuLayerPrefab.GetComponent<GridLayoutGroup>();
            _listMenuPages.Add(layer);


            GameObject instanceButtonPrefab = Instantiate(_radioButtonPrefab, _transformRadioButtonNode, false);
            Button button = instanceButtonPrefab.GetComponent<Button>();
            // Copies the loop variable so each click handler keeps its own page index.
            int pageIndex = i;
            button.onClick.AddListener(() => RadioButtonEvent(pageIndex));
            _listRadioButtons.Add(instanceButtonPrefab.GetComponent<Button>());
        }

        for ( int i = 0; i < _ButtonCount; i++)
        {
            // Integer division fills pages in order: 30 buttons at 12 per page go 12, 12 and 6
            // into pages 0 to 2. The result must stay below _PageCount.
            Instantiate(_menuContentButtonPrefab, _listMenuPages[i / _ButtonCountInOnePage].transform, false);
        }        

        // Needs at least one page.
        _listRadioButtons[0].interactable = false;
    }

}
