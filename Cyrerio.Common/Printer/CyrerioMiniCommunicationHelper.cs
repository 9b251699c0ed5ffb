/*
 * Helper for the second printer type that adds two battery queries. Each query sends its own
 * command through RequestData on every read.
 */
using System.Linq;
using System.Text;

namespace Cyrerio.Common
{
    public class CyrerioMiniCommunicationHelper : BasePrinterCommunicationHelper
    {
        public CyrerioMiniCommunicationHelper() : base(PrinterType.CyrerioMini)
        {

        }

        public int BatteryLevel
        {
            get
            {
                var data = RequestData(new byte[] { 0x1C, 0x76, 0x31 }, nameof(BatteryLevel));
                if (data == null)
                {
                    // -1 stands for no reply or a reply that is not an integer. A reply of "85"
                    // gives 85.
                    return -1;
                }

                var batteryLevel = Encoding.UTF8.GetString(data);
                int level;
                if (int.TryParse(batteryLevel, out level))
                {
                    return level;
                }

                return -1;
            }
        }


        public BatteryStatus BatteryStatus
        {
            get
            {
                var data = RequestData(new byte[] { 0x10, 0x04, 0x03 }, nameof(BatteryStatus));

                if (data != null)
                {
                    // Bit 2 of the first reply byte flags a low battery, so 0x04 gives Low. No
                    // reply, or a clear bit, gives Suitable.
                    var isBatteryLow = ConvertBitToOnOff(data.First()).ElementAt(2);
                    if (isBatteryLow)
                    {
                        return BatteryStatus.Low;
                    }
                }

                return BatteryStatus.Suitable;
            }
        }
    }
}
