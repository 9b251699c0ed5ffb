/*
 * Hamburger menu actions: save, save as, close document and program info. The attached
 * EnumDescriptionConverter lets each value be shown by its Description text.
 */
using Cyrerio.Common.Helper;
using System.ComponentModel;

namespace Cyrerio.ViewModel
{
    [TypeConverter(typeof(EnumDescriptionConverter<HamburgerMenuType>))]
    public enum HamburgerMenuType
    {
        [Description("저장하기")]
        Save,
        [Description("다른 이름으로 저장하기")]
        SaveAs,
        [Description("문서 닫기")]
        Close,
        [Description("프로그램 정보")]
        ProgramInfo,
    }
}
