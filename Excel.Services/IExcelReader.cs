using System;
using System.Collections.Generic;

namespace Excel.Services
{
	public interface IExcelReader : IDisposable
	{
		IEnumerable<string> GetShettNames();
		string[,] GetContent(string sheetName);
	}
}
