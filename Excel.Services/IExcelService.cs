/*
 * Creates a reader for each file path; disposing the service releases the Excel session its
 * readers share.
 */
using System;

namespace Excel.Services
{
	public interface IExcelService : IDisposable
	{
		IExcelReader CreateReader(string filePath);
	}
}
