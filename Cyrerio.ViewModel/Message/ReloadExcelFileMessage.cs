/*
 * Message with an optional file path; the parameterless constructor leaves FilePath null.
 */
namespace Cyrerio.ViewModel.Message
{
    public class ReloadExcelFileMessage : BaseMessage
    {
        public ReloadExcelFileMessage()
        {
        }

        public ReloadExcelFileMessage(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }
    }
}
