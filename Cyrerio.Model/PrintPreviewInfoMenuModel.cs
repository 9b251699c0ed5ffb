/*
 * Holds the preview data range and a row index kept between 1 and EndRangeIndex.
 */
namespace Cyrerio.Model
{
    public class PrintPreviewInfoMenuModel
    {
        public int StartRangeIndex { get; set; }

        public int EndRangeIndex { get; set; }

        private int _rowIndex = 1;

        public int RowIndex
        {
            get => _rowIndex;
            set
            {
                // Values out of range are ignored; while EndRangeIndex is still 0, every
                // assignment is rejected and RowIndex stays 1.
                if (value >= 1 && value <= EndRangeIndex)
                {
                    _rowIndex = value;
                }
            }
        }

        public PrintPreviewInfoMenuModel()
        {
        }
    }
}
