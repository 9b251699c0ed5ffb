namespace Cyrerio.ViewModel.Message
{
    /// <summary>
    /// 최근 열람 메모 추가 메시지
    /// </summary>
    public class AddOpenRecentItemMessage : BaseMessage
    {
        public string Path { get; }

        /// <summary>
        /// The path is stored as given. Null or empty is not rejected.
        /// </summary>
        public AddOpenRecentItemMessage(string path)
        {
            Path = path;
        }
    }
}
