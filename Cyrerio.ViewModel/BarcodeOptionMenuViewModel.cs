/*
 * Holds one option panel per barcode type and shows the panel for the type currently selected. It
 * also mirrors the barcode facts that the data input view model broadcasts. A
 * BarcodeTypeSelectedMessage sets BarcodeType and flips IsSelected so that only the panel whose
 * MenuType matches is selected. BarcodeInfoChangedMessage supplies the allowed characters and the
 * maximum length. BarcodeDataChangedMessage supplies the current data length. The two Initialize
 * methods copy a saved layer's settings into the selected panel. Its setters broadcast messages,
 * so those values flow back to the data input view model.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.CommonEnum;
using Cyrerio.Common.IoC;
using Cyrerio.ViewModel.Message;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cyrerio.ViewModel
{
    public class BarcodeOptionMenuViewModel : BaseViewModel
    {
        private BarcodeType _barcodeType;
        private string _availableCharacters;
        private int _dataLength;
        private int _maxLength;

        public BarcodeOptionMenuViewModel(IMessenger messenger) : base(messenger)
        {
            InitializeBarcodeOptionMenus();
        }

        #region OverrideMethods
        protected override void OnRegisterMessage(IMessenger messenger)
        {
            messenger.Register<BarcodeInfoChangedMessage>(this, OnBarcodeInfoChangedMessage);
            messenger.Register<BarcodeTypeSelectedMessage>(this, OnBarcodeTypeSelectedMessage);
            messenger.Register<BarcodeDataChangedMessage>(this, (message) =>
            {
                DataLength = message.DataLength;
            });
        }
        #endregion

        #region PublicProperties
        public ObservableCollection<BaseOptionMenuViewModel> BarcodeOptionMenus { get; } = new ObservableCollection<BaseOptionMenuViewModel>();

        public BarcodeType BarcodeType
        {
            get => _barcodeType;
            set => Set(ref _barcodeType, value);
        }

        /// <summary>
        /// Uses First, so it throws InvalidOperationException unless some panel has IsSelected set.
        /// Callers of the Initialize methods need a BarcodeTypeSelectedMessage to have arrived
        /// beforehand.
        /// </summary>
        private BaseOptionMenuViewModel SelectedOptionMenuView => BarcodeOptionMenus.First(menu => menu.IsSelected);

        public string AvailableCharacters
        {
            get => _availableCharacters;
            set => Set(ref _availableCharacters, value);
        }

        public int DataLength
        {
            get => _dataLength;
            set => Set(ref _dataLength, value);
        }

        public int MaxLength
        {
            get => _maxLength;
            set => Set(ref _maxLength, value);
        }
        #endregion

        #region PrivateMethod
        private void InitializeBarcodeOptionMenus()
        {
            // One panel for each of CODE128, CODE93, CODE39 and QR. A type with no panel here
            // leaves every panel deselected when it is chosen.
            BarcodeOptionMenus.Add(IoCProvider.Construct<Code128OptionMenuViewModel>(this));
            BarcodeOptionMenus.Add(IoCProvider.Construct<Code93OptionMenuViewModel>(this));
            BarcodeOptionMenus.Add(IoCProvider.Construct<Code39OptionMenuViewModel>(this));
            BarcodeOptionMenus.Add(IoCProvider.Construct<QRCodeOptionMenuViewModel>(this));
        }

        public void InitializeBarcodeLayer(Model.BarcodeLayerModel barcodeLayer)
        {
            // Does nothing when the selected panel is the QR one. Setting IsCaptionVisible also
            // sends IsCaptionVisibleChangedMessage.
            if (SelectedOptionMenuView is BaseBarcodeOptionMenuViewModel barcodeOption)
            {
                barcodeOption.IsCaptionVisible = barcodeLayer.IsCaptionVisible;
            }
        }

        public void InitializeQRCodeLayer(Model.QRCodeLayerModel qrCodeLayer)
        {
            if (SelectedOptionMenuView is BaseQRCodeOptionMenuViewModel qrCodeOption)
            {
                qrCodeOption.ECCLevel = qrCodeLayer.ECCLevel;
            }
        }

        /// <summary>
        /// Set only raises PropertyChanged when a value actually changes, so these calls refresh
        /// the bindings even when a message repeats the same values.
        /// </summary>
        private void UpdateInfos()
        {
            RaisePropertyChanged(nameof(BarcodeType));
            RaisePropertyChanged(nameof(AvailableCharacters));
            RaisePropertyChanged(nameof(MaxLength));
        }

        private void OnBarcodeInfoChangedMessage(BarcodeInfoChangedMessage message)
        {
            AvailableCharacters = message.AvailableCharacters;
            MaxLength = message.MaxLength;

            UpdateInfos();
        }

        private void OnBarcodeTypeSelectedMessage(BarcodeTypeSelectedMessage message)
        {
            BarcodeType = message.SelectedType;

            foreach (var menu in BarcodeOptionMenus)
            {
                menu.IsSelected = menu.MenuType == message.SelectedType;
            }
        }
        #endregion
    }
}
