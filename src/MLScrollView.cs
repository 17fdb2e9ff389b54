/*
 * Builds a language picker with one toggle per language name from MLManager inside a toggle group.
 * A button then loads the chosen language, reloads the scene and resets the attribute factory's
 * language data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityMyMultiLanguage;

public class MLScrollView : MonoBehaviour {

	public GameObject _scrollView;
	public CustomToggle _languageTogglePrefab;
	public CustomToggleGroup _customToggleGroup;
	public int _loadSceneIndex = 0;

	void Start() {
		MLManager.Init();

		List<string> languages = MLManager.GetLanguagesType();

		foreach (string item in languages) {
			CustomToggle toggle = Instantiate(_languageTogglePrefab);
			_customToggleGroup.Add(toggle);
			toggle._label.text = item;
			}

		_customToggleGroup.Select(0);
		}

	public void OnSetLanguageButtonClick() {
		// The toggles were added in GetLanguagesType order, which follows the folder list that the
		// language index refers to.
		MLManager.LoadLanguageAtCurrentScene(_customToggleGroup.GetActiveIndex(), true);
		((AttrFactory) FactoryManager.GetAttrFactory()).ResetLanguageData();
		}

	public void ShowHideScrollView() {
		_scrollView.SetActive(!_scrollView.activeInHierarchy);
		}
	}
