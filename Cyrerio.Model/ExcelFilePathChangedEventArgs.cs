/*
 * Carries the new file path sent by DataSheetModel.FilePathChanged.
 */
using System;

namespace Cyrerio.Model
{
    public class ExcelFilePathChangedEventArgs : EventArgs
    {
        public string FilePath { get; }

        public ExcelFilePathChangedEventArgs(string filePath)
        {
            FilePath = filePath;
        }
    }
}
