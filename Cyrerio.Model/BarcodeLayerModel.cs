/*
 * Holds 1D barcode settings: a fixed OneD dimension, a caption flag that raises change events, and
 * length and character limits chosen by BarcodeType.
 */
using Cyrerio.Common.CommonEnum;
using Cyrerio.Common.Layer;

namespace Cyrerio.Model
{
    public class BarcodeLayerModel : BaseBarcodeLayerModel, IBarcodeLayer
    {
        public override BarcodeDimension Dimension => BarcodeDimension.OneD;

        /// <summary>
        /// Starts true, so new 1D layers show their caption.
        /// </summary>
        private bool _isCaptionVisible = true;

        public bool IsCaptionVisible
        {
            get => _isCaptionVisible;
            set
            {
                _isCaptionVisible = value;
                InvokePropertyChangedEvent();
            }
        }

        public override int MaxLength
        {
            get
            {
                // CODE128 allows 20 characters; every other type, CODE39 included, allows 25.
                if (BarcodeType == BarcodeType.CODE128)
                {
                    return 20;
                }

                return 25;
            }
        }

        public override string AvailableCharacters
        {
            get
            {
                if (BarcodeType == BarcodeType.CODE128 || BarcodeType == BarcodeType.CODE39)
                {
                    return "0~9 a-z - . $ / + %";
                }

                return "All ASCII Characters";
            }
        }

        public override string RegexCharacters
        {
            get
            {
                // Matches any run, including an empty one, of ASCII letters in either case, digits
                // and the symbols - . $ / + %; all other types accept only characters from 0x00 to
                // 0x7F.
                if (BarcodeType == BarcodeType.CODE128 || BarcodeType == BarcodeType.CODE39)
                {
                    return "^(([a-zA-Z0-9])|([-.$/+%]))*$";
                }

                return "^[\\x00-\\x7F]*$";
            }
        }

        /// <summary>
        /// Dimension needs no copying because the type fixes it.
        /// </summary>
        public override object Clone()
        {
            return new BarcodeLayerModel
            {
                //BaseBarcodeLayer 
                BarcodeType = BarcodeType,
                Data = Data,

                //Barcodelayer
                IsCaptionVisible = IsCaptionVisible,
            };
        }
    }
}
