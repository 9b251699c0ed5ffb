/*
 * Read access to one opened workbook's sheet names and cell text; disposing it closes the
 * workbook.
 */
using System;
using System.Collections.Generic;

namespace Excel.Services
{
	public interface IExcelReader : IDisposable
	{
		IEnumerable<string> GetSheetNames();
		string[,] GetContent(string sheetName);
	}
}
