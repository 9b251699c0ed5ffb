/*
 * Print preview pane with a list preview and a grid preview, both given the same thumbnail
 * collection. Messages switch the shown preview: importing or initializing data shows the grid,
 * while unloading or a not-imported status shows the list. Update messages write the rotation and
 * image bytes into the single thumbnail through the dispatcher service.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.IoC;
using Cyrerio.Define;
using Cyrerio.ViewModel.Message;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cyrerio.ViewModel
{
    public class PrintPreviewMenuViewModel : BaseViewModel
    {
        public ObservableCollection<MemoThumbnailViewModel> MemoThumbnails { get; } = new ObservableCollection<MemoThumbnailViewModel>();

        public ObservableCollection<BasePrintPreviewViewModel> PrintPreviews { get; } = new ObservableCollection<BasePrintPreviewViewModel>();

        public PrintPreviewMenuViewModel(IMessenger messenger)
            : base(messenger)
        {
            // The previews are built and List is selected before the thumbnail is added.
            InitializePrintPreviews();
            InitializeMemoThumbnails();
        }

        protected override void OnRegisterMessage(IMessenger messenger)
        {
            messenger.Register<UpdatePrintPreviewMessage>(this, OnUpdatePrintPreviewMessage);
            messenger.Register<DataSheetInitializedMessage>(this, OnDataSheetInitializedMessage);
            messenger.Register<DataSheetUnloadedMessage>(this, message =>
            {
                SelectPreview(PreviewType.List);
            });
            messenger.Register<DataImportedStatusChangedMessage>(this, message =>
            {
                SelectPreview(message.IsImported ? PreviewType.Grid : PreviewType.List);
            });
        }

        private void InitializePrintPreviews()
        {
            PrintPreviews.Add(new PrintPreviewListViewModel(MessengerInstance, MemoThumbnails));
            PrintPreviews.Add(new PrintPreviewGridViewModel(MessengerInstance, MemoThumbnails));

            SelectPreview(PreviewType.List);
        }

        private void InitializeMemoThumbnails()
        {
            // Exactly one thumbnail is added; OnUpdatePrintPreviewMessage writes to it through
            // First().
            MemoThumbnails.Add(new MemoThumbnailViewModel { PaperMargin = 4d });
        }

        /// <summary>
        /// Every preview whose MenuType matches becomes selected, and all others are deselected.
        /// </summary>
        private void SelectPreview(PreviewType previewType)
        {
            foreach (var printView in PrintPreviews)
            {
                printView.IsSelected = printView.MenuType == previewType;
            }
        }

        private void OnUpdatePrintPreviewMessage(UpdatePrintPreviewMessage message)
        {
            // The change runs through RunAsync of the dispatcher service and is not awaited here.
            IoCProvider.GetSingleton<IDispatcherService>().RunAsync(() =>
            {
                var memoThumbnail = MemoThumbnails.First();
                memoThumbnail.IsRotated = message.IsRotated;
                memoThumbnail.Bytes = message.Bytes;
            });
        }

        private void OnDataSheetInitializedMessage(DataSheetInitializedMessage message)
        {
            SelectPreview(PreviewType.Grid);
        }
    }
}
