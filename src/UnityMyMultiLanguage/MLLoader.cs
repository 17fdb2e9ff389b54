/*
 * Reads language setup text assets from Resources: a list of language folder names, one display
 * keyword per folder, and each language's text, image and font files. The constructor loads the
 * folder list and keywords once. The Get...Data methods take an index into that folder list and
 * parse that language's file again on every call. Parsing splits on line breaks, drops empty lines
 * and strips spaces around the first '='.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = System.Object;

namespace UnityMyMultiLanguage {
	public class MLLoader {

		private List<string> _pathKeyword;
		private List<string> _keyword;

		public MLLoader() {
			this.SetLanguageKey();
		}

		private void SetLanguageKey() {
			TextAsset datas = Resources.Load<TextAsset>($"{MLDefinition.basePathSimple}{MLDefinition.pathKeywordFileName}");
			_pathKeyword = this.SerializeData(datas.text);

			_keyword = new List<string>();

			foreach (string item in _pathKeyword) {
				TextAsset keywordAsset = Resources.Load<TextAsset>($"{MLDefinition.basePathSimple}/{item}{MLDefinition.keywordFileName}");
				// The first non-empty line of each folder's keyword file becomes its display name,
				// so _keyword stays index-aligned with _pathKeyword.
				_keyword.Add(keywordAsset.text.Split(MLDefinition.mlSplitPatterns, System.StringSplitOptions.RemoveEmptyEntries)[0]);
				}
			}

		public List<string> GetLanguagesPathKeyword() => _pathKeyword;
		public List<string> GetLanguagesKeyword() => _keyword;

		public Dictionary<string, string> GetLanguageTextData(int languageIndex) {
			
			TextAsset datas = Resources.Load<TextAsset>($"{MLDefinition.basePathSimple}/{_pathKeyword[languageIndex]}{MLDefinition.languageTextFileName}");
			List<string> lines = this.SerializeData(datas.text);

			Dictionary<string, string> data = new Dictionary<string, string>();

			foreach (string item in lines) {
				// Lines with brackets or "//" are skipped, so no value can contain those
				// characters.
				if (item.Contains("[") || item.Contains("]") || item.Contains("//") || item.Contains("\n") || item.Contains("\r\n")) continue;
				string clearItems = this.ClearLanguageDataInvalidSpace(item);
				string[] pieces = clearItems.Split(new[] { "=" }, System.StringSplitOptions.RemoveEmptyEntries);
				// The key is the text before the first '=' and the value is the next non-empty
				// piece, with a literal backslash-n turned into a newline. A line with no value
				// throws on pieces[1], and a repeated key throws from Add.
				data.Add(pieces[0], pieces[1].Replace("\\n", "\n"));
				}

			return data;
			}

		public Dictionary<string, string> GetLanguageImageData(int languageIndex) {

			TextAsset datas = Resources.Load<TextAsset>($"{MLDefinition.basePathSimple}/{_pathKeyword[languageIndex]}{MLDefinition.languageImageFileName}");
			List<string> lines = this.SerializeData(datas.text);

			Dictionary<string, string> data = new Dictionary<string, string>();

			foreach (string item in lines) {
				if (item.Contains("\n") || item.Contains("\r\n") || item.Contains("//")) continue;  //It's comment break!
				// Image lines have no '=', so every space is removed and the cleaned name serves
				// as both key and value.
				string clearItems = this.ClearLanguageDataInvalidSpace(item);
				data.Add(clearItems, clearItems);
				}

			return data;
			}

		public List<string> GetLanguageFontData(int languageIndex) {

			// The font list sits inside the language's Fonts folder, while the text and image
			// files sit at the folder root.
			TextAsset datas = Resources.Load<TextAsset>($"{MLDefinition.basePathSimple}/{_pathKeyword[languageIndex]}/{MLDefinition.basePathFontSimple}{MLDefinition.languageFontFileName}");
			List<string> lines = this.SerializeData(datas.text);

			List<string> data = new List<string>();

			foreach (string item in lines) {
				if (item.Contains("\n") || item.Contains("\r\n") || item.Contains("//")) continue;  //It's comment break!
				string clearItems = this.ClearLanguageDataInvalidSpace(item);
				data.Add(clearItems);
				}

			return data;
			}

		/// <summary>
		/// RemoveEmptyEntries drops empty lines, but a line made only of spaces survives.
		/// </summary>
		private List<string> SerializeData(string text) {
			string[] linesText = text.Split(MLDefinition.mlSplitPatterns, System.StringSplitOptions.RemoveEmptyEntries);
			return new List<string>(linesText);
			}

		/// <summary>
		/// Removes every space before the first '=' and the run of spaces right after it, keeping
		/// spaces inside the value. Example: " hello = Hi there" becomes "hello=Hi there". A line
		/// without '=' loses all its spaces.
		/// </summary>
		private string ClearLanguageDataInvalidSpace(string item) {
			bool beforeSeparator = true;
			int offset = 0;
			StringBuilder clearItem = new StringBuilder(item);

			for (int i = 0; i < item.Length; i++) {
				if (item[i] != ' ' && !beforeSeparator) break;

				if (item[i] == ' ') {
					// offset counts the characters already removed, so i - offset points at the
					// same character in the shrinking builder.
					clearItem.Remove(i - offset, 1);
					offset++;
					}
				else if (item[i] == '=') {
					beforeSeparator = false;
					}
				}
			return clearItem.ToString();
			}
		}
	}
