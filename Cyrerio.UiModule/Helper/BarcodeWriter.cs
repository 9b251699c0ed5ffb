/*
 * Wraps a ZXing barcode writer so that callers get barcode shapes as WPF Geometry. SetFormat
 * chooses the ZXing format that matches an application barcode type. GetData then encodes text
 * with whatever format was set last. Blank text and any encoding failure both come back as
 * Geometry.Empty, not as an exception.
 */
using System;
using System.Linq;
using ZXing;

using Cyrerio.Common.CommonEnum;
using Cyrerio.UiModule.Interface;
using System.Windows.Media;

namespace Cyrerio.UiModule.Helper
{
    /// <summary>
    /// 条码写入器。
    /// </summary>
    public class BarcodeWriter : Interface.IBarcodeWriter<Geometry>
    {
        private global::ZXing.BarcodeWriter _barcodeWriter;

        public BarcodeWriter()
        {
            _barcodeWriter = new global::ZXing.BarcodeWriter();
        }

        public Geometry GetData(string content)
        {
            // Null, empty and whitespace-only input skips encoding entirely.
            if (string.IsNullOrWhiteSpace(content)) return Geometry.Empty;

            var barcodeGeometry = Geometry.Empty;

            try
            {
                barcodeGeometry = _barcodeWriter.WriteAsGeometry(content);
            }
            catch (Exception)
            {
                // Any exception from the encoder, whether from invalid content or from the format,
                // is swallowed here. Callers can only detect failure by checking for
                // Geometry.Empty.
                barcodeGeometry = Geometry.Empty;
            }

            return barcodeGeometry;
        }

        public void SetFormat(BarcodeType barcodeType)
        {
            // 1. Get barcode type name.
            string formatName = System.Text.RegularExpressions.Regex.Replace(barcodeType.ToString(), @"\d", string.Empty).ToLower();

            // 2. Get barcode type code.
            string formatCode = System.Text.RegularExpressions.Regex.Replace(barcodeType.ToString(), @"\D", string.Empty).ToLower();

            // For a type named Code128, the letters give "code" and the digits give "128".
            // CODE_128 contains both, so it is chosen. A name without digits gives an empty code,
            // which every format contains, so only the letters decide. First takes the earliest
            // match in enum order and throws when none matches.
            _barcodeWriter.Format = Enum.GetValues(typeof(BarcodeFormat))
                .OfType<BarcodeFormat>()
                .First(format => format.ToString().ToLower().Contains(formatName) && format.ToString().ToLower().Contains(formatCode));
        }
    }
}
