/*
 * Serves as the shared base for 1D and QR barcode models: it stores type and data and raises
 * PropertyChanged for subclass setters, while subclasses fix the dimension and the input limits.
 */
using System;
using System.Runtime.CompilerServices;
using Cyrerio.Common.Layer;
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.Model
{
    public abstract class BaseBarcodeLayerModel : IBaseBarcodeLayer, ICloneable
    {
        private BarcodeType _barcodeType;
        /// <summary>
        /// Neither this setter nor Data's raises PropertyChanged, so a container listening to the
        /// model hears nothing about these two changes.
        /// </summary>
        public BarcodeType BarcodeType 
        { 
            get => _barcodeType;
            set => _barcodeType = value;
        }

        private string _data = string.Empty;
        public string Data
        {
            get => _data;
            set => _data = value;
        }

        public abstract BarcodeDimension Dimension { get; }

        public abstract int MaxLength { get; }

        public abstract string AvailableCharacters { get; }

        public abstract string RegexCharacters { get; }

        #region event 
        public event EventHandler<PropertyChangedEventArgs> PropertyChanged;

        protected void InvokePropertyChangedEvent([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        public abstract object Clone();
    }
}
