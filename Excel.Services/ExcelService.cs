/*
 * Starts one Excel application that readers open workbooks in. Dispose closes every open workbook,
 * then releases the workbook collection and the application COM objects.
 */
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;

namespace Excel.Services
{
	internal class ExcelService : IExcelService
	{
		private readonly Application _application;

		public ExcelService()
		{
			_application = new Application();
		}

		public IExcelReader CreateReader(string filePath)
		{
			return new ExcelReader(_application.Workbooks, filePath);
		}

		public void Dispose()
		{
			_application.Workbooks.Close();
			Marshal.ReleaseComObject(_application.Workbooks);
			Marshal.ReleaseComObject(_application);
		}
	}
}
