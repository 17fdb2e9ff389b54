/*
 * Looks up a Texture2D or Sprite by key under the current language's Images folder in Resources.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityMyMultiLanguage {
	public class MLImages {

		private readonly Dictionary<string, string> _data;

		public MLImages(MLLoader loader, int languageIndex) {
			_data = loader.GetLanguageImageData(languageIndex);
		}

		public Texture2D GetTexture2d(string key) {
			// The folder comes from MLManager.Language, the language loaded most recently, rather
			// than from the constructor's index. Resources.Load returns null when no asset
			// matches.
			string path = $"{MLDefinition.basePathSimple}/{MLManager.Language}/{MLDefinition.basePathImageSimple}/{key}";
			return Resources.Load<Texture2D>(path);
		}

		public Sprite GetSprite(string key) {
			string path = $"{MLDefinition.basePathSimple}/{MLManager.Language}/{MLDefinition.basePathImageSimple}/{key}";
			return Resources.Load<Sprite>(path);
		}
		}
	}
