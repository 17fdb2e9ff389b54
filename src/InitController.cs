using System.Globalization;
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

        // The device language by its English name, e.g. "English", "Japanese" or "Chinese".
        CultureInfo culture = CultureInfo.CurrentUICulture;
        if (!culture.IsNeutralCulture && culture.Parent != CultureInfo.InvariantCulture)
        {
            culture = culture.Parent;
        }
        MLManager.Init();
        MLManager.LoadLanguage(culture.EnglishName);

        IronSourceManager.Init();
        IgaworksInitManager.Init();

        SceneManager.LoadScene(GameDefinition.SCENE_INDEX);
    }
}
