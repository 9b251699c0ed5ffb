namespace Cyrerio.ViewModel
{
    public enum PreviewType
    {
        /// <summary>
        /// Home->Open관련, Editor->Print관련
        /// </summary>
        List,
        /// <summary>
        /// Editor->Print관련, (Edit->PrintGrid페이지)
        /// </summary>
        Grid
    }
}
