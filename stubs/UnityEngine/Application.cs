// Stand-in for Unity's Application and SystemLanguage (not Unity): language from LC_ALL, LC_MESSAGES, LANG.
using System;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Japanese, Korean, Spanish, Unknown
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = null;
                foreach (string v in new[] { "LC_ALL", "LC_MESSAGES", "LANG" })
                {
                    lang = Environment.GetEnvironmentVariable(v);
                    if (!string.IsNullOrEmpty(lang)) break;
                }
                // Gives only Chinese or English, unlike Unity, which reports any supported
                // language.
                return lang != null && lang.StartsWith("zh", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Chinese : SystemLanguage.English;
            }
        }
    }
}
