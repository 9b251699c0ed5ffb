namespace Cyrerio.Common.CommonEnum
{
    /// <summary>
    /// 드래그 앤 드롭 정보
    /// </summary>
    public static class DragDropInfo
    {
        /// <summary>
        /// 드래그 데이터 종류 (DragDropData 가 이름만 쓴다)
        /// </summary>
        public enum Type
        {
        }
    }
}
