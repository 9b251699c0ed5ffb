namespace Cyrerio.Define.Common
{
    /// <summary>
    /// 선택가능한 객체
    /// </summary>
    public interface ISelectable
    {
        /// <summary>
        /// 선택되었는 지 여부
        /// </summary>
        bool IsSelected { get; set; }
    }
}
