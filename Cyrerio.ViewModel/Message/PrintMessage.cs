/*
 * Message carrying a copy count and index array; the array is kept by reference, not copied.
 */
namespace Cyrerio.ViewModel.Message
{
    public class PrintMessage : BaseMessage
    {
        public PrintMessage(int copies, int[] printableIndex)
        {
            Copies = copies;
            PrintableIndex = printableIndex;
        }

        public int Copies { get; }

        public int[] PrintableIndex { get; }
    }
}
