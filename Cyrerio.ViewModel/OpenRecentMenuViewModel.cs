/*
 * Keeps a list of at most ten recently opened files, ordered from oldest at the front to newest at
 * the end. An AddOpenRecentItemMessage for a path already listed moves that entry to the end. A
 * new path is appended, and the oldest entry is dropped first if the list is full. The menu
 * subscribes to each item's click event and unsubscribes when the item is removed or the list is
 * cleared. A click opens the file as a memo, or warns and removes the entry if the file no longer
 * exists.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.IoC;
using Cyrerio.Common.Properties;
using Cyrerio.ViewModel.Message;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace Cyrerio.ViewModel
{
    public class OpenRecentMenuViewModel : BaseMenuViewModel
    {
        public event EventHandler<EventArgs> ItemSelected;

        private readonly int _maxCount = 10;

        public ObservableCollection<OpenRecentItemViewModel> OpenRecentItems { get; } = new ObservableCollection<OpenRecentItemViewModel>();

        public OpenRecentMenuViewModel(IMessenger messenger) : base(messenger) { }

        #region OverrideMethods
        protected override void OnRegisterMessage(IMessenger messenger)
        {
            messenger.Register<AddOpenRecentItemMessage>(this, (message) =>
            {
                // Paths are compared with ==, an ordinal case-sensitive match, so the same file
                // written with different casing counts as a new entry.
                if (OpenRecentItems.Any(item => item.GetFullPath() == message.Path))
                {
                    MoveToEnd(message.Path);
                }
                else
                {
                    AddItem(message.Path);
                }
            });
        }

        public override string Title => "최근 문서 열기";
        #endregion

        #region Commands
        public RelayCommand OnClearCommand
        {
            get => new RelayCommand(() =>
            {
                Clear();
            });
        }
        #endregion

        #region PrivateMethod
        private void AddItem(string path)
        {
            // With ten items already listed, the first, oldest one is removed before the new one
            // is added, so the count stays at ten.
            if (OpenRecentItems.Count >= _maxCount)
            {
                Remove(OpenRecentItems.First());
            }

            OpenRecentItemViewModel openRecentItem = IoCProvider.Construct<OpenRecentItemViewModel>(this);
            openRecentItem.Title = path;
            openRecentItem.OpenRecentItemClicked += OnOpenRecentItemClicked;

            OpenRecentItems.Add(openRecentItem);
        }

        private void Remove(OpenRecentItemViewModel item)
        {
            // The handler is detached before removal so that a removed item can no longer trigger
            // opening.
            item.OpenRecentItemClicked -= OnOpenRecentItemClicked;
            OpenRecentItems.Remove(item);
        }

        private void MoveToEnd(string path)
        {
            OpenRecentItemViewModel item = OpenRecentItems.FirstOrDefault(recentItem => recentItem.GetFullPath() == path);

            if (item != null)
            {
                OpenRecentItems.Remove(item);
                OpenRecentItems.Add(item);
            }
        }

        private void Clear()
        {
            // Handlers are detached before Clear, because clearing the collection does not
            // unsubscribe them.
            foreach (OpenRecentItemViewModel openRecentItem in OpenRecentItems)
            {
                openRecentItem.OpenRecentItemClicked -= OnOpenRecentItemClicked;
            }

            OpenRecentItems.Clear();
        }

        private void OnOpenRecentItemClicked(object sender, OpenRecentItemClickedEventArgs e)
        {
            // Raised before the file check, so the host reacts even when the file turns out to be
            // missing.
            ItemSelected?.Invoke(this, EventArgs.Empty);

            if (File.Exists(e.Path) == false)
            {
                using (var viewModel = IoCProvider.Construct<MessageWindowViewModel>(this))
                {
                    viewModel.Title = Languages.Menu_Warning;
                    viewModel.Message = $"{Path.GetFileNameWithoutExtension(e.Path)} 파일은 존재하지 않습니다";
                    viewModel.ShowDialog();
                }

                // A missing file is dropped from the list after the warning closes.
                Remove(OpenRecentItems.First(item => item.GetFullPath() == e.Path));
            }
            else
            {
                FileInfo fileInfo = new FileInfo(e.Path);
                // The memo is read through the shared MemoManager, and its model is sent with the
                // file info in OpenMemoMessage.
                var baseModel = Cyrerio.Common.Singleton<Cyrerio.ViewModel.Common.MemoManager>.Instance.GetMemoReader(fileInfo).Model;
                MessengerInstance.Send(new OpenMemoMessage(fileInfo, baseModel));
            }
        }
        #endregion
    }
}
