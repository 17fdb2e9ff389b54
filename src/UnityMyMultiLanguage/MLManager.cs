/*
 * Static facade over one lazily created instance that owns the MLLoader and the current language's
 * text, image and font data. Init must run first, because every other member dereferences
 * _Instance. Loading by index saves it in PlayerPrefs, sets Language to that folder name and
 * rebuilds all three data sets. Loading by name maps it to an index, optionally uses the saved
 * record, and falls back to English.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = System.Object;

namespace UnityMyMultiLanguage {
	public class MLManager {
		private MLLoader _loader;

		private MLTexts _datasText;
		private MLImages _datasImage;
		private MLFonts _datasFont;

		private string _language;

		/// <summary>
		/// When true, LoadLanguage(string) ignores the saved PlayerPrefs index and looks the name
		/// up every time.
		/// </summary>
		public static bool IsAutoDetectLanguageEveryOnAppStart = true;

		public static MLTexts Texts => _Instance._datasText;
		public static MLImages Images => _Instance._datasImage;
		public static MLFonts Fonts => _Instance._datasFont;
		public static string Language => _Instance._language;


		private static MLManager _Instance;

		private MLManager() {  }

		public static List<string> GetLanguagesType() {
			return _Instance._loader.GetLanguagesKeyword();
			}

		public static void LoadLanguageAtCurrentScene(int languageIndex, bool isReloadScene = false) {
			LoadLanguage(languageIndex);
			if (!isReloadScene) return;
			// Reloads the active scene by build index so that its objects rebuild against the new
			// data.
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
			}

		public static void LoadLanguageByRestartGame(int languageIndex) {
			// No data is rebuilt here. LoadLanguage(string) reads the stored index back only when
			// IsAutoDetectLanguageEveryOnAppStart is false.
			PlayerPrefs.SetInt("MLLoadLanguageRecord", languageIndex);
			SceneManager.LoadScene(0);
			}

		private static void LoadLanguage(int languageIndex) {
			PlayerPrefs.SetInt("MLLoadLanguageRecord", languageIndex);
			// Language holds the folder name, not the display keyword, and MLImages builds its
			// paths from it.
			_Instance._language = _Instance._loader.GetLanguagesPathKeyword()[languageIndex];
			_Instance._datasText = new MLTexts(_Instance._loader, languageIndex);
			_Instance._datasImage = new MLImages(_Instance._loader, languageIndex);
			_Instance._datasFont = new MLFonts(_Instance._loader, languageIndex);
			}

		public static void LoadLanguage(string name) {
			if (name == "Chinese") {
				name = "ChineseTraditional";
				Debug.Log("-> Found \"Chinese\" Keyword. Convert to \"ChineseTraditional\" Language.");
				}

			try {
				int index;
				if (PlayerPrefs.HasKey("MLLoadLanguageRecord") && !IsAutoDetectLanguageEveryOnAppStart) {
					index = PlayerPrefs.GetInt("MLLoadLanguageRecord");
					}
				else {
					index = _Instance.FindLanguageIndex(name);
					}

				// Example: with folders English and Japanese, the name "German" gives -1, logs a
				// warning and loads index 0.
				if (index == -1) {
					Debug.LogWarning($"-> \"{name}\" Language Support Not Found !");
					index = _Instance.FindLanguageIndex("English");
					if (index == -1) throw new Exception("-> \"English\" Language Support Not Found !");
					}

				LoadLanguage(index);
				}
			catch (Exception e) {
				Debug.LogError(e.Message);
				}
			}

		/// <summary>
		/// Creating the loader reads the keyword files. Later calls do nothing, so each entry point
		/// can call Init safely.
		/// </summary>
		public static void Init() {
			if (_Instance == null) {
				_Instance = new MLManager();
				_Instance._loader = new MLLoader();
				Debug.Log("-> My Multi-Language Ready !!");
				}
			}

		/// <summary>
		/// Matches folder names exactly, with case, and returns the first match or -1.
		/// </summary>
		private int FindLanguageIndex(string name) {
			List<string> languages = _loader.GetLanguagesPathKeyword();
			for (int i = 0; i < languages.Count; i++) {
				if (languages[i] == name) return i;
				}
			return -1;
			}
		}
	}
