/*
 * View model for a memo file in the home lists. Refresh reloads the paper type, size text and
 * thumbnail on the dispatcher when the file's write time has moved forward. A rename is checked by
 * the static name checks before Title moves the file and broadcasts the new name. Deleting is a
 * message round trip: the element asks whether the memo is open, and only a matching "not open"
 * response leads to a confirm dialog and then to the Delete event. Copy, Delete and Rename can
 * also come from a context menu that exists only for editable files.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Define;
using Cyrerio.Model;
using Cyrerio.ViewModel.Message;
using Cyrerio.ViewModel.Common;
using System;
using System.IO;
using System.Runtime.ExceptionServices;
using Cyrerio.Common.IoC;
using System.Text;
using Cyrerio.Define.EventArgsFilter;
using System.Threading.Tasks;
using Cyrerio.Common;
using Cyrerio.Common.Properties;
using System.Linq;
using Cyrerio.Common.Extension;

namespace Cyrerio.ViewModel
{
    /// <summary>
    /// Raised when a file element is opened; carries its FileInfo.
    /// </summary>
    public class FileOpeningEventArgs : BaseElementEventArgs<FileInfo>
    {
        public FileOpeningEventArgs(FileInfo fileInfo)
            : base(fileInfo)
        {
        }
    }
    public class FileDeleteEventArgs : BaseElementEventArgs<FileInfo>
    {
        public FileDeleteEventArgs(FileInfo fileInfo)
            : base(fileInfo)
        {
        }
    }

    /// <summary>
    /// Carries the paper type read from the memo when Refresh loads it.
    /// </summary>
    public class FileLoadingEventArgs : EventArgs
    {
        public PaperType PaperType { get; }
        public FileLoadingEventArgs(PaperType paperType)
        {
            PaperType = paperType;
        }
    }

    public partial class FileElementViewModel : BaseElementViewModel<FileInfo>, IDisposable
    {
        #region Events
        public event EventHandler<FileOpeningEventArgs> Opening;
        public event EventHandler<FileDeleteEventArgs> Delete;
        public event EventHandler<FileLoadingEventArgs> Loading;
        #endregion
        #region Field
        /// <summary>
        /// Write time seen by the last Refresh. It starts at the default DateTime, which is earlier
        /// than any time the file reports, so the first Refresh loads the memo.
        /// </summary>
        private DateTime _lastWriteTime;
        private IMemoThumbnail _memoThumbnail;
        private string _inchInfo;
        private PaperType _paperType;

        private ElementContextMenuViewModel _contextMenu;
        #endregion
        #region Constructor
        private bool _isContextMenuOpened = true;
        public FileElementViewModel(IMessenger messenger, string path, HomeCategory category)
            : base(messenger, path, ElementType.File)
        {
            // Only files in the My category can be renamed, and only they get the context menu and
            // the Delete key.
            IsEditableName = category == HomeCategory.My;

            Refresh();
        }

        protected override void OnRegisterMessage(IMessenger messenger)
        {
            // Responses to the RequestMemoOpenedMessage sent by DeleteFile arrive here. Every file
            // element receives them and filters them by type and path.
            messenger.Register<ResponseMemoOpenedMessage>(this, OnResponseMemoOpenedMessage);
        }
        #endregion
        public override int OrderIndex => 2;

        /// <summary>
        /// Get-only, so its value is fixed once by the constructor.
        /// </summary>
        public override bool IsEditableName { get; }

        #region Properties
        public override string Title 
        {
            get
            {
                return Path.GetFileNameWithoutExtension(Info.FullName);
            }
            set
            {
                try
                {
                    string oldMemoName = Path.GetFileNameWithoutExtension(Info.FullName);

                    // Trims again and keeps the current extension; e.g. " Plan " on a file with
                    // extension .x becomes Plan.x.
                    string newMemoName = value.Trim() + Info.Extension;
                    Info.MoveTo(Path.Combine(Info.Directory.FullName, newMemoName));

                    // Other listeners receive the old and new names, both without extension.
                    MessengerInstance.Send(
                        new RenamedMemoMessage(oldMemoName, Path.GetFileNameWithoutExtension(newMemoName))
                        );
                }
                catch (Exception e)
                {
                    // A path-too-long failure gets its own warning text and any other failure a
                    // generic one; both are logged.
                    using (var window = IoCProvider.Construct<MessageWindowViewModel>(this))
                    {
                        window.Title = Languages.Menu_Warning;
                        window.Message = (e is PathTooLongException) 
                            ? "파일명이 너무 길어 사용할 수 없습니다" 
                            : "알 수 없는 오류로 인해 다른 이름으로 저장할 수 없습니다";

                        window.ShowDialog();
                    }
                    Singleton<LogManager>.Instance.Error("Failed Rename File", e);
                }
                // Raised on success and on failure, so bindings re-read Title from Info and show
                // the name the file really has.
                RaisePropertyChanged("Title");
                
            }
        }
        public IMemoThumbnail MemoThumbnail
        {
            get => _memoThumbnail; 
            set => Set(ref _memoThumbnail, value);
        }

        public string InchInfo
        {
            get => _inchInfo;
            set => Set(ref _inchInfo, value);
        }
        public PaperType PaperType
        {
            get => _paperType;
            set => Set(ref _paperType, value);
        }
        #endregion

        #region Commands

        public RelayCommand<bool> OnIsEditModeChangedCommand
        {
            get => new RelayCommand<bool>(isEditMode => IsEditMode = isEditMode);
        }
        public override RelayCommand<IFilterMouseEventArgs> OnMouseDoubleClickCommand
        {
            get => new RelayCommand<IFilterMouseEventArgs>(e =>
            {
                using (e)
                {
                    // Unlike the base, this opens on any button whose event reports a click count
                    // of 2.
                    if (e is IFilterMouseButtonEventArgs buttonEventArgs && buttonEventArgs.ClickCount == 2)
                    {
                        Open();
                    }
                }
            });
        }
        public bool IsContextMenuOpened
        {
            get => _isContextMenuOpened;
            set => Set(ref _isContextMenuOpened, value);
        }
        public ElementContextMenuViewModel ContextMenu
        {
            get
            {
                // Created on first access and only for editable files; other files get null, so no
                // menu is shown. The handlers are wired before the instance is cached.
                if (IsEditableName && _contextMenu == null)
                {
                    var contextMenu = IoCProvider.Construct<ElementContextMenuViewModel>(this);
                    OnRegisterEventForContextMenu(contextMenu);
                    _contextMenu = contextMenu;
                }
                return _contextMenu; 
            }
        }
        private void OnRegisterEventForContextMenu(ElementContextMenuViewModel contextMenu)
        {
            contextMenu.Delete += OnDelete;
            contextMenu.Copy += OnCopy;
            contextMenu.Rename += OnRename;
        }
        private void OnDeregisterEventForContextMenu(ElementContextMenuViewModel contextMenu)
        {
            contextMenu.Delete -= OnDelete;
            contextMenu.Copy -= OnCopy;
            contextMenu.Rename -= OnRename;
        }
        private void OnDelete(object sender, EventArgs e)
        {
            DeleteFile();
        }
        private void OnRename(object sender, EventArgs e)
        {
            // The menu's Rename only switches to edit mode. The rename itself happens when the
            // edited title comes back through OnRename(string).
            IsEditMode = true;
        }
        /// <summary>
        /// Message Window로 다시 물어보고 지우기
        /// </summary>
        private void DeleteFile()
        {
            //삭제하려는 파일이 현재 내가 수정중에 있는 파일인지 아닌지 확인을 위해 보내는 메시지
            MessengerInstance.Send(
                new RequestMemoOpenedMessage(GetType(), Info));
        }

        /// <summary>
        /// Confirm/cancel dialog that names the memo without its extension; the answer arrives in
        /// OnReturnButtonSelected.
        /// </summary>
        private void AskToDelete(string path)
        {
            using (var messageWindow = IoCProvider.Construct<MessageWindowViewModel>(this, DialogControlType.ConfirmCancel))
            {
                messageWindow.Title = "파일 삭제";
                messageWindow.Message = new StringBuilder()
                    .AppendLine(Languages.Msg_AskToDelete)
                    .Append(Path.GetFileNameWithoutExtension(path))
                    .ToString();
                messageWindow.ReturnButtonSelected += OnReturnButtonSelected;

                messageWindow.ShowDialog();
            }
        }
        private void OnReturnButtonSelected(object sender, ReturnButtonSelectedEventArgs<DialogReturnType> e)
        {
            if(sender is MessageWindowViewModel messageWindow)
            {
                // Unsubscribes first so the dialog keeps no reference to this element. This class
                // does not delete the file itself; on Confirm it only raises Delete.
                messageWindow.ReturnButtonSelected -= OnReturnButtonSelected;

                if(e.Return == DialogReturnType.Confirm)
                {
                    Delete?.Invoke(
                    this,
                    new FileDeleteEventArgs(Info)
                    );
                }
            }
        }

        protected override void OnRename(string newTitle)
        {
            // Trimmed once here so the checks and the Title setter see the same name.
            string newMemoName = newTitle.Trim();
            if (CheckValidMemoName(this, Info.Directory, newMemoName))
            {
                Title = newMemoName;
            }
        }

        internal static bool CheckValidMemoName(BaseViewModel owner, DirectoryInfo directory, string newMemoName)
        {
            // Checks run in order and stop at the first failure, so the user sees at most one
            // warning. The result is true only when the name is not blank, has no invalid
            // file-name characters and does not clash with an existing memo. It is internal static
            // so other view models can run the checks with their own dialog owner.
            return !CheckEmpty(owner, newMemoName) && !CheckContainsInvalidFileNameChars(owner, newMemoName) && !CheckExistMemoName(owner, directory, newMemoName);
        }

        private static bool CheckEmpty(BaseViewModel owner, string newName)
        {
            // Each check shows its warning and returns true when the name fails, which is why
            // CheckValidMemoName negates them.
            if (string.IsNullOrWhiteSpace(newName))
            {
                using (var window = IoCProvider.Construct<MessageWindowViewModel>(owner))
                {
                    window.Title = Languages.Menu_Warning;
                    window.Message = "메모명은 비워둘 수 없습니다";
                    window.ShowDialog();
                }
                return true;
            }
            return false;
        }
        private static bool CheckContainsInvalidFileNameChars(BaseViewModel owner, string newMemoName)
        {
            if (newMemoName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                using (var window = IoCProvider.Construct<MessageWindowViewModel>(owner))
                {
                    window.Title = Languages.Menu_Warning;
                    window.Message = "메모명에 다음 문자는 사용할 수 없습니다" + Environment.NewLine + "\\ / : * ? \" < > |";
                    window.ShowDialog();
                }
                return true;
            }
            return false;
        }
        private static bool CheckExistMemoName(BaseViewModel owner, DirectoryInfo directory, string newMemoName)
        {
            // Existence is checked for the name that MemoManager.GetMemoName builds from the
            // entered text, inside the given directory.
            if (File.Exists(Path.Combine(directory.FullName, Singleton<MemoManager>.Instance.GetMemoName(newMemoName))))
            {
                using (var window = IoCProvider.Construct<MessageWindowViewModel>(owner))
                {
                    window.Title = Languages.Menu_Warning;
                    window.Message = Languages.Msg_ExistSameMemoName;
                    window.ShowDialog();
                }
                return true;
            }
            return false;
        }

        private void OnCopy(object sender, EventArgs e)
        {
            // Names are tried as "Title - copy", then "Title - copy (2)", "(3)" and so on, each
            // with the original extension, until one does not exist. E.g. with "Plan - copy" and
            // "Plan - copy (2)" already taken, the copy becomes "Plan - copy (3)".
            int count = 2;
            string copy = Title + " - copy";

            var newInfo = new FileInfo(Path.Combine(Info.Directory.FullName, copy + Info.Extension));

            while (newInfo.Exists)
            {
                newInfo = new FileInfo(Path.Combine(Info.Directory.FullName, $"{copy} ({count}){Info.Extension}"));
                count++;
            }
            try
            {
                File.Copy(Info.FullName, newInfo.FullName);
                // The lists refresh through the messenger so the new file shows up.
                MessengerInstance.Send(new RefreshMemoListMessage());
            }
            catch(Exception exception)
            {
                using (var window = IoCProvider.Construct<MessageWindowViewModel>(this))
                {
                    window.Title = "오류";
                    window.Message = new StringBuilder()
                        .AppendLine("파일을 복사할 수 없습니다")
                        .Append("파일명이 너무 길거나 실제로 존재하는 파일인지 확인해주세요")
                        .ToString();
                    window.ShowDialog();
                }
                Singleton<LogManager>.Instance.Error("Failed Copy Memo File", exception);
            }
        }

        protected override void Open()
        {
            Opening?.Invoke(
                this,
                new FileOpeningEventArgs(Info)
                );
        }

        protected override void OnKeyDown(ConsoleKey key)
        {
            // Enter does not open while renaming, so confirming a name edit does not also open the
            // memo. Delete works only on editable files.
            if(key == ConsoleKey.Enter && !IsEditMode)
            {
                Open();
            }
            else if(key == ConsoleKey.Delete && IsEditableName)
            {
                DeleteFile();
            }
        }

        public void Refresh()
        {
            // Re-reads the file attributes so LastWriteTime is current.
            Info.Refresh();
            if (_lastWriteTime < Info.LastWriteTime)
            {
                // The load runs through the dispatcher service. Loading is raised with the paper
                // type before the properties update and before the thumbnail is awaited.
                IoCProvider.GetSingleton<IDispatcherService>().RunAsync<Task>(async() =>
                {
                    IMemoReader reader = Singleton<MemoManager>.Instance.GetMemoReader(Info);
                    Loading?.Invoke(this, new FileLoadingEventArgs(reader.Model.PaperType));
                    PaperType = reader.Model.PaperType;
                    InchInfo = reader.Model.GetPaperInfo();
                    MemoThumbnail = await reader.GetThumbnailAsync();
                });
            }
            // Stored right away, not when the async load finishes, so a second Refresh with no new
            // write does not start another load.
            _lastWriteTime = Info.LastWriteTime;
        }
        #endregion

        #region Private Methods
        private void OnResponseMemoOpenedMessage(ResponseMemoOpenedMessage message)
        {
            // Only the element whose type and path match the request acts. An open memo blocks
            // deletion with a warning; otherwise the confirm dialog follows.
            if (message.TargetType == GetType() && message.FileInfo.FullName.IsEqualsPath(Info.FullName))
            {
                if (message.IsMemoOpened)
                {
                    using (var window =  IoCProvider.Construct<MessageWindowViewModel>(this))
                    {
                        window.Title = Languages.Menu_Warning;
                        window.Message = Languages.Msg_CanNotDeleteOpenMemo;
                        window.ShowDialog();
                    }
                }
                else
                {
                    AskToDelete(Info.FullName);
                }
            }
        }

        /// <summary>
        /// Detaches the context menu handlers, drops the menu and unregisters from all messages,
        /// then calls the base Cleanup.
        /// </summary>
        public void Dispose()
        {
            if (ContextMenu != null)
            {
                OnDeregisterEventForContextMenu(ContextMenu);
            }
            _contextMenu = null;
            MessengerInstance.Unregister(this);
            Cleanup();
        }
        #endregion
    }
}
