/*
 * Holds the path pieces and file names that MLLoader, MLFonts and MLImages join into
 * Resources.Load paths. Those paths are relative to a Resources folder and have no extension, so
 * the load code uses basePathSimple.
 */
using UnityEngine;

namespace UnityMyMultiLanguage {
	public static class MLDefinition {
		public const string basePath = "/Resources/UnityMyMultiLanguage";
		public const string basePathSimple = "UnityMyMultiLanguage";

		public const string basePathImageSimple = "Images";
		public const string basePathFontSimple = "Fonts";

		public const string basePathMLText = "/UnityMyMultiLanguage/Scripts/Main/MLTexts.cs";
		public const string basePathMLImage = "/UnityMyMultiLanguage/Scripts/Main/MLImages.cs";

		/// <summary>
		/// The leading slash lets these follow a language folder name directly, e.g.
		/// "UnityMyMultiLanguage/" + "English" + "/LanguageText".
		/// </summary>
		public const string languageTextFileName = "/LanguageText";
		public const string languageImageFileName = "/LanguageImage";
		public const string languageFontFileName = "/LanguageFont";

		public const string pathKeywordFileName = "/LanguagesPathKeyword";
		public const string keywordFileName = "/LanguageKeyword";

		public const string fileTextType = ".txt";

		/// <summary>
		/// Lists both line endings so that files saved either way split into lines.
		/// </summary>
		public static readonly string[] mlSplitPatterns = { "\n", "\r\n" };
		}
	}
