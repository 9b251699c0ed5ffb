/*
 * Builds the one-dimensional and two-dimensional barcode type pickers and keeps exactly one item
 * marked as selected across both lists. Each item is created with a handler attached, so a click
 * on an item comes back through OnBarcodeTypeItemSelected into SelectBarcodeType. A
 * SelectBarcodeTypeMessage from elsewhere takes the same path. SelectBarcodeType updates the
 * selection flags and then broadcasts a BarcodeTypeSelectedMessage, which the option menu and the
 * data input view model both handle.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.CommonEnum;
using Cyrerio.ViewModel.Message;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cyrerio.ViewModel
{
    public class BarcodeKindsMenuViewModel : BaseViewModel
    {
        public BarcodeKindsMenuViewModel(IMessenger messenger) : base(messenger)
        {
            // Both lists must be filled before the first SelectBarcodeType call, or no item could
            // be marked. Type and Dimension still hold their default enum values at this point.
            InitializeBarcode1DTypeItems();
            InitializeBarcode2DTypeItems();
            SelectBarcodeType(this.Type, this.Dimension);
        }

        #region PublicProperties
        public ObservableCollection<BarcodeTypeItemViewModel> Barcode1Ds { get; } = new ObservableCollection<BarcodeTypeItemViewModel>();
        public ObservableCollection<BarcodeTypeItemViewModel> Barcode2Ds { get; } = new ObservableCollection<BarcodeTypeItemViewModel>();

        public BarcodeType Type { get; set; }
        public BarcodeDimension Dimension { get; set; }
        #endregion

        #region OverrideMethods
        protected override void OnRegisterMessage(IMessenger messenger)
        {
            messenger.Register<SelectBarcodeTypeMessage>(this, (message) =>
            {
                SelectBarcodeType(message.Type, message.Dimension);
            });
        }
        #endregion

        #region PrivateMethod
        private void InitializeBarcode1DTypeItems()
        {
            // GetEnumValues returns the values sorted by their underlying number, so items appear
            // in enum order. The split into lists depends on every 1D type being numbered below
            // QR.
            foreach (BarcodeType currentType in BarcodeType.CODE128.GetType().GetEnumValues().Cast<BarcodeType>())
            {
                if (currentType < BarcodeType.QR)
                {
                    var typeItem = CreateBarcodeTypeItem(currentType, BarcodeDimension.OneD);
                    typeItem.BarcodeTypeItemSelected += OnBarcodeTypeItemSelected;
                    Barcode1Ds.Add(typeItem);
                }
            }
        }

        private void InitializeBarcode2DTypeItems()
        {
            foreach (BarcodeType currentType in BarcodeType.CODE128.GetType().GetEnumValues().Cast<BarcodeType>())
            {
                // QR and every value numbered after it count as 2D. A new 2D type must therefore
                // be declared at or after QR in the enum.
                if (currentType >= BarcodeType.QR)
                {
                    var typeItem = CreateBarcodeTypeItem(currentType, BarcodeDimension.TwoD);
                    typeItem.BarcodeTypeItemSelected += OnBarcodeTypeItemSelected;
                    Barcode2Ds.Add(typeItem);
                }
            }
        }

        private BarcodeTypeItemViewModel CreateBarcodeTypeItem(BarcodeType type, BarcodeDimension dimension)
        {
            return new BarcodeTypeItemViewModel(MessengerInstance, type, dimension);
        }

        private void OnBarcodeTypeItemSelected(object sender, BarcodeTypeItemSelectedEventArgs e)
        {
            SelectBarcodeType(e.SelectedType, e.SelectedDimension);
        }

        /// <summary>
        /// Marks items by Type alone, so the dimension argument only travels on in the message. A
        /// type that matches no item clears every flag, but the message is still sent.
        /// </summary>
        public void SelectBarcodeType(BarcodeType type, BarcodeDimension dimension)
        {
            foreach (var barcode1D in Barcode1Ds)
            {
                barcode1D.IsSelected = barcode1D.Type == type;
            }

            foreach (var barcode2D in Barcode2Ds)
            {
                barcode2D.IsSelected = barcode2D.Type == type;
            }

            MessengerInstance.Send(new BarcodeTypeSelectedMessage(type, dimension));
        }
        #endregion
    }
}
