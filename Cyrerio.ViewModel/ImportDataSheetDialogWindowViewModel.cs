/*
 * Data import dialog that hosts an Excel viewer and a data processor, both built for the same
 * DataSheetModel. The dialog closes when the viewer raises Close or when a
 * DataSheetInitializedMessage arrives. A ReloadExcelFileMessage reloads a file into the viewer.
 * Disposal detaches the viewer handler, unregisters and disposes both children, and then disposes
 * the base.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.IoC;
using Cyrerio.Model;
using Cyrerio.ViewModel.Message;
using System;

namespace Cyrerio.ViewModel
{
    public class ImportDataSheetDialogWindowViewModel : BaseWindowViewModel
    {
        public ImportDataSheetDialogWindowViewModel(IMessenger messenger, DataSheetModel model) : base(messenger)
        {
            // Both children are constructed with this dialog and the same model instance.
            ExcelView = IoCProvider.Construct<ExcelViewModel>(this, model);
            ExcelView.Close += OnExcelViewClose;
            ExcelDataProcessorView = IoCProvider.Construct<ExcelDataProcessorViewModel>(this, model);
        }

        public override string Title => "데이터 가져오기";

        public ExcelViewModel ExcelView { get; }

        public ExcelDataProcessorViewModel ExcelDataProcessorView { get; }

        protected override void OnRegisterMessage(IMessenger messenger)
        {
            messenger.Register<ReloadExcelFileMessage>(this, message =>
            {
                // Null or empty paths are ignored, and a reload passes no sheet name.
                if (!string.IsNullOrEmpty(message.FilePath))
                {
                    ReadExcelFileAsync(message.FilePath, null);
                }
            });
            // Any DataSheetInitializedMessage closes this dialog, whatever its content.
            messenger.Register<DataSheetInitializedMessage>(this, message => Close());
        }

        public void ReadExcelFileAsync(string filePath, string sheetName)
        {
            ExcelView.ReadExcelFileAsync(filePath, sheetName);
        }

        private void OnExcelViewClose(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            ExcelView.Close -= OnExcelViewClose;
            // Each child is unregistered from the messenger before it is disposed.
            MessengerInstance.Unregister(ExcelView);
            ExcelView.Dispose();
            MessengerInstance.Unregister(ExcelDataProcessorView);
            ExcelDataProcessorView.Dispose();
            base.Dispose(disposing);
        }
    }
}
