/*
 * Base class for talking to a USB printer through native functions. Each query opens the port for
 * the helper's printer type, writes a command, reads a reply and closes the port. RequestData runs
 * that exchange on a task with a one-second limit, strips NUL and 0x01 characters, and returns the
 * trimmed bytes or null. Failures are logged rather than thrown. Derived classes add queries built
 * on RequestData. The firmware version is cached after its first successful parse.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;

namespace Cyrerio.Common
{
    public abstract class BasePrinterCommunicationHelper
    {
        private Version _firmwareVersion;
        [DllImport("Cyrerio.USB.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern bool DLLfunc_USB_OPEN(IntPtr hwnd, string strDevName);

        [DllImport("Cyrerio.USB.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int DLLfunc_USB_WriteData(byte[] send_buf, int len, bool read_flag);

        [DllImport("Cyrerio.USB.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int DLLfunc_USB_ReadData(byte[] recv_buf, int len);

        [DllImport("Cyrerio.USB.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern void DLLfunc_USB_Close();

        public BasePrinterCommunicationHelper(PrinterType printerType)
        {
            this.PrinterType = printerType;
        }

        protected PrinterType PrinterType { get; }

        public Version FirmwareVersion
        {
            get
            {
                // Only a successful parse is cached. A null or malformed reply leaves the field
                // null, so the next read asks the printer again.
                if (_firmwareVersion == null)
                {
                    var data = RequestData(new byte[] { 0x1D, 0x49, 0x2 }, nameof(FirmwareVersion));
                    if (data != null)
                    {
                        var response = Encoding.UTF8.GetString(data);
                        if (!string.IsNullOrWhiteSpace(response))
                        {
                            // The reply must split into exactly ten pieces on spaces and NUL
                            // characters. The fourth piece is parsed as the version.
                            var firmware = response.Split(new[] { ' ', '\0', ' ' });
                            Version version;
                            if (firmware.Length == 10 && !string.IsNullOrWhiteSpace(firmware[3]) && Version.TryParse(firmware[3], out version))
                            {
                                _firmwareVersion = version;
                            }
                        }
                    }
                }

                return _firmwareVersion;
            }
        }

        public CartridgeType CartridgeType
        {
            get
            {
                var data = RequestData(new byte[] { 0x1C, 0x70, 0x2 }, nameof(CartridgeType));
                if (data != null)
                {
                    // The first reply byte is an ASCII digit, so subtracting '0' turns '2' (0x32)
                    // into 2, which is then cast to CartridgeType. No reply gives
                    // SensorNotDetected.
                    return (CartridgeType)(data.First() - (byte)'0');
                }

                return CartridgeType.SensorNotDetected;
            }
        }

        protected bool OpenUsbPort(PrinterType printerType)
        {
            var result = false;
            // Printer types other than these two open nothing and return false.
            if (printerType == PrinterType.Cyrerio)
            {
                result = DLLfunc_USB_OPEN(IntPtr.Zero, "IDEA_PRINTER");
            }
            else if (printerType == PrinterType.CyrerioMini)
            {
                result = DLLfunc_USB_OPEN(IntPtr.Zero, "CYRERIO_MINI");
            }
            return result;
        }

        protected byte[] RequestData(byte[] command, [CallerMemberName] string dataDescription = null)
        {
            byte[] receiveData = new byte[10000];
            byte[] responseData = null;
            try
            {
                // Wait(1000) returns false if the exchange is still running after one second. The
                // TimeoutException thrown here is caught below and logged like any other error.
                if (!Task.Factory.StartNew(() =>
                {
                    if (OpenUsbPort(PrinterType))
                    {
                        DLLfunc_USB_WriteData(command, command.Length, true);
                        DLLfunc_USB_ReadData(receiveData, receiveData.Length);

                        // Encoding.Default decodes with the system code page, and the cleaned
                        // string is encoded back the same way. The unused zero bytes of the buffer
                        // are removed in between.
                        var receiveString = Encoding.Default.GetString(receiveData);

                        receiveString = receiveString.Replace("\0", string.Empty)
                                                     .Replace("\x01", string.Empty)
                                                     .Trim();
                        if (!string.IsNullOrWhiteSpace(receiveString))
                        {
                            responseData = Encoding.Default.GetBytes(receiveString);
                        }
                    }
                }).Wait(1000))
                {
                    throw new TimeoutException();
                }
            }
            catch (TimeoutException e)
            {
                LogManager.Instance.Error($"Error while communicate with printer by USB port (get {dataDescription})", e);
            }
            catch (Exception e)
            {
                LogManager.Instance.Error($"Error while get {dataDescription}", e);
            }
            finally
            {
                // Runs in every case, including after a timeout or a failed open.
                DLLfunc_USB_Close();
            }

            return responseData;
        }

        /// <summary>
        /// Returns the bits of byteData least significant first, so index 0 is bit 0. For example,
        /// 6 is "110" in binary, reversed to "011", giving false, true, true, with the remaining
        /// entries false.
        /// </summary>
        protected bool[] ConvertBitToOnOff(byte byteData, int digit = 8)
        {
            var bits = new bool[digit];

            var bitsTrans = Convert.ToString(byteData, 2).ToCharArray();
            Array.Reverse(bitsTrans);

            for (var i = 0; i < bitsTrans.Length; i++)
            {
                bits[i] = Convert.ToBoolean(Convert.ToInt32(bitsTrans[i].ToString()));
            }

            return bits;
        }
    }
}
