// Stand-in for Microsoft.Office.Interop.Excel (Microsoft Excel, a host program): only the members Excel.Services calls,
// reading real .xls/.xlsx files through ExcelDataReader. Application and Workbooks open workbooks from disk.
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();
    }

    public class Workbooks
    {
        internal readonly List<Workbook> OpenWorkbooks = new List<Workbook>();

        // Reads every sheet of the file into memory; the file is not kept open or changed, whatever ReadOnly says.
        public Workbook Open(string Filename, bool ReadOnly = false)
        {
            var sheets = new List<Worksheet>();
            using (var stream = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                            row[i] = reader.GetValue(i);
                        rows.Add(row);
                    }
                    sheets.Add(new Worksheet(reader.Name, rows));
                } while (reader.NextResult());
            }
            var workbook = new Workbook(this, sheets);
            OpenWorkbooks.Add(workbook);
            return workbook;
        }

        public void Close()
        {
            foreach (var workbook in OpenWorkbooks.ToArray())
                workbook.Close();
        }
    }
}
