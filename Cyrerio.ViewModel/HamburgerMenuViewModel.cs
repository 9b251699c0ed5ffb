using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Command = GalaSoft.MvvmLight.Command;
using Cyrerio.Common.IoC;
using Cyrerio.ViewModel.Message;

namespace Cyrerio.ViewModel
{
    /// <summary>
    /// 햄버거 버튼 메뉴 뷰모델
    /// </summary>
    public class HamburgerMenuViewModel : BaseViewModel
    {
        private bool _isMenuOpened;

        public bool _isHomeTabSelected = true;
        private object _hamburgerSideMenuView;

        public event EventHandler<EventArgs> Exit;

        /// <summary>
        /// 메신저
        /// </summary>
        public HamburgerMenuViewModel(IMessenger messenger) : base(messenger)
        {
            // The two lists split HamburgerMenuType at ProgramInfo, so every enum value ends up in
            // exactly one of CanvasMenus or BaseMenus.
            InitializeCanvasMenus();
            InitializeBaseMenus();

            // The side panel starts as the recent-work list. Picking an entry there closes the
            // hamburger menu the same way a menu item does.
            var openRecentMenu = IoCProvider.Construct<OpenRecentMenuViewModel>(this);

            // 최근 작업 항목 선택시 햄버거 메뉴 닫기
            openRecentMenu.ItemSelected += (object sender, EventArgs e)
                => IsMenuOpened = false;

            HamburgerSideMenuView = openRecentMenu;
        }

        /// <summary>
        /// 메시지 등록
        /// </summary>
        /// <param name="messenger"> 메신저 </param>
        protected override void OnRegisterMessage(IMessenger messenger)
        {
            // Menu items do not act on their own. OnMenuSelected broadcasts this message, and this
            // view model receives it like any other registrant.
            messenger.Register<HamburgerMenuSelectedMessage>(this, OnHamburgerMenuSelectedMessage);
        }

        /// <summary>
        /// 햄버거 버튼 메뉴 오픈 여부
        /// </summary>
        public bool IsMenuOpened
        {
            get => _isMenuOpened;
            set => Set(ref _isMenuOpened, value);
        }

        /// <summary>
        /// 홈 탭 선택된 상태
        /// </summary>
        public bool IsHomeTabSelected
        {
            get => _isHomeTabSelected;
            set => Set(ref _isHomeTabSelected, value);
        }

        /// <summary>
        /// 햄버거 버튼 메뉴 아이템
        /// </summary>
        public ObservableCollection<HamburgerMenuItemViewModel> CanvasMenus { get; } = new ObservableCollection<HamburgerMenuItemViewModel>();

        /// <summary>
        /// 햄버거 버튼 메뉴 시스템 아이템
        /// </summary>
        public ObservableCollection<HamburgerMenuItemViewModel> BaseMenus { get; } = new ObservableCollection<HamburgerMenuItemViewModel>();

        public object HamburgerSideMenuView
        {
            get => _hamburgerSideMenuView;
            set => Set(ref _hamburgerSideMenuView, value);
        }

        /// <summary>
        /// 종료 버튼 클릭 커맨드
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand OnExitCommand => new GalaSoft.MvvmLight.Command.RelayCommand(() => Exit?.Invoke(this, EventArgs.Empty));

        /// <summary>
        /// 캔버스 뷰모델 메뉴 리스트 초기화
        /// </summary>
        private void InitializeCanvasMenus()
        {
            foreach (HamburgerMenuType item in Enum.GetValues(typeof(HamburgerMenuType)).Cast<HamburgerMenuType>())
            {
                // Declaration order in HamburgerMenuType matters. Values declared before
                // ProgramInfo become canvas items, so a new value added after ProgramInfo shows up
                // in BaseMenus instead.
                if(item < HamburgerMenuType.ProgramInfo)
                {
                    CanvasMenus.Add(CreateHamburgerMenuItem(item));
                }
            }
        }

        /// <summary>
        /// 시스템 뷰모델 메뉴 리스트 초기화
        /// </summary>
        private void InitializeBaseMenus()
        {
            foreach (HamburgerMenuType item in Enum.GetValues(typeof(HamburgerMenuType)).Cast<HamburgerMenuType>())
            {
                if(item >= HamburgerMenuType.ProgramInfo)
                {
                   BaseMenus.Add(CreateHamburgerMenuItem(item));
                }
            }
        }

        /// <summary>
        /// 햄버거 버튼 메뉴 항목 선택시 메시지 발송
        /// </summary>
        /// <param name="message"> 햄버거 버튼 메뉴 선택 메시지 </param>
        private void OnHamburgerMenuSelectedMessage(HamburgerMenuSelectedMessage message)
        {
            // Only ProgramInfo is handled here. The info window is modal and is disposed as soon
            // as ShowDialog returns.
            if(message.SelectedMenuType == HamburgerMenuType.ProgramInfo)
            {
                using (var window = IoCProvider.Construct<ProgramInfoWindowViewModel>(this))
                {
                    window.ShowDialog();
                }
            }
        }

        /// <summary>
        /// 햄버거 버튼 항목 생성
        /// </summary>
        /// <param name="menuType"></param>
        private HamburgerMenuItemViewModel CreateHamburgerMenuItem(HamburgerMenuType menuType)
        {
            var item = IoCProvider.Construct<HamburgerMenuItemViewModel>(this, menuType);

            // Every item is routed through OnMenuSelected, so selecting any item closes the menu
            // before the selection is broadcast.
            item.MenuSelected += OnMenuSelected;

            return item;
        }

        /// <summary>
        /// 메뉴 선택 이벤트
        /// </summary>
        private void OnMenuSelected(object sender, MenuSelectedArgs<HamburgerMenuType> e)
        {
            // The menu is closed before the message goes out, so it is already shut when handlers
            // such as the ProgramInfo dialog run.
            IsMenuOpened = false;
            MessengerInstance.Send(new HamburgerMenuSelectedMessage(e.SelectedMenuType));
        }
    }
}
