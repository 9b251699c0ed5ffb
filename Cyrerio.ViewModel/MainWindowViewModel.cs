/*
 * Runs the main window. On construction it builds the top menu and the home and editor content
 * view models, and it connects top-menu events to window operations: drag, minimize, maximize or
 * restore, and close. When the top menu selects a tab, IsSelected is set on each content so that
 * only the matching content type is active. On load it first makes sure terms-of-service data
 * exists, then checks for updates on the UI dispatcher. Closing is cancelled if an unsaved memo
 * tab stays open, and once the window has closed, any prepared installer is launched.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using Cyrerio.Common;
using Cyrerio.Common.IoC;
using Cyrerio.Define;
using Cyrerio.Define.EventArgsFilter;
using Cyrerio.ViewModel.Message;
using Cyrerio.ViewModel.Module;
using System.Reflection;
using Cyrerio.Common.Properties;
using Cyrerio.ViewModel.Common;
using System.Text;

namespace Cyrerio.ViewModel
{
    public class MainWindowViewModel : BaseWindowViewModel
    {
        #region - [Properties]

        public ObservableCollection<BaseMainContentViewModel> MainContents { get; }
            = new ObservableCollection<BaseMainContentViewModel>();

        /// <summary>
        /// The title is the entry assembly's name, not a localized string.
        /// </summary>
        public override string Title => Assembly.GetEntryAssembly().GetName().Name;

        public TopMenuViewModel TopMenuView { get; private set; }

        #endregion
        
        #region - [ICommand]

        public RelayCommand<IFilterSizeChangedEventArgs> OnSizeChangedCommand
        {
            get
            {
                return new RelayCommand<IFilterSizeChangedEventArgs>(e =>
                {
                    // The size-changed args are disposed right after the new height is read, so
                    // nothing keeps them past this handler.
                    using(e)
                    {
                        // Only the height is forwarded; the top menu keeps it in WindowHeight,
                        // which starts at 720 until the first resize.
                        TopMenuView.WindowHeight = e.NewHeight;
                    };
                });
            }
        }

        public RelayCommand OnLoadedCommand
        {
            get
            {
                return new RelayCommand(() => 
                    {
                        // The terms check runs before the update check, so the terms dialog
                        // appears before any update prompt.
                        CheckTermsOfService();
                        CheckUpdate();
                    });
            }
        }

        public RelayCommand OnCloseHamburgerMenuCommand
        {
            get
            {
                return new RelayCommand(() => { TopMenuView.IsMenuOpened = false; });
            }
        }

        public RelayCommand OnDeviceChangedCommand
        {
            get
            {
                // PrintMenuViewModel handles this message by reloading the online printer list, so
                // plugging in or removing a device refreshes the choices.
                return new RelayCommand(() => { MessengerInstance.Send(new InitializePrinterListMessage()); });
            }
        }

        #endregion

        #region - [Initialize]

        private void InitializeViewModels()
        {
            // The top menu must exist before anything can call OnTabSelected, OnWindowStateChanged
            // or OnClosing, because they all dereference TopMenuView.
            InitializeTopMenu();
            InitializeContents();
        }

        private void InitializeTopMenu()
        {
            TopMenuView = IoCProvider.Construct<TopMenuViewModel>(this);
            // The top menu's constructor raises its home selection before this handler is
            // attached, so InitializeContents marks the Home content selected directly.
            TopMenuView.TabSelected += OnTabSelected;

            TopMenuView.Dragged += (sender, e) => DragMove();
            TopMenuView.MinimizeClicked += (sender, e) => SetMinimize();
            TopMenuView.MaximizeClicked += (sender, e) => OnSetMaximize();
            TopMenuView.Exit += (sender, e) => Close();
        }

        private void OnTabSelected(object sender, TabSelectedEventArgs e)
        {
            foreach (BaseMainContentViewModel content in MainContents)
            {
                // For example, an Editor selection gives the editor content true and the home
                // content false.
                content.IsSelected = content.MenuType == e.SelectedContentType;
            }
            // The Home content's flag is mirrored back to the top menu, which uses it when
            // choosing the next tab after a close.
            TopMenuView.IsHomeTabSelected = 
                MainContents.FirstOrDefault(content => content.MenuType == MainContentType.Home).IsSelected;
        }

        private void InitializeContents()
        {
            MainContents.Add(IoCProvider.Construct<HomeContentViewModel>(this));
            MainContents.Add(IoCProvider.Construct<EditorContentViewModel>(this));
            MainContents.First(mainContent => mainContent is HomeContentViewModel).IsSelected = true;
        }

        private void CheckTermsOfService()
        {
            // When no terms data exists, the dialog is shown, and the check is repeated
            // afterwards; if data still does not exist, the window closes.
            if (TermsOfServiceManager.Instance.IsExistsData == false)
            {
                using(TermsOfUseWindowViewModel termsOfUseWindow = IoCProvider.Construct<TermsOfUseWindowViewModel>(this))
                {
                    termsOfUseWindow.ShowDialog();
                }

                if (TermsOfServiceManager.Instance.IsExistsData == false)
                {
                    Close();
                }
            }
        }

        private void CheckUpdate()
        {
            // The lambda is async, so the modal dialogs inside it run on the UI thread while the
            // server query is awaited.
            IoCProvider.GetSingleton<IDispatcherService>().CheckBeginInvokeOnUI(async () =>
            {
                // The interval check gates the server query, so no network call is made until the
                // stored interval has passed.
                bool check = UpdateManager.Instance.CheckLastUpdateInterval();
                if (check) check = await UpdateManager.Instance.CheckUpdateExistAsync();
                if (check)
                { 
                    using (MessageWindowViewModel messageWindow = IoCProvider.Construct<MessageWindowViewModel>(this, DialogControlType.ConfirmCancel))
                    {
                        messageWindow.Message = new StringBuilder().AppendLine($"새로운 버전 ({UpdateManager.Instance.ServerVersion}) 이 존재합니다").Append("업데이트하시겠습니까?").ToString();
                        messageWindow.ShowDialog();
                        
                        if (messageWindow.ReturnType == DialogReturnType.Confirm)
                        {
                            // The download result decides which of the two messages the result
                            // window shows.
                            bool downLoadComplete = await UpdateManager.Instance.InstallerFileDownloadAsync(5000);
                            ShowFileDownloadResultWindow(downLoadComplete ?
                                                            new StringBuilder()
                                                                .AppendLine("업데이트 준비가 완료되었습니다")
                                                                .Append("앱을 종료하시면 업데이트 파일이 실행됩니다")
                                                                .ToString()
                                                            : new StringBuilder()
                                                                .AppendLine("설치 파일을 다운로드하지 못했습니다")
                                                                .Append("인터넷 환경을 확인해주세요")
                                                                .ToString());
                        }
                    }
                }
                // The check time is saved on every path: no update, update declined, or download
                // attempted. The next interval therefore counts from now.
                UpdateManager.Instance.SaveLastCheckUpdate();
            });
        }

        private void ShowFileDownloadResultWindow(string resultDescription)
        {
            using (MessageWindowViewModel messageWindow = IoCProvider.Construct<MessageWindowViewModel>(this))
            {
                messageWindow.Message = resultDescription;
                messageWindow.ShowDialog();
            }
        }

        /// <summary>
        /// TopMenuView.IsMaximized is kept in sync by OnWindowStateChanged, so it decides whether
        /// this is a restore or a maximize.
        /// </summary>
        private void OnSetMaximize()
        {
            if (TopMenuView.IsMaximized)
            {
                SetNormal();
            }
            else
            {
                SetMaximize();
            }
        }

        #endregion

        #region - [Override]

        protected override void OnWindowStateChanged(IWindowStateChangedEventArgs e)
        {
            TopMenuView.IsMaximized = e.IsMaximized;
        }

        protected override void OnClosing(IFilterCancelEventArgs e)
        {
            // CheckUnsavedMemos tries to close each unsaved tab and returns true as soon as one
            // stays open, which cancels the window close.
            e.Cancel = TopMenuView.CheckUnsavedMemos();
            base.OnClosing(e);
        }

        protected override void OnClosed()
        {
            // The installer starts only after the window has closed, and only when the update
            // manager reports it ready.
            if (UpdateManager.Instance.IsReadyToUpdate)
            {
                UpdateManager.Instance.RunInstallerFile();
            }
        }
        
        #endregion

        #region - [Constructor]

        public MainWindowViewModel() : base(null)
        {
            // Child view models are created here, so TopMenuView and MainContents exist before any
            // binding or command reads them.
            InitializeViewModels();
        }

        #endregion
    }
}
