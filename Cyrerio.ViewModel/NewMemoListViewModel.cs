/*
 * Offers blank memo starting points, one per paper type and orientation, and opens a new memo from
 * the one chosen. The previews are built the first time the list is selected, on the UI thread.
 * Choosing a preview sends OpenMemoMessage with that preview's model and a new path in the memo
 * directory, named by MemoManager from the current time.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common;
using Cyrerio.Common.IoC;
using Cyrerio.Define;
using Cyrerio.ViewModel.Common;
using Cyrerio.ViewModel.Message;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace Cyrerio.ViewModel
{
    public class NewMemoListViewModel : BaseMemoListViewModel
    {
        #region Public Properties
        public ObservableCollection<string> StickerMemoPreviews
        {
            get;
        }

        public ObservableCollection<NewMemoElementViewModel> BaseMemoPreviews
        {
            get;
        } = new ObservableCollection<NewMemoElementViewModel>();
        #endregion

        #region Constructors
        public NewMemoListViewModel(IMessenger messenger, HomeCategory homeCategory) : base(messenger, homeCategory)
        {
        }
        #endregion

        #region Private Methods
        private NewMemoElementViewModel CreateNewMemoElement(Model.PaperType paperType, Model.Orientation orientation)
        {
            // Each preview owns a fresh CanvasModel on which only paper type and orientation are
            // set.
            Model.CanvasModel canvasModel = new Model.CanvasModel();
            canvasModel.PaperType = paperType;
            canvasModel.Orientation = orientation;

            NewMemoElementViewModel newMemoElement = new NewMemoElementViewModel(canvasModel);
            newMemoElement.Opening += OnOpening;

            return newMemoElement;
        }
        #endregion

        #region Overridden Methods
        protected override void OnIsSelectedChanged(bool isSelected)
        {
            // Base handling is not called; selection only triggers building the previews.
            if (isSelected)
            {
                InitializeBaseMemoPreviews();
            }
        }
        #endregion

        #region Initialize Methods
        private void InitializeBaseMemoPreviews()
        {
            // The count check limits building to the first selection; later selections reuse the
            // existing previews.
            if (BaseMemoPreviews.Count == 0)
            {
                IoCProvider.GetSingleton<IDispatcherService>().CheckBeginInvokeOnUI(() =>
                {
                    foreach (Model.PaperType paperType in Enum.GetValues(typeof(Model.PaperType)).Cast<Model.PaperType>())
                    {
                        foreach (Model.Orientation orientation in Enum.GetValues(typeof(Model.Orientation)).Cast<Model.Orientation>())
                        {
                            BaseMemoPreviews.Add(CreateNewMemoElement(paperType, orientation));
                            // The break leaves the inner loop after one add, so P72x72 gets a
                            // preview only for the first Orientation value. Every other paper type
                            // gets one preview per orientation.
                            if (paperType == Model.PaperType.P72x72) break;
                        }
                    }
                });
            }
        }
        #endregion

        #region Event Handler
        private void OnOpening(object sender, NewMemoElementOpenedEventArgs e)
        {
            // Constructing the FileInfo only forms the path; nothing is written to disk here.
            MessengerInstance.Send(new OpenMemoMessage(new FileInfo(Path.Combine(AppSettings.Instance.MemoDirectory, MemoManager.Instance.GetMemoName(AppSettings.Instance.CurrentTime))), e.Model));
        }
        #endregion
    }
}
