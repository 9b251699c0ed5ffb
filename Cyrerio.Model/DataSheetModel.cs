/*
 * Tracks the state of a spreadsheet import: file path, wizard step, loaded DataView and sheet
 * name, header row index, chosen columns and data range. Setters raise events, except those of the
 * two range indexes, and DataView and SheetName share DataChanged by sending both current values.
 * GetData reads cells through the DataView, and the SelectedColumnsIndex setter uses it to send
 * the header row text of the chosen columns.
 */
using System;
using System.Data;
using System.Linq;

namespace Cyrerio.Model
{
    public class DataSheetModel : IExcelData
    {
        public event EventHandler<ExcelFilePathChangedEventArgs> FilePathChanged;
        public event EventHandler<StepChangedEventArgs> StepChanged;
        public event EventHandler<ExcelDataChangedEventArgs> DataChanged;
        public event EventHandler<ExcelRowIndexChanged> RowIndexChanged;
        public event EventHandler<ExcelSelectedColumnsIndexChanged> SelectedColumnsIndexChanged;

        private string _filePath;
        public string FilePath
        {
            get => _filePath;
            set
            {
                _filePath = value;
                FilePathChanged?.Invoke(this, new ExcelFilePathChangedEventArgs(value));
            }
        }

        private ImportDataStep _step;
        public ImportDataStep Step 
        {
            get => _step;
            set
            {
                _step = value;
                StepChanged?.Invoke(this, new StepChangedEventArgs(value));
            }
        }

        private DataView _dataView;
        public DataView DataView
        {
            get => _dataView;
            set
            {
                // Sends the current SheetName along with the view, so listeners always get the
                // pair, whichever half changed.
                _dataView = value;
                DataChanged?.Invoke(this, new ExcelDataChangedEventArgs(value, SheetName));
            }
        }

        private string _sheetName;
        public string SheetName
        {
            get => _sheetName;
            set
            {
                _sheetName = value;
                DataChanged?.Invoke(this, new ExcelDataChangedEventArgs(DataView, value));
            }
        }

        private int _rowIndex = 1;
        public int RowIndex { 
            get => _rowIndex;
            set
            {
                _rowIndex = value;
                RowIndexChanged?.Invoke(this, new ExcelRowIndexChanged(value));
            }
        }

        private int[] _selectedColumnsIndex;

        /// <summary>
        ///  Selected ColumnIndex according to the order
        /// </summary>
        public int[] SelectedColumnsIndex
        {
            get => _selectedColumnsIndex;
            set
            {
                _selectedColumnsIndex = value;

                // GetData needs a DataView, so without one, or when the value is null, the array
                // is stored silently. Example: RowIndex 1 and columns [2, 0] send the cells of
                // view row 1 at columns 2 and 0, in that order.
                if (DataView != null && value != null)
                {
                    SelectedColumnsIndexChanged?.Invoke(this, new ExcelSelectedColumnsIndexChanged(value, value.Select(index => GetData(RowIndex, index)).ToArray()));
                }
            }
        }

        public int StartRangeIndex { get; set; } = 0;

        public int EndRangeIndex { get; set; } = 0;

        /// <summary>
        /// The row index goes through the DataView, so it follows the view's sort and filter;
        /// Convert.ToString turns a DBNull cell into an empty string, and an index out of range
        /// throws.
        /// </summary>
        public string GetData(int rowIndex, int columnIndex) => Convert.ToString(DataView[rowIndex].Row[columnIndex]);

        /// <summary>
        /// Disposes the view before dropping it. The null DataView and the empty SheetName each
        /// raise DataChanged, while a null SelectedColumnsIndex raises nothing. FilePath stays as
        /// it is.
        /// </summary>
        public void Clear()
        {
            this.Step = ImportDataStep.Unknown;
            this.DataView?.Dispose();
            this.DataView = null;
            this.SheetName = string.Empty;
            this.RowIndex = 1;
            this.SelectedColumnsIndex = null;
            this.StartRangeIndex = 0;
            this.EndRangeIndex = 0;
        }

        /// <summary>
        /// The new instance has no subscribers, so its setters raise nothing; DataView and the
        /// column array are the same objects as in this model.
        /// </summary>
        public object Clone()
        {
            return new DataSheetModel
            {
                Step = Step,
                FilePath = FilePath,
                DataView = DataView,
                SheetName = SheetName,
                RowIndex = RowIndex,
                SelectedColumnsIndex = SelectedColumnsIndex,
                StartRangeIndex = StartRangeIndex,
                EndRangeIndex = EndRangeIndex,
            };
        }
    }
}
