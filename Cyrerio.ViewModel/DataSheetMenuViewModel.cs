/*
 * Keeps one DataSheetModel per tab in Management and selects the current one through Token. A file
 * chosen in the file dialog opens the import dialog, or is sent to an already open dialog as a
 * ReloadExcelFileMessage. When import finishes, a DataSheetInitializedMessage rebuilds DataFields
 * from the selected columns and broadcasts the new import status. Unloading asks for confirmation,
 * then clears the model and tells other view models.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common;
using Cyrerio.Common.IoC;
using Cyrerio.Define;
using Cyrerio.Define.EventArgsFilter;
using Cyrerio.Model;
using Cyrerio.ViewModel.Common;
using Cyrerio.ViewModel.Message;
using System;
using System.Collections.ObjectModel;
using System.IO;

namespace Cyrerio.ViewModel
{
    public class DataSheetMenuViewModel : BaseManagementViewModel<DataSheetModel>
    {
        /// <summary>
        /// True only while the modal import dialog in Show is open; OpenFileDialog uses it to send
        /// the chosen path to that dialog rather than opening a second one.
        /// </summary>
        private bool _isDialogOpened = false;

        /// <summary>
        /// Builds a new array on each access, so callers cannot change the list kept here.
        /// </summary>
        private string[] ValidExtension => new[] { ".xls", ".xlsx" };

        public ObservableCollection<DataFieldItemViewModel> DataFields { get; } = new ObservableCollection<DataFieldItemViewModel>();

        public DataSheetMenuViewModel(IMessenger messenger)
            : base(messenger)
        {
        }

        protected override void OnRegisterMessage(IMessenger messenger)
        {
            messenger.Register<MemoOpenedMessage>(this, OnMemoOpenedMessage);
            messenger.Register<DataSheetInitializedMessage>(this, message =>
            {
                InitializeDataFields(message.ExcelData);
            });
            // Only a message with no path opens the file dialog. A message that carries a path is
            // the one OpenFileDialog itself sends while the import dialog is open, so ignoring it
            // here stops the dialog from reopening in a loop.
            messenger.Register<ReloadExcelFileMessage>(this, message =>
            {
                if (string.IsNullOrEmpty(message.FilePath))
                {
                    OpenFileDialog();
                }
            });
        }

        /// <summary>
        /// OnTabSelectedMessage adds an entry for the tab before it sets Token, so this lookup
        /// finds the current tab's model.
        /// </summary>
        public DataSheetModel Model => Management[Token];

        /// <summary>
        /// With the two extensions this gives "Import Data", a line break, then "(.xls, .xlsx)".
        /// </summary>
        public string ImportDescription => $"Import Data{Environment.NewLine}({string.Join(", ", ValidExtension).Trim()})";

        public string FileName
        {
            // Shows only the file name part, while the setter stores whatever it receives as the
            // full FilePath.
            get => Path.GetFileName(Model.FilePath);
            set
            {
                Model.FilePath = value;
                RaisePropertyChanged(() => FileName);
            }
        }

        public bool IsImportedData => Model.DataView != null;

        /// <summary>
        /// Each read of the property creates a new command.
        /// </summary>
        public RelayCommand OnImportExcelFileCommand => new RelayCommand(OpenFileDialog);

        private void OpenFileDialog()
        {
            using (var openFileDialog = IoCProvider.GetInstance<IOpenFileDialog>())
            {
                openFileDialog.Extensions = ValidExtension;
                openFileDialog.FilterDescription = "Excel File";
                openFileDialog.ShowDialog();

                // A valid extension opens or reloads the import. A selected file with any other
                // extension shows an error box naming it. A cancelled dialog does nothing.
                if (openFileDialog.IsValidateExtensions)
                {
                    if (!_isDialogOpened) Show(openFileDialog.FilePath);
                    else MessengerInstance.Send(new ReloadExcelFileMessage(openFileDialog.FilePath));
                }
                else if (openFileDialog.IsFileSelected)
                {
                    using (var windowViewModel = IoCProvider.Construct<MessageWindowViewModel>(this))
                    {
                        windowViewModel.Message = $"{Path.GetFileName(openFileDialog.FilePath)} 파일은 유효하지 않은 파일입니다";
                        windowViewModel.ShowDialog();
                    }
                }
            }
        }

        public RelayCommand OnShowCommand => new RelayCommand(() => Show(Model.FilePath));

        private void Show(string filePath)
        {
            using (var viewModel = new ImportDataSheetDialogWindowViewModel(MessengerInstance, Model))
            {
                // The file is read only when the model has no data view yet, so reopening through
                // OnShowCommand reuses data already loaded.
                if (!IsImportedData)
                    viewModel.ReadExcelFileAsync(filePath, Model.SheetName);

                _isDialogOpened = true;
                // ShowDialog blocks until the dialog closes, which keeps the flag true for exactly
                // that span.
                viewModel.ShowDialog();
                _isDialogOpened = false;

                // No data fields means the import was not completed, so the partly loaded model is
                // cleared.
                if (DataFields.Count == 0)
                    Model.Clear();
            }
        }

        public RelayCommand<IFilterRoutedEventArgs> OnUnloadCommand => new RelayCommand<IFilterRoutedEventArgs>(e =>
        {
            using (var viewModel = IoCProvider.Construct<MessageWindowViewModel>(this, DialogControlType.ConfirmCancel))
            {
                viewModel.Message = "정말 Excel 데이터와의 연결을 끊으시겠습니까?";
                // The handler removes itself in OnReturnButtonSelected, so each dialog is
                // subscribed only once.
                viewModel.ReturnButtonSelected += OnReturnButtonSelected;
                viewModel.ShowDialog();
            }

            // Marks the routed event as handled so it goes no further.
            e.Handled = true;
        });

        private void OnReturnButtonSelected(object sender, ReturnButtonSelectedEventArgs<DialogReturnType> e)
        {
            if (sender is MessageWindowViewModel viewModel) 
            {
                viewModel.ReturnButtonSelected -= OnReturnButtonSelected;

                // Any answer other than Confirm leaves the data loaded.
                if (e.Return == DialogReturnType.Confirm)
                {
                    Unload();
                    MessengerInstance.Send(new DataSheetUnloadedMessage());
                }
            }
        }

        private void Unload()
        {
            Model.Clear();

            RaisePropertyChanged(() => IsImportedData);
            MessengerInstance.Send(new ClearHistoryMessage());
        }

        /// <summary>
        /// Creates one item per selected column, titled with that column's cell in header row
        /// RowIndex. For example, RowIndex 0 and columns {1, 3} give items with data 1 and 3,
        /// titled by the row-0 cells of those columns. A null selection leaves the list empty.
        /// </summary>
        private void InitializeDataFields(IExcelData excelData)
        {
            DataFields.Clear();
            if (Model.SelectedColumnsIndex != null)
            {
                foreach (var columnIndex in Model.SelectedColumnsIndex)
                {
                    DataFields.Add(new DataFieldItemViewModel(columnIndex, excelData.GetData(Model.RowIndex, columnIndex)));
                }
            }

            RaisePropertyChanged(() => IsImportedData);
            RaisePropertyChanged(() => FileName);
            MessengerInstance.Send(new DataImportedStatusChangedMessage(IsImportedData));
        }

        private void OnMemoOpenedMessage(MemoOpenedMessage message)
        {
            // If there is no reader, or its ExcelData is not a DataSheetModel, Management and the
            // fields are left unchanged.
            if (Singleton<MemoManager>.Instance.GetMemoReader(message.MemoInfo)?.ExcelData is DataSheetModel model)
            {
                Management[message.Id] = model;
                MessengerInstance.Send(new DataSheetInitializedMessage(model));
            }
        }

        /// <summary>
        /// A tab seen for the first time gets an empty model. The fields are then rebuilt from the
        /// tab's own model, with the model passed as the IExcelData source.
        /// </summary>
        protected override void OnTabSelectedMessage(TabSelectedMessage message)
        {
            if (!Management.ContainsKey(message.Id))
            {
                Management.Add(message.Id, new DataSheetModel());
            }

            Token = message.Id;

            InitializeDataFields(Model);
        }

        protected override void OnTabClosedMessage(Guid id)
        {
            if (Management.ContainsKey(id))
            {
                // The model is cleared before removal; an unknown tab id is ignored.
                Management[id].Clear();
                Management.Remove(id);
            }
        }
    }
}
