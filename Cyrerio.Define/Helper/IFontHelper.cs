/*
 * Font lookup contract: list installed family names, test for one by name, and get a family's
 * faces.
 */
using Cyrerio.Define.Data;

namespace Cyrerio.Define.Helper
{
    /// <summary>
    /// 폰트를 조작하는 Helper
    /// </summary>
    public interface IFontHelper
    {
        string[] InstalledFontFamilies { get; }

        bool IsContain(string fontName);

        IFontFace[] GetFontFamilyFaces(string fontFamilyName);
    }
}
