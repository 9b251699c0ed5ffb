/*
 * Runs the title bar and the editor tabs. Mouse and button commands become Dragged,
 * MinimizeClicked, MaximizeClicked and Exit events for the hosting window. An OpenMemoMessage
 * creates an EditorTabViewModel, which is added and selected unless its file is already open (that
 * tab is selected instead) or five tabs are open (a warning is shown and the new tab is
 * unregistered from the messenger). Selecting a tab or home raises TabSelected with Editor or Home
 * so the owner can switch content. Closing a tab detaches its handlers and moves the selection
 * before the tab is removed.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.Extension;
using Cyrerio.Common.IoC;
using Cyrerio.Define.EventArgsFilter;
using Cyrerio.ViewModel.Message;
using Cyrerio.Common;
using Cyrerio.Common.CommonEnum;
using Cyrerio.Define;
using Cyrerio.ViewModel.Common;

namespace Cyrerio.ViewModel
{
    public class TopMenuViewModel : BaseViewModel
    {
        #region - [Properties]

        /// <summary>
        /// This cap is enforced only by CheckTabCount when a new tab is added.
        /// </summary>
        private readonly int _maxTabCount = 5;
        /// <summary>
        /// This is the starting height until the main window forwards its first size change.
        /// </summary>
        private double _windowHeight = 720;

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        public ObservableCollection<BaseTabViewModel> Tabs { get; }
            = new ObservableCollection<BaseTabViewModel>();
        
        public bool IsMaximized
        {
            get => _isMaximized;
            set => Set(ref _isMaximized, value);
        }

        public double WindowHeight
        {
            get => _windowHeight;
            set => Set(ref _windowHeight, value);
        }

        public bool IsHomeTabSelected
        {
            // The flag lives in HamburgerMenu, so the menu and this property always agree.
            get => HamburgerMenu.IsHomeTabSelected;
            set
            {
                HamburgerMenu.IsHomeTabSelected = value;
                RaisePropertyChanged(nameof(IsHomeTabSelected));
            }
        }

        #endregion

        #region - [Event Handler]

        public event EventHandler<EventArgs> Dragged;

        public event EventHandler<EventArgs> MinimizeClicked;

        public event EventHandler<EventArgs> MaximizeClicked;

        public event EventHandler<EventArgs> Exit;

        private bool _isMaximized;

        #endregion

        #region - [Constructor]

        public TopMenuViewModel(IMessenger messenger) : base(messenger)
        {
            HamburgerMenu = IoCProvider.Construct<HamburgerMenuViewModel>(this);
            // The hamburger menu's Exit is re-raised as this object's Exit, so the window closes
            // through the same path as the close button.
            HamburgerMenu.Exit += (sender, e) => Exit.Invoke(this, EventArgs.Empty);

            // No tabs exist yet, so this only raises TabSelected with Home.
            SelectHomeTab();
        }

        #endregion

        #region - [Register MessageType]

        protected override void OnRegisterMessage(IMessenger messenger)
        {
            // OpenMemoMessage adds or focuses a tab; RequestMemoOpenedMessage asks whether a file
            // is already open in a tab.
            messenger.Register<OpenMemoMessage>(this, OnOpenMemoMessage);
            messenger.Register<RequestMemoOpenedMessage>(this, OnRequestMemoOpenedMessage);
        }

        #endregion
        
        #region - [ICommand]
            
        public RelayCommand OnSaveCommand
        {
            get
            {
                // Saving is only requested through the messenger; whoever receives it performs the
                // save.
                return new RelayCommand(() => { MessengerInstance.Send(new SaveRequestMessage()); });
            }
        }

        public RelayCommand OnHomeCommand
        {
            get
            {
                return new RelayCommand(SelectHomeTab);
            }
        }

        #endregion

        #region - [HamburgerMenu]

        public bool IsMenuOpened
        {
            get => HamburgerMenu.IsMenuOpened;
            set => HamburgerMenu.IsMenuOpened = value;
        }

        public HamburgerMenuViewModel HamburgerMenu { get; }

        #endregion
        
        #region - [ICommand]

        public RelayCommand OnHamburgerMenuOpenedChangeCommand
        {
            get
            {
                return new RelayCommand(() => { IsMenuOpened = !IsMenuOpened; });
            }
        }

        public RelayCommand<IFilterMouseEventArgs> OnDragMoveCommand
        {
            get
            {
                return new RelayCommand<IFilterMouseEventArgs>(OnDragged);
            }
        }

        public RelayCommand<IFilterMouseButtonEventArgs> OnMouseLeftButtonDownCommand
        {
            get
            {
                return new RelayCommand<IFilterMouseButtonEventArgs>(e =>
                {
                    // Double Click
                    if (e.ClickCount == 2) MaximizeClicked?.Invoke(this, EventArgs.Empty);
                });
            }
        }

        public RelayCommand OnMinimizeCommand
        {
            get
            {
                return new RelayCommand(() => { MinimizeClicked?.Invoke(this, EventArgs.Empty); });
            }
        }

        public RelayCommand OnMaximizeCommand
        {
            get
            {
                return new RelayCommand(() => { MaximizeClicked?.Invoke(this, EventArgs.Empty); });
            }
        }

        public RelayCommand OnCloseCommand
        {
            get
            {
                return new RelayCommand(() => { Exit?.Invoke(this, EventArgs.Empty); });
            }
        }

        #endregion

        #region - [EventArgsFilter]

        private void OnDragged(IFilterMouseEventArgs e)
        {
            using (e)
            {
                if (e.IsLeftButtonPress)
                {
                    // Only left-button movement asks the window to drag.
                    Dragged?.Invoke(this, EventArgs.Empty);
                }
                // The event is always marked handled, whichever button is pressed.
                e.Handled = true;
            }
        }

        #endregion

        #region - [Methods]

        private void SelectTab(int index)
        {
            foreach (BaseTabViewModel tab in Tabs)
            {
                // Only the tab at the given index is marked selected, and the event always reports
                // Editor, whatever the index.
                tab.IsSelected = Tabs.IndexOf(tab) == index;
            }
            TabSelected?.Invoke(this, new TabSelectedEventArgs(MainContentType.Editor));
        }

        private void SelectHomeTab()
        {
            foreach (BaseTabViewModel tab in Tabs)
            {
                // All tabs are deselected so that no editor tab stays highlighted while home is
                // shown.
                tab.IsSelected = false;
            }
            TabSelected?.Invoke(this, new TabSelectedEventArgs(MainContentType.Home));
        }

        private void AutoSelectNextTab(int tabIndex)
        {
            // if empty tab
            if (Tabs.Count - 1 == 0)
            {
                SelectHomeTab();
                return;
            }
            // A tab that is not selected, or any tab closed while home is active, leaves the
            // selection unchanged.
            if (!IsHomeTabSelected && Tabs[tabIndex].IsSelected)
            {
                // if close last tab
                if (tabIndex == Tabs.Count - 1)
                {
                    // With 3 tabs, closing the selected index 2 selects index 1.
                    SelectTab(tabIndex - 1);
                    return;
                }
                // close selected tab 
                SelectTab(tabIndex + 1);
            }
        }

        #endregion

        #region - [Communicate]
        
        private void Add(EditorTabViewModel editorTab)
        {
            // The existing-file check runs first and selects that tab; because of
            // short-circuiting, reopening an open memo works even when the cap is reached.
            if (!CheckExistTab(editorTab.Info) && !CheckTabCount())
            {
                Tabs.Add(editorTab);
                SelectTab(Tabs.IndexOf(editorTab));
            }
            else
            {
                // A rejected tab is unregistered so it no longer receives messenger messages.
                MessengerInstance.Unregister(editorTab);
            }
        }

        private bool CheckTabCount()
        {
            if (Tabs.Count >= _maxTabCount)
            {            
                using (MessageWindowViewModel messageWindow = IoCProvider.Construct<MessageWindowViewModel>(this))
                {
                    messageWindow.Title = Cyrerio.Common.Properties.Languages.Menu_Warning;
                    messageWindow.Message = $"동시에 {_maxTabCount}개까지 작업하실 수 있습니다";
                    messageWindow.ShowDialog();
                }
                return true;
            }
            return false;
        }

        private bool CheckExistTab(System.IO.FileInfo fileInfo)
        {
            // Templates never count as open, so opening a template always yields a new tab.
            if (!MemoManager.Instance.IsTemplate(fileInfo) && IsOpenedMemo(fileInfo))
            {
                EditorTabViewModel existTab = Tabs
                    .Where(tab => tab is EditorTabViewModel)
                    .OfType<EditorTabViewModel>()
                    .FirstOrDefault(tab => tab.Info.FullName.IsEqualsPath(fileInfo.FullName));

                SelectTab(Tabs.IndexOf(existTab));
                return true;
            }
            return false;
        }

        private EditorTabViewModel CreateEditorTab(System.IO.FileInfo fileInfo, Model.BaseCanvasModel model)
        {
            EditorTabViewModel tabViewModel = IoCProvider.Construct<EditorTabViewModel>(this, fileInfo, model);
            tabViewModel.MenuSelected += OnTabMenuSelected;
            tabViewModel.TabClosing += OnTabClosing;
            return tabViewModel;
        }

        private void RemoveTab(EditorTabViewModel editorTab)
        {
            AutoSelectNextTab(Tabs.IndexOf(editorTab));
            Tabs.Remove(editorTab);
        }

        private void OnTabMenuSelected(object sender, MenuSelectedArgs<MainContentType> e)
        {
            for (int i = 0; i < Tabs.Count; i++)
            {
                // The sending tab is found by comparing hash codes with each entry, then that
                // index is selected.
                if (Tabs[i].GetHashCode() == sender.GetHashCode())
                {
                    SelectTab(i);
                    break;
                }
            }
        }

        private void OnTabClosing(object sender, TabClosingEventArgs e)
        {
            if (sender is EditorTabViewModel editorTab)
            {
                editorTab.MenuSelected -= OnTabMenuSelected;
                editorTab.TabClosing -= OnTabClosing;
                MessengerInstance.Unregister(editorTab);
                RemoveTab(editorTab);
            }
        }

        public bool CheckUnsavedMemos()
        {
            // Only editor tabs that are not saved are collected, before any of them is closed.
            EditorTabViewModel[] tabs = Tabs
                .Where(tab => tab.MenuType == MainContentType.Editor)
                .OfType<EditorTabViewModel>()
                .Where(tab => !tab.IsSaved).ToArray();

            foreach (EditorTabViewModel tab in tabs)
            {
                // Each unsaved tab is selected before Close so the user sees which memo is being
                // closed.
                SelectTab(Tabs.IndexOf(tab));
                tab.Close();
                // If the tab is still in Tabs after Close, that close did not complete; true is
                // returned to stop the app from exiting.
                if (Tabs.Contains(tab)) return true;
            }
            return false;
        }

        private bool IsOpenedMemo(System.IO.FileInfo fileInfo)
        {
            return Tabs
                .Where(tab => tab.MenuType == MainContentType.Editor)
                .OfType<EditorTabViewModel>()
                .Any(tab => tab.Info.FullName.IsEqualsPath(fileInfo.FullName));
        }

        #endregion

        #region - [Receive MVVMLight Message]

        private void OnOpenMemoMessage(OpenMemoMessage message)
        {
            // An existing template is replaced by a new file path in MemoDirectory, named from the
            // current time; any other file is opened as given.
            System.IO.FileInfo fileInfo = message.MemoInfo.Exists && MemoManager.Instance.IsTemplate(message.MemoInfo) ? new System.IO.FileInfo(System.IO.Path.Combine(AppSettings.Instance.MemoDirectory, MemoManager.Instance.GetMemoName(AppSettings.Instance.CurrentTime))) : message.MemoInfo;
            Add(CreateEditorTab(fileInfo, message.Model));
        }

        private void OnRequestMemoOpenedMessage(RequestMemoOpenedMessage message)
        {
            var tabs = Tabs
                .Where(tab => tab.MenuType == MainContentType.Editor)
                .OfType<EditorTabViewModel>();
            // The reply repeats the requester's type and file, plus whether any editor tab has the
            // same path.
            MessengerInstance.Send(new ResponseMemoOpenedMessage(message.SenderType, message.FileInfo, tabs.Any(tab => tab.Info.FullName.IsEqualsPath(message.FileInfo.FullName))));
        }

        #endregion
    }
}
