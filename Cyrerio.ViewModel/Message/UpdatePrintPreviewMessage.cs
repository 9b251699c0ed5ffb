/*
 * Message carrying a byte array and a rotation flag; the array is kept by reference, not copied.
 */
namespace Cyrerio.ViewModel.Message
{
    public class UpdatePrintPreviewMessage : BaseMessage
    {
        public UpdatePrintPreviewMessage(bool isRotated, byte[] bytes)
        {
            IsRotated = isRotated;
            Bytes = bytes;
        }

        public bool IsRotated { get; }

        public byte[] Bytes { get; }
    }
}
