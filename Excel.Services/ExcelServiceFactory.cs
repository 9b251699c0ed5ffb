/*
 * Hands callers a new Excel-backed service while the concrete class stays internal.
 */
namespace Excel.Services
{
	public static class ExcelServiceFactory
	{
		public static IExcelService CreateService()
		{
			return new ExcelService();
		}
	}
}
