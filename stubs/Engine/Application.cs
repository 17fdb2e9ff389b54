// Stand-in for Unity's Application (not the engine): only the device language, read from the process's UI culture.
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Unknown }

    public static class Application
    {
        // The language of the UI culture's neutral parent by its English name, e.g. "Japanese" for ja-JP; Unknown when not listed.
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                while (!culture.IsNeutralCulture && culture.Parent != CultureInfo.InvariantCulture)
                {
                    culture = culture.Parent;
                }
                return Enum.TryParse(culture.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }
    }
}
