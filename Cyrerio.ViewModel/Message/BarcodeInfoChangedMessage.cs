/*
 * Message carrying a barcode's allowed characters as one string and its maximum length, both fixed
 * at construction.
 */
namespace Cyrerio.ViewModel.Message
{
    public class BarcodeInfoChangedMessage : BaseMessage
    {
        public string AvailableCharacters { get; }
        public int MaxLength { get; }

        public BarcodeInfoChangedMessage(string availableCharacters, int maxLength)
        {
            AvailableCharacters = availableCharacters;
            MaxLength = maxLength;
        }
    }
}
