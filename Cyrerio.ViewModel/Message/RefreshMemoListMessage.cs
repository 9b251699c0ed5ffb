namespace Cyrerio.ViewModel.Message
{
    /// <summary>
    /// 메모 목록 새로고침 메시지
    /// </summary>
    public class RefreshMemoListMessage : BaseMessage
    {
        /// <summary>
        /// A bare signal. SenderHashCode stays 0 from the default base constructor.
        /// </summary>
        public RefreshMemoListMessage()
        { }
    }
}
