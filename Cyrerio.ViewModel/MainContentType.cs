namespace Cyrerio.ViewModel
{
    public enum MainContentType
    {
        /// <summary>
        /// HomeContentsViewModel
        /// </summary>
        Home,
        /// <summary>
        /// EditorContentsViewModel
        /// </summary>
        Editor
    }
}
