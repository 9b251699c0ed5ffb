/*
 * Singleton that keeps the currently selected printer and lists the printers that can be chosen.
 * SetPrinter stores a PrinterInfo. PrinterName and IsOnline refresh it from the print server on
 * every read and report an empty string or false when nothing is set or the refresh fails. The
 * fixed 203 DPI feeds AppSettings.Ratio.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;

namespace Cyrerio.Common
{
    public sealed class PrinterManager : Singleton<PrinterManager>
    {
        public string[] ValidPrinterDriverName
        {
            get
            {
                // Exact, case-sensitive driver names accepted by GetOnlinePrinterList. A new array
                // is built on each read.
                return new string[] { "cyrerio MIP-001", "cyrerio MIP-201" };
            }
        }

        public double PrinterDpi { get => 203; }

        private PrinterInfo _printerInfo;
        public string PrinterName
        {
            get
            {
                if (_printerInfo != null)
                {
                    return this._printerInfo.Refresh() ? this._printerInfo.PrinterName : string.Empty;
                }

                return string.Empty;
            }
        }
        public bool IsOnline { get { return this._printerInfo != null && this._printerInfo.Refresh() && this._printerInfo.IsOnline; } }

        public void SetPrinter(PrinterInfo printerInfo)
        {
            this._printerInfo = printerInfo;
        }

        public PrinterInfo[] GetOnlinePrinterList()
        {
            var list = new List<PrinterInfo>();
            try
            {
                using (var server = new LocalPrintServer())
                using (var pQueues = server.GetPrintQueues(new[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections }))
                {
                    // Each queue is disposed once it has been checked. Any PrinterInfo made from
                    // it has already copied the name strings it keeps.
                    foreach (var pQueue in pQueues)
                    using (pQueue)
                    {
                        var driverName = pQueue.QueueDriver.Name;
                        if (ValidPrinterDriverName.Contains(driverName))
                        {
                            var printerInfo = new PrinterInfo(pQueue);
                             if(printerInfo.IsOnline)
                            {
                                list.Add(printerInfo);
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // A failure ends the scan, but printers found before it are still returned.
                LogManager.Instance.Error("Failed Get Online Printer List", e);
            }

            return list.ToArray();
        }
    }
}
