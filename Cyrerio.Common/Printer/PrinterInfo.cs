/*
 * Describes one print queue by its name and driver name, copied from a PrintQueue at construction
 * and refreshed from the local print server on demand. The printer type is derived from the driver
 * name, and online state is read from WMI on each access. A communication helper matching the type
 * is created lazily. Equality and hashing rest on the driver name, so two queues with the same
 * driver compare equal.
 */
using System;
using System.Linq;
using System.Management;
using System.Printing;

namespace Cyrerio.Common
{
    public class PrinterInfo
    {
        public PrinterInfo(PrintQueue printQueue)
        {
            this.PrinterName = printQueue.Name;
            this.DriverName = printQueue.QueueDriver.Name;
        }

        public string PrinterName { get; private set; }
        public string DriverName { get; private set; }

        public PrinterType PrinterType
        {
            get
            {
                // Lower-cases the driver name, removes the brand word and trims the result. It
                // then compares against three model strings, and anything else is Unknown.
                var driver = this.DriverName.ToLower().Replace("cyrerio", string.Empty).Trim();
                if (driver == "mip-001")
                {
                    return PrinterType.Cyrerio;
                }
                else if (driver == "mip-101")
                {
                    return PrinterType.CyrerioMini;
                }
                else if (driver == "mip-201")
                {
                    return PrinterType.CyrerioGen2;
                }
                else
                {
                    return PrinterType.Unknown;
                }
            }
        }
        public bool IsOnline
        {
            get
            {
                // Backslashes and single quotes are escaped for the WMI object path. A null name
                // becomes an empty key.
                var escapedName = (this.PrinterName ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
                using (var proPrinter = new ManagementObject("win32_printer.DeviceId='" + escapedName + "'"))
                {
                    // The printer counts as online when WMI's WorkOffline flag is false.
                    return !Convert.ToBoolean(proPrinter["WorkOffline"]);
                }
            }
        }

        private BasePrinterCommunicationHelper _communicationHelper;
        public BasePrinterCommunicationHelper CommunicationHelper
        {
            get
            {
                // Every type except the first one gets the mini helper. The cached helper is
                // replaced only when the required type changes, for example after Refresh loads a
                // different driver.
                var type = this.PrinterType == PrinterType.Cyrerio ? typeof(CyrerioCommunicationHelper) : typeof(CyrerioMiniCommunicationHelper);
                if (_communicationHelper?.GetType() != type)
                {
                    _communicationHelper = Activator.CreateInstance(type) as BasePrinterCommunicationHelper;
                }

                return _communicationHelper;
            }
        }

        public bool Refresh()
        {
            try
            {
                using (var server = new LocalPrintServer())
                using (PrintQueue pQueue = server.GetPrintQueue(this.PrinterName))
                {
                    // When the queue can no longer be found by its current name, the exception is
                    // logged, false is returned, and both properties keep their old values.
                    this.PrinterName = pQueue.Name;
                    this.DriverName = pQueue.QueueDriver.Name;
                }

                return true;
            }
            catch (Exception e)
            {
                LogManager.Instance.Error($"Failed to get printer status from pre-printer (Printer Name : {this.PrinterName}", e);
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            if(obj != null)
            {
                var info = obj as PrinterInfo;
                if(info != null)
                {
                    return info.DriverName == this.DriverName && info.PrinterType == this.PrinterType;
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            return this.DriverName?.GetHashCode() ?? 0;
        }

        public override string ToString()
        {
            return this.PrinterName;
        }
    }
}
