/*
 * Uses pages already placed in the scene through _pages instead of creating them, adds a radio
 * button for each page, and starts with the first one selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class HorizontalScrollViewType2 : HorizontalScrollView {
    public GridLayoutGroup[] _pages;

    protected override void InitMenuButtons()
    {
        // Instentiate MenuPanel
        for (int i = 0; i < _pages.Length; i++)
        {
            _listMenuPages.Add(_pages[i]);

            GameObject instanceButtonPrefab = Instantiate(_radioButtonPrefab, _transformRadioButtonNode, false);
            Button button = instanceButtonPrefab.GetComponent<Button>();
            int pageIndex = i;
            button.onClick.AddListener(() => RadioButtonEvent(pageIndex));
            _listRadioButtons.Add(instanceButtonPrefab.GetComponent<Button>());
        }
        // Needs at least one entry in _pages.
        _listRadioButtons[0].interactable = false;
    }
}
