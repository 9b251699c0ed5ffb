namespace Cyrerio.ViewModel.Message
{
    /// <summary>
    /// 폰트 스타일을 변경하는 메시지
    /// </summary>
    public class ChangeFontStyleMessage : BaseMessage
    {
        /// <summary>
        /// 스타일 속성 이름
        /// </summary>
        public string StylePropertyName { get; }

        /// <summary>
        /// 스타일 속성 값
        /// </summary>
        public bool Value { get; }

        /// <summary>
        /// The property is named by a plain string, so a typo or a rename is not caught at compile
        /// time.
        /// </summary>
        public ChangeFontStyleMessage(string stylePropertyName, bool value)
        {
            StylePropertyName = stylePropertyName;
            Value = value;
        }
    }
}
