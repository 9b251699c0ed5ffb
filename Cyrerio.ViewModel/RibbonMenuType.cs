namespace Cyrerio.ViewModel
{
    /// <summary>
    /// Ribbon 메뉴의 타입
    /// </summary>
    public enum RibbonMenuType
    {
        ToolBar,
        LayerList,
    }
}
