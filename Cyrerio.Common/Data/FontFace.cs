/*
 * Plain mutable holder for a font's name, style, weight and stretch, all kept as strings.
 */
using Cyrerio.Define.Data;

namespace Cyrerio.Common.Data
{
    /// <summary>
    /// 폰트 스타일 정보
    /// </summary>
    public class FontFace : IFontFace
    {
        public string Style { get; set; }

        public string Weight { get; set; }

        public string Stretch { get; set; }

        public string Name { get; set; }
    }
}
