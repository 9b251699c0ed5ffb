namespace Cyrerio.ViewModel
{
    /// <summary>
    /// Contents and tabs are matched through this value. OnTabSelected selects the content whose
    /// MenuType equals the chosen tab.
    /// </summary>
    public enum MainContentType
    {
        /// <summary>
        /// HomeContentViewModel
        /// </summary>
        Home,
        /// <summary>
        /// EditorContentViewModel
        /// </summary>
        Editor
    }
}
