/*
 * Reports the fonts installed on the system and the typefaces of a family, giving names in the
 * current UI culture where the font provides them. Each access to InstalledFontFamilies rebuilds
 * the list from Fonts.SystemFontFamilies. IsContain and any repeated caller therefore pay for a
 * full enumeration and sort every time.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using System.Windows.Markup;

using Cyrerio.Common.Data;
using Cyrerio.Define.Data;
using Cyrerio.Define.Helper;


namespace Cyrerio.UiModule.Helper
{
    /// <summary>
    /// Font helper.
    /// </summary>
    public class FontHelper : IFontHelper
    {
        public string[] InstalledFontFamilies
        {
            get
            {
                // Sorting uses Source, the internal family name, not the localized name that is
                // returned. The result can look out of order in cultures with translated names.
                return Fonts.SystemFontFamilies
                    .OrderBy(fontFamily => fontFamily.Source)
                    .Select(fontFamily => fontFamily.FamilyNames.ContainsKey(XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.Name)) ?
                        fontFamily.FamilyNames[XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.Name)] : fontFamily.Source)
                    .OfType<string>()
                    .ToArray();
            }
        }

        public bool IsContain(string fontName)
        {
            // The match is against the localized names, is case-sensitive and is exact. A font
            // must be asked for by the name this list shows.
            return InstalledFontFamilies.Contains(fontName);
        }

        public IFontFace[] GetFontFamilyFaces(string fontFamilyName)
        {
            var fontFamily = new FontFamily(fontFamilyName);

            var fontFaces = new List<IFontFace>();

            foreach (var familyTypeface in fontFamily.FamilyTypefaces)
            {
                var fontFace = new FontFace()
                {
                    Style = familyTypeface.Style.ToString(),
                    Weight = familyTypeface.Weight.ToString(),
                    Stretch = familyTypeface.Stretch.ToString(),
                };

                fontFace.Name = GetFamilyTypefaceName(familyTypeface);

                fontFaces.Add(fontFace);
            }

            return fontFaces.ToArray();
        }

        public static string GetFamilyTypefaceName(FamilyTypeface familyTypeface)
        {
            var language = XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.Name);
            if (familyTypeface.AdjustedFaceNames.ContainsKey(language))
            {
                return familyTypeface.AdjustedFaceNames[language];
            }

            // With no name in the current culture, the loop keeps the value of the last entry
            // enumerated. With no face names at all, the result is an empty string.
            string name = string.Empty;
            foreach (var item in familyTypeface.AdjustedFaceNames)
            {
                name = item.Value;
            }
            return name;
        }
    }
}
