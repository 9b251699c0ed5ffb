namespace Cyrerio.Common.CommonEnum
{
    /// <summary>
    /// 드래그 앤 드롭 정보
    /// </summary>
    public static class DragDropInfo
    {
        /// <summary>
        /// 드래그 데이터 종류 (레이어 메뉴, 데이터 필드, 파일)
        /// </summary>
        public enum Type
        {
            Layer,
            DataField,
            File,
        }
    }
}
