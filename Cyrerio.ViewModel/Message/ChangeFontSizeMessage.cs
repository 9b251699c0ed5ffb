/*
 * Message carrying a new font size as a double, unchecked for range.
 */
namespace Cyrerio.ViewModel.Message
{
    public class ChangeFontSizeMessage : BaseMessage
    {
        public double FontSize { get; }

        public ChangeFontSizeMessage(double fontSize)
        {
            FontSize = fontSize;
        }
    }
}
