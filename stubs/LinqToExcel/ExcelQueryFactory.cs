// Stand-in for LinqToExcel (the LinqToExcel NuGet package): only the members Cyrerio.ViewModel's ExcelReader calls,
// reading real .xls/.xlsx files through ExcelDataReader. Each call reads the file anew; nothing is written.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExcelDataReader;

namespace LinqToExcel
{
    public class ExcelQueryFactory : IDisposable
    {
        private readonly string _fileName;

        public ExcelQueryFactory(string fileName)
        {
            _fileName = fileName;
        }

        // The file is only ever read, so this changes nothing.
        public bool ReadOnly { get; set; }

        public IEnumerable<string> GetWorksheetNames()
        {
            var names = new List<string>();
            using (var reader = OpenReader())
            {
                do
                {
                    names.Add(reader.Name);
                } while (reader.NextResult());
            }
            return names;
        }

        // The first row's cells as text.
        public IEnumerable<string> GetColumnNames(string worksheetName)
        {
            var firstRow = ReadSheet(worksheetName).FirstOrDefault();
            return firstRow == null ? new string[0] : firstRow.Select(cell => cell.ToString()).ToArray();
        }

        // Every row, the first one included; every row is as wide as the sheet.
        public IQueryable<RowNoHeader> WorksheetNoHeader(string worksheetName)
        {
            // The sheet is read when this is called, not when the query is enumerated as it would
            // be in LinqToExcel.
            return ReadSheet(worksheetName).AsQueryable();
        }

        public void Dispose()
        {
        }

        private List<RowNoHeader> ReadSheet(string worksheetName)
        {
            using (var reader = OpenReader())
            {
                do
                {
                    if (reader.Name != worksheetName)
                        continue;
                    var rows = new List<RowNoHeader>();
                    while (reader.Read())
                    {
                        var row = new RowNoHeader();
                        for (int i = 0; i < reader.FieldCount; i++)
                            row.Add(new Cell(reader.GetValue(i)));
                        rows.Add(row);
                    }
                    return rows;
                } while (reader.NextResult());
            }
            throw new ArgumentException($"Worksheet '{worksheetName}' not found in {_fileName}.", nameof(worksheetName));
        }

        private IExcelDataReader OpenReader()
        {
            var stream = new FileStream(_fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                return ExcelReaderFactory.CreateReader(stream);
            }
            catch
            {
                stream.Dispose();
                throw;
            }
        }
    }
}
