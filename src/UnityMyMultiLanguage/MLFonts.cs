/*
 * Loads up to three fonts for one language. Each name in the language's font list is sorted by
 * whether it contains "-Normal", "-Bold" or "-Italic", and is then loaded from that language's
 * Fonts folder.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityMyMultiLanguage {
	public class MLFonts {

		private Font _fontNormal;
		private Font _fontBold;
		private Font _fontItalic;

		public MLFonts(MLLoader loader, int languageIndex) {
			List<string> fontNames = loader.GetLanguageFontData(languageIndex);
			// The checks run in order, so a name containing both "-Normal" and "-Bold" fills only
			// the normal slot. A later name of the same style replaces an earlier one, and a style
			// that is not listed leaves its property null.
			foreach (string item in fontNames) {
				if (item.Contains("-Normal")) {
					_fontNormal = Resources.Load<Font>($"{MLDefinition.basePathSimple}/{loader.GetLanguagesPathKeyword()[languageIndex]}/Fonts/{item}");
				}
				else if (item.Contains("-Bold")) {
					_fontBold = Resources.Load<Font>($"{MLDefinition.basePathSimple}/{loader.GetLanguagesPathKeyword()[languageIndex]}/Fonts/{item}");
				}
				else if (item.Contains("-Italic")) {
					_fontItalic = Resources.Load<Font>($"{MLDefinition.basePathSimple}/{loader.GetLanguagesPathKeyword()[languageIndex]}/Fonts/{item}");
				}
			}
		}

		public Font FontNormal => _fontNormal;
		public Font FontBold => _fontBold;
		public Font FontItalic => _fontItalic;
		}
	}
