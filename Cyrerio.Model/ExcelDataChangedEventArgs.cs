/*
 * Carries the DataView and sheet name as they stand after DataSheetModel sets either of them.
 */
using System;
using System.Data;

namespace Cyrerio.Model
{
    public class ExcelDataChangedEventArgs : EventArgs
    { 
        public DataView Data { get; }

        public string SheetName { get; }

        public ExcelDataChangedEventArgs(DataView data, string sheetName)
        {
            Data = data;
            SheetName = sheetName;
        }
    }
}
