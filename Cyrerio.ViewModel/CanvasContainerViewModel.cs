/*
 * Hosts the canvas for the active memo tab. It keeps one canvas model per tab Guid and points a
 * single shared canvas view at whichever tab was selected last. Selecting a tab adds an empty
 * entry and switches Token, and a memo-opened message fills that entry and redraws. Save requests
 * write the entry for Token through the memo writer and announce the save. Drops become layer-add
 * messages, and hamburger menu choices lead to save, save as or closing the tab.
 */
using System;
using System.IO;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common;
using Cyrerio.Common.Properties;
using Cyrerio.Define.EventArgsFilter;
using Cyrerio.Model;
using Cyrerio.ViewModel.Message;

namespace Cyrerio.ViewModel
{
    public class CanvasContainerViewModel : BaseManagementViewModel<BaseCanvasModel>
    {
        public CanvasContainerViewModel(IMessenger messenger)
            : base(messenger)
        {
        }

        /// <summary>
        /// Called from the base constructor before Management is assigned, so it only registers
        /// handlers.
        /// </summary>
        protected override void OnRegisterMessage(IMessenger messenger)
        {
            messenger.Register<MemoOpenedMessage>(this, OnMemoOpenedMessage);
            messenger.Register<HamburgerMenuSelectedMessage>(this, OnHamburgerMenuSelectedMessage);
            // The hamburger Save choice reaches Save through this message.
            messenger.Register<SaveRequestMessage>(this, message => { Save(); });
        }

        private double _scale = 1;
        public double Scale { get => _scale; set => this.SetProperty(ref _scale, value, () => RaisePropertyChanged("ScaleInfo")); }
        /// <summary>
        /// For example, a Scale of 1.25 shows 125%, and 0.333 rounds to 33%.
        /// </summary>
        public string ScaleInfo => $"{Math.Round(Scale * 100)}%";
        public string MemoTitle => Path.GetFileNameWithoutExtension(this.CanvasView.MemoInfo.FullName);
        /// <summary>
        /// Reads the entry for the current Token, so a tab must have been selected and a model
        /// opened for it.
        /// </summary>
        public string MemoSizeInfo => "용지 크기 " + Management[this.Token].GetPaperInfo();
        public double PaperMargin => this.CanvasView.PaperMargin;
        public double Ratio => Singleton<AppSettings>.Instance.DIU / Singleton<PrinterManager>.Instance.PrinterDpi;

        #region Commands
        public ICanvasViewModel<BaseCanvasModel> CanvasView { get; private set; }
        public RelayCommand<double> OnZoomScaleChanged => new RelayCommand<double>(newScale => Scale = newScale);
        public RelayCommand<IFilterDragEventArgs> OnDropCommand => new RelayCommand<IFilterDragEventArgs>(e => OnDrop(e));
        /// <summary>
        /// Built on each read from the current CanvasView, which exists only after the first tab
        /// selection.
        /// </summary>
        public RelayCommand OnPanelClickedCommand => new RelayCommand(CanvasView.UnselectAll);
        #endregion

        private void OnDrop(IFilterDragEventArgs e)
        {
            using (e)
            {
                // Checked in order: a layer type adds that layer at the drop point, an integer
                // adds a text layer linked to that column, and image files add an image layer from
                // the first path only.
                if (e.GetData(typeof(LayerType)) is LayerType type)
                {
                    MessengerInstance.Send(new AddLayerMessage(type, e.GetPositionX(), e.GetPositionY()));

                    return;
                }

                if (e.GetData(typeof(int)) is int columnIndex)
                {
                    MessengerInstance.Send(new AddLayerMessage<int>(LayerType.Text, e.GetPositionX(), e.GetPositionY(), columnIndex));

                    return;
                }

                if (e.IsImageFileDrop)
                {
                    MessengerInstance.Send(new AddLayerMessage<string>(LayerType.Image, e.GetPositionX(), e.GetPositionY(), e.GetImageFilePaths().First()));
                }
            }
        }

        private void Save()
        {
            Cyrerio.Common.Singleton<ViewModel.Common.MemoManager>.Instance.GetMemoWriter().Save(this.CanvasView.MemoInfo, this.Management[this.Token]);

            MessengerInstance.Send(new IsSavedChangedMessage(true));
            MessengerInstance.Send(new RefreshMemoListMessage());
        }

        private void ShowSaveAsDialog()
        {
            using (var vm = Cyrerio.Common.IoC.IoCProvider.Construct<SaveAsWindowViewModel>(this, this.CanvasView.MemoInfo))
            {
                vm.Title = Languages.Menu_SaveAs;
                vm.Content = this.MemoTitle;
                // OnInputConfirm detaches this handler before saving.
                vm.Confirm += this.OnInputConfirm;
                vm.ShowDialog();
            }
        }

        private void OnInputConfirm(object sender, ConfirmEventArgs e)
        {
            if (sender is SaveAsWindowViewModel vm)
            {
                vm.Confirm -= this.OnInputConfirm;
            }

            this.SaveAs(e.InputContent);
        }

        private void SaveAs(string newMemoName)
        {
            var oldMemoName = this.MemoTitle;

            var fileInfo = this.CanvasView.MemoInfo;

            // Keeps the folder and extension and swaps only the name; for example, a memo a.ext
            // becomes b.ext in the same folder before saving.
            this.CanvasView.MemoInfo = new FileInfo(Path.Combine(fileInfo.Directory.FullName, newMemoName + fileInfo.Extension));

            this.Save();

            // oldMemoName was read before MemoInfo changed, so listeners get both names.
            this.MessengerInstance.Send(new RenamedMemoMessage(oldMemoName, newMemoName));
        }

        private void OnMemoOpenedMessage(MemoOpenedMessage message)
        {
            // The indexer needs the id to exist already, as added by tab selection; an entry that
            // is already filled is kept, and only the canvas is redrawn with the message's model.
            if (this.Management[message.Id] == null)
            {
                this.Management[message.Id] = message.Model;
            }

            this.CanvasView.UpdateCanvas(message.Model);

            this.RaisePropertyChanged(nameof(this.MemoSizeInfo));
        }

        private void OnHamburgerMenuSelectedMessage(HamburgerMenuSelectedMessage message)
        {
            if (message.SelectedMenuType == HamburgerMenuType.Save)
            {
                this.MessengerInstance.Send(new SaveRequestMessage());
            }
            else if (message.SelectedMenuType == HamburgerMenuType.SaveAs)
            {
                this.ShowSaveAsDialog();
            }
            else if (message.SelectedMenuType == HamburgerMenuType.Close)
            {
                // The tab to close is identified by the memo's file name without its extension.
                this.MessengerInstance.Send(new CloseTabMessage(this.MemoTitle));
            }
        }

        protected override void OnTabSelectedMessage(TabSelectedMessage message)
        {
            if (!this.Management.ContainsKey(message.Id))
            {
                // A null placeholder marks the tab until a memo-opened message supplies its model.
                this.Management.Add(message.Id, null);
            }

            this.Token = message.Id;

            if (this.CanvasView == null)
            {
                // Created once and reused for every tab; ChangeToken points it at the selected
                // one.
                this.CanvasView = Cyrerio.Common.IoC.IoCProvider.Construct<ViewModel.CanvasViewModel>(this);
            }

            this.CanvasView.ChangeToken(message.Id);
        }

        protected override void OnTabClosedMessage(Guid id)
        {
            if (this.Management.ContainsKey(id))
            {
                this.Management.Remove(id);
            }
        }
    }
}
