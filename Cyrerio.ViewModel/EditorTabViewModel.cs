/*
 * Represents one open editor tab for a memo file and coordinates its lifecycle over the messenger.
 * Selecting the tab broadcasts tab-selected and memo-opened messages that carry its token, its
 * file and a lazily loaded canvas model. Saved-state, close and rename messages sent from
 * elsewhere update the tab. Closing goes through Close, which asks to save when IsSaved is false
 * and otherwise raises TabClosing and sends TabClosedMessage. The file name without its extension
 * doubles as the tab title, so setting Title swaps the tracked FileInfo, and close and rename
 * requests match tabs by that title.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common;
using Cyrerio.Common.IoC;
using Cyrerio.Common.Properties;
using Cyrerio.Define.EventArgsFilter;
using Cyrerio.ViewModel.Common;
using Cyrerio.ViewModel.Message;
using System;
using System.IO;
using Model = Cyrerio.Model;

namespace Cyrerio.ViewModel
{
    /// <summary>
    /// Carries the tab's title as it was when the close event was raised.
    /// </summary>
    public class TabClosingEventArgs : EventArgs
    {
        public string Title { get; }

        public TabClosingEventArgs(string title)
        {
            Title = title;
        }
    }
    public class EditorTabViewModel : BaseTabViewModel
    {
        #region Public Events
        public event EventHandler<TabClosingEventArgs> TabClosing;
        #endregion

        #region Private Variables
        /// <summary>
        /// Empty until Token is first read. It is then filled once, so the tab keeps one generated
        /// identity for every message it sends.
        /// </summary>
        private Guid _token = Guid.Empty;
        /// <summary>
        /// Starts true, so a new tab closes without a prompt until an IsSavedChangedMessage reports
        /// unsaved changes.
        /// </summary>
        private bool _isSaved = true;
        /// <summary>
        /// May be null after construction; the Model getter then loads it from disk on first
        /// access.
        /// </summary>
        private Model.BaseCanvasModel _model;
        #endregion

        #region Constructors
        public EditorTabViewModel(IMessenger messenger, FileInfo fileInfo, Model.CanvasModel model) : base(messenger, MainContentType.Editor)
        {
            Info = fileInfo;
            _model = model;
        }
        #endregion

        #region BaseViewModel Methods
        protected override void OnRegisterMessage(IMessenger messenger)
        {
            // Each handler receives every message of its type and does its own filtering, by
            // selection state or by title.
            messenger.Register<IsSavedChangedMessage>(this, OnIsSavedChangedMessage);
            messenger.Register<CloseTabMessage>(this, OnCloseTabMessage);
            messenger.Register<RenamedMemoMessage>(this, OnRenamedMemoMessage);
        }
        #endregion

        #region Public Properties
        public FileInfo Info { get; private set; }
        public override Guid Token
        {
            get
            {
                if (_token == Guid.Empty)
                {
                    _token = Guid.NewGuid();
                }
                return _token;
            }
        }
        public bool IsSaved
        {
            get
            {
                return _isSaved;
            } 
            set
            {
                Set(ref _isSaved, value);
            }
        }
        public override string Title
        {
            get
            {
                return Path.GetFileNameWithoutExtension(Info.FullName);
            }
            // Only replaces Info with a FileInfo in the same directory with the same extension;
            // nothing on disk is moved. Example: Info at dir\a.ext and value "b" gives dir\b.ext.
            set
            {
                Info = new FileInfo(Path.Combine(Info.Directory.FullName, value + Info.Extension));
                RaisePropertyChanged();
            }
}
        public Model.BaseCanvasModel Model
        {
            get
            {
                // Loads through MemoManager once and caches the result. If no model was passed in
                // and the file does not exist, this getter throws ArgumentException.
                if(_model == null)
                {
                    if (Info.Exists)
                    {
                        _model = MemoManager.Instance.GetMemoReader(Info).Model;
                    }
                    else
                    {
                        throw new ArgumentException("알 수 없는 메모입니다...");
                    }
                }
                return _model;
            }
        }
        #endregion

        #region Injected Commands
        public RelayCommand<Define.EventArgsFilter.IFilterRoutedEventArgs> OnTabCloseCommand
        {
            get
            {
                // A new RelayCommand is built on every read of the property.
                return new RelayCommand<Define.EventArgsFilter.IFilterRoutedEventArgs> (OnTabClose);
            }
        }
        private void OnTabClose(Define.EventArgsFilter.IFilterRoutedEventArgs e)
        {
            Close();
            // Marks the routed event handled so it does not propagate further.
            e.Handled = true;
        }
        #endregion

        #region Event Handler
        private void OnReturnButtonSelected(object sender, ReturnButtonSelectedEventArgs<SaveAsReturnType> e)
        {
            if(sender is AskToSaveWindowViewModel askToSaveWindowViewModel)
            {
                // Unsubscribes first, so the dialog keeps no reference back to this tab. Save
                // sends SaveRequestMessage and then closes. NotSave closes without saving. Any
                // other return value leaves the tab open.
                askToSaveWindowViewModel.ReturnButtonSelected -= OnReturnButtonSelected;

                if (e.Return == SaveAsReturnType.Save)
                {
                    MessengerInstance.Send(new SaveRequestMessage());
                    InvokeCloseEvent();
                    return;
                }
                else if (e.Return == SaveAsReturnType.NotSave)
                {
                    InvokeCloseEvent();
                    return;
                }
            }
        }
        #endregion

        #region Public Methods
        public void Close()
        {
            if (!IsSaved)
            {
                // The close decision arrives through OnReturnButtonSelected. The using block
                // disposes the dialog view model after ShowDialog returns.
                using (AskToSaveWindowViewModel askToSaveWindowViewModel = IoCProvider.Construct<AskToSaveWindowViewModel>(this))
                {
                    askToSaveWindowViewModel.Title = "경고!";
                    askToSaveWindowViewModel.Message =
                        string.Format(Languages.Msg_AskToSave, Title, Environment.NewLine);
                    askToSaveWindowViewModel.ReturnButtonSelected += OnReturnButtonSelected;
                    askToSaveWindowViewModel.ShowDialog();
                }
            }
            else
            {
                InvokeCloseEvent();
            }
        }
        private void InvokeCloseEvent()
        {
            // Local listeners get TabClosing first; the messenger broadcast that follows
            // identifies the tab by its token.
            TabClosing?.Invoke(this, new TabClosingEventArgs(Title));
            MessengerInstance.Send(new TabClosedMessage(Token));
        }
        #endregion

        #region Override Methods
        protected override void OnIsSelectedChanged(bool isSelected)
        {
            // Deselection is ignored, so base handling and Open run only when the tab becomes
            // selected.
            if (isSelected)
            {
                base.OnIsSelectedChanged(isSelected);
                Open();
            }
        }
        #endregion

        #region Private Methods
        private void Open()
        {
            MessengerInstance.Send(new TabSelectedMessage(Token));
            // Reading Model here triggers the lazy load, which can throw if the file no longer
            // exists.
            MessengerInstance.Send(new MemoOpenedMessage(Token, Info, Model));
        }
        #endregion

        #region Message Callback Methods
        private void OnIsSavedChangedMessage(IsSavedChangedMessage message)
        {
            // The message carries no token, so only the currently selected tab adopts the reported
            // saved state.
            if (IsSelected)
            {
                IsSaved = message.IsSaved;
            }
        }

        private void OnCloseTabMessage(CloseTabMessage message)
        {
            // Matches by title alone, so every open tab whose file name equals TabName runs Close.
            if (message.TabName == this.Title)
            {
                Close();
            }
        }

        private void OnRenamedMemoMessage(RenamedMemoMessage message)
        {
            if (message.OldName == this.Title)
            {
                // A matching tab takes the new name, and the Title setter raises its own
                // notification. Every other tab still raises a Title change.
                this.Title = message.NewName;
                return;
            }

            RaisePropertyChanged(() => Title);
        }
        #endregion
    }
}
