using System.Globalization;

namespace GameKit
{
    /// <summary>
    /// A language by its English name; code is its two-letter ISO code, the folder of its strings.
    /// </summary>
    public class Language
    {
        public string name;
        public string code;

        public static Language Create(string name)
        {
            Language language = new Language();
            language.name = name;
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
            {
                if (culture.EnglishName == name)
                {
                    language.code = culture.TwoLetterISOLanguageName;
                    break;
                }
            }
            return language;
        }
    }
}
