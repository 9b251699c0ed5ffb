/*
 * Message exposing a DataSheetModel as IExcelData plus its selected column indexes and an
 * inclusive row range.
 */
using Cyrerio.Model;

namespace Cyrerio.ViewModel.Message
{
    public class DataSheetInitializedMessage : BaseMessage
    {
        public IExcelData ExcelData { get; }
        public int[] ColumnsIndex { get; }
        public int StartRangeIndex { get; }
        public int EndRangeIndex { get; }
        /// <summary>
        /// Both ends count: start 2 and end 5 give 4.
        /// </summary>
        public int RangeCount => EndRangeIndex - StartRangeIndex + 1;

        public DataSheetInitializedMessage(DataSheetModel model)
        {
            ExcelData = model;
            ColumnsIndex = model.SelectedColumnsIndex;
            StartRangeIndex = model.StartRangeIndex;
            EndRangeIndex = model.EndRangeIndex;
        }
    }
}
