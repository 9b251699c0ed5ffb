/*
 * Message reporting whether data is now imported, as a single flag set at construction.
 */
namespace Cyrerio.ViewModel.Message
{
    public class DataImportedStatusChangedMessage : BaseMessage
    {
        public DataImportedStatusChangedMessage(bool isImported)
        {
            IsImported = isImported;
        }

        public bool IsImported { get; }
    }
}
