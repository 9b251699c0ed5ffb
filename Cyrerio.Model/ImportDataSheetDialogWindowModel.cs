/*
 * Holds the file path for the import dialog.
 */
namespace Cyrerio.Model
{
    public class ImportDataSheetDialogWindowModel
    {
        public string FilePath { get; set; }
    }
}
