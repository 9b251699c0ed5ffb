/*
 * Turns a text string into a QR code image. QRCoder builds the code at the current
 * error-correction level and renders it as Base64 PNG, which ImageHelper then decodes into a WPF
 * bitmap. The version of the last code generated is kept for callers to read after GetData.
 */
using Cyrerio.UiModule.Interface;
using QRCoder;
using System;
using System.Windows.Controls;
using System.Windows.Media;
using Cyrerio.Common.Helper;
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.UiModule.Helper
{
    public class QRCodeWriter : IBarcodeWriter<ImageSource>
    {
        #region Method
        public ImageSource GetData(string data)
        {
            // Null or empty input returns null and leaves Version as it was.
            if (!string.IsNullOrEmpty(data))
            {
                using (QRCodeGenerator qrGenerator = new QRCodeGenerator())
                {
                    // A requested version of -1 lets QRCoder pick the smallest version that fits
                    // the data at the chosen level.
                    using (QRCodeData qrCodeData = qrGenerator.CreateQrCode(data, ECCLevel, false, false, QRCodeGenerator.EciMode.Default, -1))
                    {
                        Version = qrCodeData.Version;

                        using (Base64QRCode base64QRCode = new Base64QRCode(qrCodeData))
                        {
                            // 20 is the pixel size of each QR module in the rendered graphic.
                            return ImageHelper.GetImageFromBase64String(base64QRCode.GetGraphic(20));
                        }
                    }
                }
            }

            return null;
        }
        #endregion

        #region Properties
        public int Version { get; private set; }
        #endregion

        /// <summary>
        /// Starts at H, the highest of QRCoder's correction levels.
        /// </summary>
        public QRCodeGenerator.ECCLevel ECCLevel { get; private set; } = QRCodeGenerator.ECCLevel.H;

        public void SetECCLevel(ECCLevel newECCLevel)
        {
            // Matches by name: the value is turned into its string and parsed as QRCoder's enum,
            // and a name QRCoder lacks throws ArgumentException.
            if (Enum.TryParse(Convert.ToString(newECCLevel), out QRCodeGenerator.ECCLevel qrECCLevel))
            {
                ECCLevel = qrECCLevel;
            }
            else
            {
                throw new ArgumentException($"잘못된 {newECCLevel} 데이터 입니다");
            }
        }

        public void SetFormat(BarcodeType barcodeType)
        {
        }
    }
}
