/*
 * Layer message carrying edited text both as plain text and as a XAML string.
 */
namespace Cyrerio.ViewModel.Message
{
    public class TextEditedMessage : BaseLayerMessage
    {
        public string Text { get; }
        public string Xaml { get; }

        public TextEditedMessage(int layerHashCode, string text, string xaml)
            : base(layerHashCode)
        {
            Text = text;
            Xaml = xaml;
        }
    }
}
