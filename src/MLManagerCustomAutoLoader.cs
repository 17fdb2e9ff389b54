/*
 * On Awake, sets up the language manager, loads the language at _autoLoadLanguageIndex and reloads
 * the active scene.
 */
using UnityEngine;
using UnityMyMultiLanguage;

public class MLManagerCustomAutoLoader : MonoBehaviour{

	public int _autoLoadLanguageIndex = 0;

	void Awake() {
		MLManager.Init();
		MLManager.LoadLanguageAtCurrentScene(_autoLoadLanguageIndex, true);
		Debug.Log("My Multi-Language Auto loaded !!");
		}
	}
