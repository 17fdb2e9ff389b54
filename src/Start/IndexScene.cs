// Stand-in for the Unity scene "Index" (build index 1): the title, chapter choice, language list and developer buttons.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneKit;

public static class IndexScene
{
    /// <summary>
    /// Creates the Index hierarchy under one Canvas and wires each IndexView field and each button
    /// to IndexController; the selection, language and black-frame objects start hidden.
    /// </summary>
    public static void Build()
    {
        Basics();
        var canvas = Make("Canvas", null, typeof(Canvas));
        var controller = Make<IndexController>("IndexController", canvas);
        // The view sits on the controller's own object and is stored on the controller before its
        // fields are set.
        var view = controller._indexView = controller.gameObject.AddComponent<IndexView>();
        view._buttonIsSound = Make("_buttonIsSound", canvas, typeof(Image), typeof(Button)).GetComponent<Button>();
        view._buttonIsMusic = Make("_buttonIsMusic", canvas, typeof(Image), typeof(Button)).GetComponent<Button>();
        view._objStartAnim = Make("_objStartAnim", canvas);
        view._objStartButton = Click(Make<Button>("_objStartButton", canvas), controller.OnButtonGameStart_Click).gameObject;
        view._objSelectStage = Make("_objSelectStage", canvas);
        // The chapter buttons are children of this object, so hiding it hides both.
        view._objSelectStage.SetActive(false);
        view._buttonChapters = new Button[2];
        for (int i = 0; i < view._buttonChapters.Length; i++)
        {
            // A copy per pass: a lambda capturing i itself would share the one loop variable, and
            // both buttons would call OnButtonChapter_Click(2).
            int chapter = i;
            view._buttonChapters[i] = Click(Make<Button>("_buttonChapters" + i, view._objSelectStage), () => controller.OnButtonChapter_Click(chapter));
        }
        foreach (var handler in new UnityAction[] { controller.OnButtonClearFirstLogin_Click, controller.OnButtonGetAllCharacter, controller.OnButtonSkipTutorialClick,
            controller.OnButtonAllStage, controller.OnButtonAllChapter, controller.OnButtonMoneyMax, controller.OnButtonGachaTicketMax })
        {
            // Each developer button is named after its handler's method, e.g. OnButtonMoneyMax.
            Click(Make<Button>(handler.Method.Name, canvas), handler);
        }

        var languages = Make<MLScrollView>("MLScrollView", canvas);
        Click(Make<Button>("ShowHideScrollView", languages), languages.ShowHideScrollView);
        languages._scrollView = Make("_scrollView", languages);
        languages._scrollView.SetActive(false);
        languages._customToggleGroup = Make<CustomToggleGroup>("_customToggleGroup", languages._scrollView);
        Click(Make<Button>("OnSetLanguageButtonClick", languages._scrollView), languages.OnSetLanguageButtonClick);
        // The toggle is built as a prefab and kept in _languageTogglePrefab, not added to the
        // language list.
        var toggle = Prefab("LanguageToggle", typeof(CustomToggle)).GetComponent<CustomToggle>();
        toggle._label = Make<Text>("_label", toggle);
        languages._languageTogglePrefab = toggle;

        view._objBlackFrame = Make("_objBlackFrame", canvas, typeof(Image), typeof(AnimationEvent));
        view._objBlackFrame.SetActive(false);
        var events = view._objBlackFrame.GetComponent<AnimationEvent>();
        // The frame's _eventOnEnd is a fresh UnityEvent whose only listener is the controller's
        // scene change.
        events._eventOnEnd = new UnityEvent();
        events._eventOnEnd.AddListener(controller.OnChangeScene_Invoke);
        EndsIn(view._objBlackFrame, "OnEnd_Invoke");
        Fill(view);
    }
}
