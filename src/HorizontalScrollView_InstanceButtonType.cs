/*
 * Creates _ButtonCount pages from one prefab, each holding a button, plus a radio button per page.
 * Before each copy, an optional callback may change the prefab, so each copy takes the prefab's
 * state at that moment. Page buttons stay non-interactable except the selected one, which
 * ButtonEvent enables. The prefab's own Images and Texts are kept afterwards as base colours for
 * the controller's tinting.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HorizontalScrollView_InstanceButtonType : HorizontalScrollView {

    public GridLayoutGroup[] _pages;
    public GameObject _menuPagePrefab;

    /// <summary>
    /// Receives the shared prefab itself, not the new instance.
    /// </summary>
    public delegate void InitPrefab(GameObject prefabe);
    public InitPrefab InitPrefabFunction;

    public Image[] _images;
    public Text[] _texts;



    /// <summary>
    /// One page button per page, in page order, so a page index also indexes this list.
    /// </summary>
    public List<Button> _buttons = new List<Button>();    public int _ButtonCount = 30;    public bool _bUseInteractable = true;
    protected override void InitMenuButtons()
    {        
        for ( int i = 0; i < _ButtonCount; i++)
        {
            if (InitPrefabFunction != null)
                InitPrefabFunction.Invoke(_menuPagePrefab);


            GameObject instanceMenuLayerPrefab = Instantiate(_menuPagePrefab, _transformMenuNode, false);
            GridLayoutGroup layer = instanceMenuLayerPrefab.GetComponent<GridLayoutGroup>();
            _listMenuPages.Add(layer);

            // Takes the first Button found under the new page; the page prefab needs one.
            var pageButton = instanceMenuLayerPrefab.GetComponentInChildren<Button>();            
            pageButton.interactable = false;
            _buttons.Add(pageButton);

            GameObject instanceButtonPrefab = Instantiate(_radioButtonPrefab, _transformRadioButtonNode, false);
            Button button = instanceButtonPrefab.GetComponent<Button>();
            int pageIndex = i;
            button.onClick.AddListener(() => RadioButtonEvent(pageIndex));
            _listRadioButtons.Add(instanceButtonPrefab.GetComponent<Button>());
        }        
        // Replaces the inspector array with the created pages, so controllers reading _pages see
        // them.
        _pages = _listMenuPages.ToArray();

        _listRadioButtons[0].interactable = false;
        if (_bUseInteractable)
        {
            ButtonEvent(0);
        }
        // The Images include inactive ones, while the Texts are only the active ones; the
        // controller pairs them by index with each page's children.
        _images = _menuPagePrefab.GetComponentsInChildren<Image>(true);
        _texts = _menuPagePrefab.GetComponentsInChildren<Text>();
    }


    /// <summary>
    /// Disables every page button, then enables only the one at index.
    /// </summary>
    public void ButtonEvent( int index)
    {
        ReNewButton();
        _buttons[index].interactable = true;
    }

    private void ReNewButton()
    {
        foreach (Button button in _buttons)
        {
            button.interactable = false;
        }
    }
}
