using UnityEngine;
using UnityEngine.SceneManagement;
using UnityMyMultiLanguage;

/// <summary>
/// Boot of the Init scene: runs once the kept managers of the scene have woken, then opens the title.
/// </summary>
public class InitController : MonoBehaviour
{
    void Start()
    {
        SaveManager.LoadData();

        MLManager.Init();
        MLManager.LoadLanguage(Application.systemLanguage.ToString());

        IronSourceManager.Init();
        IgaworksInitManager.Init();

        SceneManager.LoadScene(GameDefinition.SCENE_INDEX);
    }
}
