/*
 * Opens one workbook read-only through Excel interop and reads its sheet names and cell text.
 * GetContent copies a sheet into a string grid. Dispose closes the workbook and releases its COM
 * object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

namespace Excel.Services
{
	internal class ExcelReader : IExcelReader
	{
		private readonly Workbook _workbook;

		public ExcelReader(Workbooks workbooks, string filePath)
		{
			_workbook = workbooks.Open(filePath, ReadOnly: true);
		}

		public IEnumerable<string> GetSheetNames()
		{
			return _workbook.Worksheets.Cast<Worksheet>().Select(x => x.Name);
		}

		public string[,] GetContent(string sheetName)
		{
			var worksheet = GetWorksheet(sheetName);
			// The last used cell sets the grid size counted from A1, so a sheet whose data ends at
			// C5 gives a 5 by 3 array.
			var used = worksheet.UsedRange.SpecialCells(XlCellType.xlCellTypeLastCell);
			var rows = used.Row;
			var cols = used.Column;
			var result = new string[rows, cols];
			for (int i = 0; i < rows; i++)
				for (int j = 0; j < cols; j++)
					result[i, j] = Convert.ToString(((Range)worksheet.Cells[i + 1, j + 1]).Value2);
			Marshal.ReleaseComObject(worksheet);
			return result;
		}

		public void Dispose()
		{
			((_Workbook)_workbook).Close();
			Marshal.ReleaseComObject(_workbook);
		}

		private Worksheet GetWorksheet(string sheetName)
		{
			foreach (Worksheet worksheet in _workbook.Worksheets)
				if (worksheet.Name == sheetName)
					return worksheet;
			// Names are matched exactly, case included.
			throw new Exception($"{sheetName} 이(가) 없습니다.");
		}
	}
}
