/*
 * Drives the spreadsheet import step. It reads a chosen sheet of an Excel file through ExcelReader
 * into a DataTable, shows the table as a DataView, lists the workbook's sheets as buttons, and
 * keeps the chosen row and the selected column indices on the shared DataSheetModel. Reads are
 * queued through the dispatcher service and await the reader, with IsLoading raised for the whole
 * read. Picking another sheet button re-reads the file for that sheet, and each successful read
 * rebuilds the sheet buttons and the column selection. Failures are logged and shown in modal
 * error dialogs, and the Close event asks the host to close when nothing usable was loaded.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using Cyrerio.Common;
using Cyrerio.Common.IoC;
using Cyrerio.Common.Properties;
using Cyrerio.Define;
using Cyrerio.Model;
using Cyrerio.ViewModel.Helper;
using Cyrerio.ViewModel.Message;
using Cyrerio.ViewModel.Module;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Cyrerio.ViewModel
{
    public class ExcelViewModel : BaseDataSheetMenuViewModel
    {
        /// <summary>
        /// One reader serves every read. Its GetSheetNames and SheetName are read right after
        /// ReadAsync, so they describe the last file it read.
        /// </summary>
        private ExcelReader _reader;

        private bool _isLoading;

        public event EventHandler<EventArgs> Close;
        /// <summary>
        /// Starts empty and is replaced when the model holds saved indices. The CollectionChanged
        /// handler is attached after that choice, so it follows whichever instance is kept.
        /// </summary>
        public ObservableCollection<int> SelectedColumnsIndex { get; private set; }
            = new ObservableCollection<int>();
        public ObservableCollection<ExcelSheetButtonViewModel> Sheets { get; } = new ObservableCollection<ExcelSheetButtonViewModel>();
        public ExcelViewModel(IMessenger messenger, DataSheetModel model) : base(messenger, model)
        {
            _reader = new ExcelReader();

            // A model that already carries a file path and sheet name gets its column choice and
            // sheet buttons back here. The data itself is not re-read at this point.
            InitializeSelectedColumnsIndex(model.SelectedColumnsIndex);
            InitializeSheets(model.FilePath, model.SheetName);
        }
        private void InitializeSelectedColumnsIndex(int[] selectedColumnsIndex)
        {
            if (selectedColumnsIndex != null)
            {
                SelectedColumnsIndex = new ObservableCollection<int>(selectedColumnsIndex);
            }
            SelectedColumnsIndex.CollectionChanged += OnCollectionChanged;
        }
        private void InitializeSheets(string filePath, string sheetName)
        {
            if (!string.IsNullOrWhiteSpace(filePath) &&
                !string.IsNullOrWhiteSpace(sheetName))
            {
                IoCProvider.GetSingleton<IDispatcherService>().CheckBeginInvokeOnUI(async () =>
                {
                    try
                    {
                        var sheetNames = await _reader.GetSheetNamesAsync(filePath);
                        InitializeSheets(sheetNames.ToArray(), sheetName);
                    }
                    catch (Exception exception)
                    {
                        // Any exception from the sheet-name read is logged and then shown in a
                        // modal error dialog that names the file.
                        Singleton<LogManager>.Instance.Error(Path.GetFileName(filePath) + " File not found", exception);
                        using (var messageWindow = IoCProvider.Construct<MessageWindowViewModel>(this))
                        {
                            messageWindow.Title = Languages.Menu_Error;
                            messageWindow.Message = Path.GetFileName(filePath) + " 파일을 찾을 수 없습니다" + Environment.NewLine
                                + "파일이 이동되었거나 삭제되었을 수 있습니다";
                            messageWindow.ShowDialog();
                        }

                    }
                });
            }
        }
        public bool IsLoading
        {
            get => _isLoading;
            set => Set(ref _isLoading, value);
        }
        public DataView DataView
        {
            get => Model.DataView;
            set
            {
                Model.DataView = value;
                RaisePropertyChanged(nameof(DataView));
            }
        }

        public string SheetName
        {
            get => Model.SheetName;
            set
            {
                Model.SheetName = value;
                RaisePropertyChanged(nameof(SheetName));
            }
        }

        public int RowIndex
        {
            get => Model.RowIndex;
            set
            {
                Model.RowIndex = value;
                RaisePropertyChanged(nameof(RowIndex));
            }
        }
        public RelayCommand<int> OnRadioButtonCheckedCommand
        {
            get => new RelayCommand<int>((rowIndex) =>
            {
                RowIndex = rowIndex;
            });
        }
        /// <summary>
        /// Returns void, so callers cannot await the read. Its outcome shows up through IsLoading,
        /// DataView, SheetName and Step.
        /// </summary>
        public void ReadExcelFileAsync(string filePath, string sheetName)
        {
            IoCProvider.GetSingleton<IDispatcherService>().CheckBeginInvokeOnUI(async () =>
            {
                try
                {
                    IsLoading = true;
                    var dataTable = await _reader.ReadAsync(filePath, sheetName);
                    DataTableHelper.RemoveEmptyData(ref dataTable);
                    // Throws ArgumentException when the table is empty or has at most one row; the
                    // general catch below handles it.
                    CheckInvalidData(dataTable);
                    // DataView is set before the check-box row is inserted into the same table, so
                    // the view shows that inserted row as its first line.
                    DataView = dataTable.DefaultView;
                    InitializeRowCheckBoxChecked(ref dataTable);
                    InitializeSheets(_reader.GetSheetNames().ToArray(), _reader.SheetName);
                    SheetName = _reader.SheetName;
                    // Step moves to ChooseRow only after the data and the sheet buttons are in
                    // place. Model.FilePath is stored last, so a failed read keeps the earlier
                    // path.
                    Step = ImportDataStep.ChooseRow;
                    Model.FilePath = filePath;
                }
                catch (InvalidOperationException exception)
                {
                    // An InvalidOperationException from the read is treated as missing Excel
                    // components. The user gets a dialog with a download link, and the error is
                    // logged after the dialog closes.
                    using (var messageWindow = IoCProvider.Construct<HyperlinkMessageWindowViewModel>(this))
                    {
                        messageWindow.Title = Languages.Menu_Error;
                        messageWindow.Message = new StringBuilder()
                            .AppendLine("Microsoft Excel 또는 구성요소가 설치되어 있지 않아 파일을 읽어올 수 없습니다")
                            .AppendLine("아래의 링크를 클릭하여 Microsoft Excel 의 구성요소를 설치하세요")
                            .ToString();
                        messageWindow.HyperlinkText = "구성 요소 다운로드";
                        messageWindow.NavigateUri = "https://www.microsoft.com/download/details.aspx?id=13255";
                        messageWindow.ShowDialog();
                    }
                    Singleton<LogManager>.Instance.Error("Excel or Excel Component Not Found", exception);
                }
                catch (COMException exception)
                {
                    // A COMException is treated as Excel itself not being installed and gets its
                    // own dialog and link.
                    using (var messageWindow = IoCProvider.Construct<HyperlinkMessageWindowViewModel>(this))
                    {
                        messageWindow.Title = Languages.Menu_Error;
                        messageWindow.Message = new StringBuilder()
                            .AppendLine("Microsoft Excel 이 설치되어 있지 않아 파일을 읽어올 수 없습니다")
                            .AppendLine("아래의 링크를 클릭하여 Microsoft Excel 을 설치하세요")
                            .ToString();
                        messageWindow.HyperlinkText = "Microsoft Excel 다운로드";
                        messageWindow.NavigateUri = "https://support.microsoft.com/ko-kr/office/pc-%EB%98%90%EB%8A%94-mac%EC%97%90-microsoft-365-%EB%98%90%EB%8A%94-office-2021-%EB%8B%A4%EC%9A%B4%EB%A1%9C%EB%93%9C-%EB%B0%8F-%EC%84%A4%EC%B9%98-%EB%98%90%EB%8A%94-%EB%8B%A4%EC%8B%9C-%EC%84%A4%EC%B9%98-4414eaaf-0478-48be-9c42-23adc4716658";
                        messageWindow.ShowDialog();
                    }
                    Singleton<LogManager>.Instance.Error("Excel Not Found", exception);
                }
                catch (Exception exception)
                {
                    // Every other failure, including the ArgumentException from CheckInvalidData,
                    // shows a generic read error naming the file.
                    using (var messageWindow = IoCProvider.Construct<MessageWindowViewModel>(this))
                    {
                        messageWindow.Title = Languages.Menu_Error;
                        messageWindow.Message = Path.GetFileName(filePath) + " 파일을 읽어오지 못했습니다";
                        messageWindow.ShowDialog();
                    }
                    // The host is asked to close only when nothing usable is loaded: there is no
                    // model, no view, or a view of at most one row. A failed switch to another
                    // sheet leaves the earlier view in place and the window open.
                    if (Model == null || DataView == null || DataView.Count <= 1)
                    {
                        Close?.Invoke(this, EventArgs.Empty);
                    }
                    Singleton<LogManager>.Instance.Error("Failed Read Data Sheet", exception);
                }
                finally
                {
                    // IsLoading is cleared on every path, after any modal error dialog has been
                    // closed.
                    IsLoading = false;
                }
            });
        }
        /// <summary>
        /// Old buttons are detached and removed first, so the removed buttons no longer send
        /// selection events to this view model.
        /// </summary>
        private void InitializeSheets(string[] sheetNames, string selectedSheetName)
        {
            ClearSheets();
            IoCProvider.GetSingleton<IDispatcherService>().CheckInvokeOnUI(() =>
            {
                foreach (var sheetName in sheetNames)
                {
                    var sheet = new ExcelSheetButtonViewModel(sheetName);
                    // A button is selected only when its title exactly equals the requested sheet
                    // name. If no title matches, no button is selected.
                    sheet.IsSelected = sheet.Title == selectedSheetName;
                    sheet.SelectionChanged += OnSheetSelectionChanged;
                    Sheets.Add(sheet);
                }
            });
        }
        private void ClearSheets()
        {
            IoCProvider.GetSingleton<IDispatcherService>().CheckInvokeOnUI(() =>
            {
                foreach (var sheet in Sheets)
                {
                    sheet.SelectionChanged -= OnSheetSelectionChanged;
                }
                Sheets.Clear();
            });
        }
        /// <summary>
        /// Selection is synced across all buttons before the new sheet is read. On success, that
        /// read rebuilds the buttons again.
        /// </summary>
        private void OnSheetSelectionChanged(object sender, ExcelSheetSelectionChangedEventArgs e)
        {
            foreach (var sheet in Sheets)
            {
                sheet.IsSelected = sheet.Title == e.SelectedSheetName;
            }
            // Uses the stored Model.FilePath, which ReadExcelFileAsync updates only after a
            // successful read.
            ReadExcelFileAsync(Model.FilePath, e.SelectedSheetName);
        }
        /// <summary>
        /// Copies the whole collection into a new array on each change, so the model holds a
        /// snapshot rather than the live collection.
        /// </summary>
        private void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            Model.SelectedColumnsIndex = SelectedColumnsIndex.ToArray();
        }
        protected override void OnDispose()
        {
            SelectedColumnsIndex.CollectionChanged -= OnCollectionChanged;
        }
        /// <summary>
        /// A table needs at least two rows to pass, e.g. a Rows.Count of 1 throws and a Rows.Count
        /// of 2 passes.
        /// </summary>
        private void CheckInvalidData(DataTable dataTable)
        {
            if (DataTableHelper.IsEmpty(dataTable))
            {
                throw new ArgumentException("Excel Data is Empty");
            }
            if (dataTable.Rows.Count <= 1)
            {
                throw new ArgumentException(string.Format("Invalid Excel Data (Row Count : {0})", dataTable?.Rows.Count));
            }
        }
        /// <summary>
        /// Inserts a row of check-box flags at index 0 of the table, one flag per column. With 10
        /// or fewer columns every flag is true and every index is selected, e.g. 4 columns give
        /// indices 0 to 3. With 11 or more columns every flag stays false and no column is
        /// preselected.
        /// </summary>
        private void InitializeRowCheckBoxChecked(ref DataTable dataTable)
        {
            // Clearing and each later Add raise CollectionChanged, so the model's column array is
            // rewritten at every step.
            SelectedColumnsIndex.Clear();

            bool[] args = new bool[dataTable.Columns.Count];
            for (int i = 0; i < args.Length; i++)
            {
                if (args.Length <= 10)
                {
                    args[i] = true;
                    SelectedColumnsIndex.Add(i);
                }
            }
            DataTableHelper.InsertRow(dataTable, 0, args);
        }
    }
}
