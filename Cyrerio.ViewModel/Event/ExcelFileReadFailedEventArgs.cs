/*
 * Carries the name of an Excel file that failed to be read, together with the exception that was
 * raised.
 */
using System;

namespace Cyrerio.ViewModel.Event
{
    public class ExcelFileReadFailedEventArgs : EventArgs
    {
        public ExcelFileReadFailedEventArgs(string fileName, Exception exception)
        {
            this.FileName = fileName;
            this.Exception = exception;
        }

        public string FileName { get; }

        public Exception Exception { get; }
    }
}
