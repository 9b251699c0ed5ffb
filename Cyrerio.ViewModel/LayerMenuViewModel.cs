/*
 * Top-level layer menu: it owns one sub-menu per layer kind and shows the one matching the layer
 * named in each LayerSelectedMessage, along with that layer's name and lock state. User actions
 * here (rename, lock toggle, remove) go out as messages to the layers instead of touching them
 * directly. A ChangeLayerMenuEnabledMessage can disable the whole menu, as the image menu does
 * while cropping.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.IoC;
using Cyrerio.ViewModel.Message;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cyrerio.ViewModel
{
    public class LayerMenuViewModel : BaseViewModel
    {
        public ObservableCollection<BaseLayerMenuViewModel> LayerMenus { get; } = new ObservableCollection<BaseLayerMenuViewModel>();

        /// <summary>
        /// Starts enabled; only a ChangeLayerMenuEnabledMessage changes it.
        /// </summary>
        private bool _isEnabled = true;
        private bool _isEditMode;
        private string _layerName;
        private bool _isLocked;

        public LayerMenuViewModel(IMessenger messenger)
            : base(messenger)
        {
            InitializeLayerMenus();
            InitializeMiscellaneousMenuView();
        }

        protected override void OnRegisterMessage(IMessenger messenger)
        {
            messenger.Register<LayerSelectedMessage>(this, OnLayerSelectedMessage);

            messenger.Register<ChangeLayerMenuEnabledMessage>(this, (message) =>
            {
                IsEnabled = message.IsEnabled;
            });
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(ref _isEnabled, value); }
        }

        public bool IsEditMode
        {
            get { return _isEditMode; }
            set { Set(ref _isEditMode, value); }
        }

        public string LayerName
        {
            get { return _layerName; }
            set { Set(ref _layerName, value); }
        }

        public bool IsLocked
        {
            get { return _isLocked; }
            set
            {
                SetProperty(ref _isLocked, value);

                // Lock state is pushed to the first selected sub-menu, if any; none is selected
                // after a removal.
                var selectedMenu = LayerMenus.FirstOrDefault(menu => menu.IsSelected);
                if (selectedMenu != null)
                    selectedMenu.IsLocked = value;
            }
        }

        public MiscellaneousMenuViewModel MiscellaneousMenuView { get; private set; }

        public RelayCommand<bool> OnIsEditModeChanged => new RelayCommand<bool>((isEditMode) =>
        {
            IsEditMode = isEditMode;
        });

        public RelayCommand<string> OnChangeLayerNameCommand => new RelayCommand<string>((newName) =>
        {
            // Null, empty or whitespace names are dropped; the layers apply the name only on the
            // selected layer.
            if (!string.IsNullOrWhiteSpace(newName))
                MessengerInstance.Send(new ChangeNameMessage(newName));
        });

        public RelayCommand OnChangeLockedCommand => new RelayCommand(() =>
        {
            // Toggling here also updates the selected sub-menu through the setter before the new
            // value is broadcast.
            IsLocked = !IsLocked;

            MessengerInstance.Send(new ChangeIsLockedMessage(IsLocked));
        });

        public RelayCommand OnRemoveLayerCommand => new RelayCommand(() =>
        {
            MessengerInstance.Send(new RemoveLayerMessage());

            // Clears sub-menu selection and the shown name once the removal has been sent.
            SelectLayerMenu(LayerType.None);
        });

        private void SelectLayerMenu(LayerType type)
        {
            if (type == LayerType.None)
            {
                UnselectLayerMenu();
            }
            else
            {
                foreach (var menu in LayerMenus)
                {
                    // HasFlag lets a sub-menu registered with combined flags match any of them:
                    // for Barcode, the menu built with Barcode | QRCode is selected while the text
                    // and image menus are not.
                    menu.IsSelected = menu.MenuType.HasFlag(type);
                }
            }
        }

        private void UnselectLayerMenu()
        {
            foreach (var menu in LayerMenus)
            {
                menu.IsSelected = false;
            }

            LayerName = null;
        }

        private void OnLayerSelectedMessage(LayerSelectedMessage message)
        {
            // Selection runs first because the IsLocked setter writes into whichever sub-menu is
            // selected at that moment.
            SelectLayerMenu(message.Type);
            LayerName = message.Name;
            IsLocked = message.IsLocked;
        }

        private void InitializeMiscellaneousMenuView()
        {
            MiscellaneousMenuView = IoCProvider.Construct<MiscellaneousMenuViewModel>(this);
        }

        /// <summary>
        /// Each sub-menu is created through IoCProvider with this view model as argument; selection
        /// later finds them by MenuType, not by position.
        /// </summary>
        private void InitializeLayerMenus()
        {
            LayerMenus.Add(IoCProvider.Construct<TextLayerMenuViewModel>(this));
            LayerMenus.Add(IoCProvider.Construct<ImageLayerMenuViewModel>(this));
            LayerMenus.Add(IoCProvider.Construct<BarcodeContainerLayerMenuViewModel>(this));
        }
    }
}
