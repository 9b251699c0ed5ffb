/*
 * Defines one selectable barcode type entry and the event arguments it raises. Invoking
 * OnSelectionCommand fires BarcodeTypeItemSelected with the item's fixed Type and Dimension. The
 * owning menu subscribes to that event.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.CommonEnum;
using System;

namespace Cyrerio.ViewModel
{

    public class BarcodeTypeItemSelectedEventArgs : EventArgs
    {
        public BarcodeType SelectedType { get; }
        public BarcodeDimension SelectedDimension { get; }


        public BarcodeTypeItemSelectedEventArgs(BarcodeType selectedType, BarcodeDimension selectedDimension)
        {
            SelectedType = selectedType;
            SelectedDimension = selectedDimension;
        }
    }

    public class BarcodeTypeItemViewModel : BaseMenuViewModel
    {
        public event EventHandler<BarcodeTypeItemSelectedEventArgs> BarcodeTypeItemSelected;

        public BarcodeTypeItemViewModel(IMessenger messenger, BarcodeType type, BarcodeDimension dimension) : base(messenger)
        {
            Type = type;
            Dimension = dimension;
        }


        #region PublicProperties
        public BarcodeType Type { get; }
        public BarcodeDimension Dimension { get; }

        /// <summary>
        /// Shows the enum member's name, for example CODE128, as the label.
        /// </summary>
        public override string Title => Type.ToString();
        #endregion

        #region Commands
        public RelayCommand OnSelectionCommand
        {
            // Each read builds a fresh command. The event is raised only if some handler is
            // attached.
            get => new RelayCommand(() =>
            {
                BarcodeTypeItemSelected?.Invoke(this, new BarcodeTypeItemSelectedEventArgs(Type, Dimension));
            });
        }
        #endregion
    }
}
