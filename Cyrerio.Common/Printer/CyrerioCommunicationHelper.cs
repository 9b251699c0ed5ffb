/*
 * Helper for one printer type that treats a cached firmware version of 1.26 or later as a label
 * printer.
 */
using System;

namespace Cyrerio.Common
{
    public class CyrerioCommunicationHelper : BasePrinterCommunicationHelper
    {
        public CyrerioCommunicationHelper() : base(PrinterType.Cyrerio)
        {

        }

        public bool IsLabelPrinter
        {
            get
            {
                return this.FirmwareVersion.CompareTo(new Version("1.26")) >= 0;
            }
        }
    }
}
