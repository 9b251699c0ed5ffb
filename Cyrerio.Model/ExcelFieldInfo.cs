namespace Cyrerio.Model
{
    /// <summary>
    /// Pairs a field title with its column.
    /// </summary>
    public struct ExcelFieldInfo
    {
        public ExcelFieldInfo(string title, int columnIndex)
        {
            Title = title;
            ColumnIndex = columnIndex;
        }

        /// <summary>
        /// index로 찾은 Excel Data Field Title
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Field에 대응되는 ColumnIndex
        /// </summary>
        public int ColumnIndex { get; }

        /// <summary>
        /// Returns Title so that lists show the field name.
        /// </summary>
        public override string ToString() => Title;
    }
}
