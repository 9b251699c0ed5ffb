/*
 * Holds a chosen file path and the accepted spreadsheet extensions, .xls and .xlsx.
 */
namespace Cyrerio.Model
{
    public class DataSheetMenuModel
    {
        public static string[] ValidateExtension { get; } = new string[] { ".xls", ".xlsx" };

        public string FilePath { get; set; }

        public DataSheetMenuModel()
        {
        }
    }
}
