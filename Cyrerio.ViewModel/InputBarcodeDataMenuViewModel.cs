/*
 * Edits the data of one barcode or QR layer and keeps it inside the limits of the selected type.
 * The Data setter cuts input to MaxLength, pushes it into BarcodeContainerLayer and broadcasts the
 * new length. A type change from the kinds menu swaps the layer's type and dimension. If the
 * current data is too long, a confirm or cancel dialog decides whether to cut it or return to the
 * previous type. Caption and ECC messages from the option panels are written into the layer model.
 * Apply sends the data message that matches the dimension and then raises Cancel so the host can
 * close.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.CommonEnum;
using Cyrerio.Common.IoC;
using Cyrerio.Common.Properties;
using Cyrerio.ViewModel.Message;
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Cyrerio.ViewModel
{
    public class InputBarcodeDataMenuViewModel : BaseViewModel
    {
        private bool _isInputLocked;

        public event EventHandler<EventArgs> Cancel;

        public InputBarcodeDataMenuViewModel(IMessenger messenger) : base(messenger)
        {
            BarcodeContainerLayer = IoCProvider.Construct<BarcodeContainerLayerViewModel>(this);
        }

        #region OverrideMethods
        protected override void OnRegisterMessage(IMessenger messenger)
        {
            messenger.Register<BarcodeTypeSelectedMessage>(this, OnBarcodeTypeSelectedMessage);
            messenger.Register<IsCaptionVisibleChangedMessage>(this, OnIsCaptionVisibleChangedMessage);
            messenger.Register<ECCLevelChangedMessage>(this, OnECCLevelChangedMessage);
        }
        #endregion

        #region PublicProperties
        public BarcodeContainerLayerViewModel BarcodeContainerLayer { get; }

        private string _data = string.Empty;
        public string Data
        {
            get => _data;
            set
            {
                // Over-long input is cut and null becomes empty. For example, with MaxLength 5,
                // "ABCDEFG" becomes "ABCDE" and the message carries length 5.
                string refinedData = (GetLength(value) > MaxLength) ? value.Substring(0, MaxLength) : ((string.IsNullOrEmpty(value)) ? string.Empty : value);

                Set(ref _data, refinedData);
                BarcodeContainerLayer.Data = refinedData;
                // Raised by hand because IsContainsInvalidChars is computed from Data and the
                // layer's pattern and has no setter of its own.
                RaisePropertyChanged(nameof(IsContainsInvalidChars));
                MessengerInstance.Send(new BarcodeDataChangedMessage((refinedData.Length)));
            }
        }

        public bool IsInputLocked
        {
            get => _isInputLocked;
            set => Set(ref _isInputLocked, value);
        }

        public BarcodeDimension SelectedDimension => BarcodeContainerLayer.Dimension;

        public int MaxLength => BarcodeContainerLayer.MaxLength;
        /// <summary>
        /// True when Data fails to match the layer's RegexCharacters pattern.
        /// </summary>
        public bool IsContainsInvalidChars => (Regex.IsMatch(Data, BarcodeContainerLayer.RegexCharacters) == false);
        #endregion

        #region Commands
        public RelayCommand<string> OnTextChangedCommand
        {
            get => new RelayCommand<string>((newData) =>
            {
                Data = newData;
            });
        }

        public RelayCommand OnCancelCommand
        {
            get => new RelayCommand(() =>
            {
                Cancel?.Invoke(this, EventArgs.Empty);
            });
        }

        public RelayCommand OnApplyCommand
        {
            get => new RelayCommand(() =>
            {
                if(BarcodeContainerLayer.Dimension == BarcodeDimension.OneD)
                {
                    // The 1D message carries the barcode type and caption flag. The 2D branch
                    // below sends only data and ECC level, because QR is its only type.
                    MessengerInstance.Send(new ApplyBarcodeDataMessage(Data, BarcodeContainerLayer.Type, BarcodeContainerLayer.GetBarcodeLayerModel().IsCaptionVisible));
                }
                else if (BarcodeContainerLayer.Dimension == BarcodeDimension.TwoD)
                {
                    MessengerInstance.Send(new ApplyQRCodeDataMessage(Data, BarcodeContainerLayer.GetQRCodeLayerModel().ECCLevel));
                }

                // Raised after either send, and also when the dimension is neither value, so the
                // host can close this menu.
                Cancel?.Invoke(this, EventArgs.Empty);
            });
        }
        #endregion

        #region InitializeBarcode
        /// <summary>
        /// Type and dimension are set before Data so that the setter cuts against the new type's
        /// MaxLength.
        /// </summary>
        public void InitializeBarcodeContainerLayer(Model.BarcodeContainerLayerModel layerModel)
        {
            BarcodeContainerLayer.Dimension = layerModel.Dimension;
            BarcodeContainerLayer.Type = layerModel.BarcodeType;
            Data = layerModel.Data;
            // A ColumnIndex of 0 or more locks input. The value -1 leaves it editable.
            IsInputLocked = layerModel.ColumnIndex > -1; 
            // This goes to the kinds menu, which marks the item and sends
            // BarcodeTypeSelectedMessage. That message re-enters OnBarcodeTypeSelectedMessage and
            // syncs the option menu.
            MessengerInstance.Send(new SelectBarcodeTypeMessage(layerModel.BarcodeType, layerModel.Dimension));
        }

        #endregion

        private void OnBarcodeTypeSelectedMessage(BarcodeTypeSelectedMessage message)
        {
            // The previous values are kept so that the selection can be restored when the user
            // declines to cut.
            BarcodeType preType = BarcodeContainerLayer.Type;
            BarcodeDimension preDimension = BarcodeContainerLayer.Dimension;

            BarcodeContainerLayer.Dimension = message.SelectedDimension;
            BarcodeContainerLayer.Type = message.SelectedType;

            if (CheckNeedDataCutting(Data, BarcodeContainerLayer.MaxLength) == false)
            {
                // Reassigning the field through the property reruns the setter. This cuts the data
                // to the new MaxLength, forwards it to the layer and rebroadcasts its length.
                Data = _data;
            }
            else
            {
                // Going back through the kinds menu resends BarcodeTypeSelectedMessage with the
                // old type. This handler then runs again nested and restores the layer.
                MessengerInstance.Send(new SelectBarcodeTypeMessage(preType, preDimension));
            }

            RaisePropertyChanged(nameof(MaxLength));
            RaisePropertyChanged(nameof(SelectedDimension));
            // Tells the option menu the allowed characters and the maximum length for whichever
            // type the layer now holds.
            MessengerInstance.Send(new BarcodeInfoChangedMessage(BarcodeContainerLayer.AvailableCharacters, MaxLength));
        }

        private void OnIsCaptionVisibleChangedMessage(IsCaptionVisibleChangedMessage message)
        {
            BarcodeContainerLayer.GetBarcodeLayerModel().IsCaptionVisible = message.IsCaptionVisible;
        }

        private void OnECCLevelChangedMessage(ECCLevelChangedMessage message)
        {
            BarcodeContainerLayer.GetQRCodeLayerModel().ECCLevel = message.ECCLevel;
        }

        private int GetLength(string data)
        {
            return (string.IsNullOrEmpty(data) ? 0 : data.Length);
        }

        /// <summary>
        /// Returns true only when the data is longer than maxLength and the dialog closes with
        /// Cancel. In that case the caller reverts the type. Otherwise the caller cuts the data.
        /// </summary>
        private bool CheckNeedDataCutting(string data, int maxLength)
        {
            if (data.Length > maxLength)
            {
                using (var viewModel = IoCProvider.Construct<MessageWindowViewModel>(this, DialogControlType.ConfirmCancel))
                {
                    viewModel.Title = Languages.Menu_Warning;
                    viewModel.Message = new StringBuilder()
                                                .AppendLine("입력할 수 있는 데이터의 길이를 벗어났습니다")
                                                .Append("데이터를 자르시겠습니까?").ToString();
                    viewModel.ShowDialog();

                    return (viewModel.ReturnType == DialogReturnType.Cancel);
                }
            }

            return false;
        }
    }
}
