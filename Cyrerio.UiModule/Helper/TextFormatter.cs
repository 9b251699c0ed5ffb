/*
 * Converts between a FlowDocument and a XAML string through an in-memory stream. GetText saves the
 * whole content range as XAML, SetText loads XAML back over the whole document, and
 * GetFlowDocument builds a new document through SetText.
 */
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Documents;

namespace Cyrerio.UiModule.Helper
{
    /// <summary>
    /// 텍스트 레이어의 Xaml 문자열과 FlowDocument 를 서로 바꾼다 (DataFormats.Xaml)
    /// </summary>
    public class TextFormatter : ITextFormatter
    {
        #region Method
        public string GetText(FlowDocument flowDocument)
        {
            using (var stream = new MemoryStream())
            {
                new TextRange(flowDocument.ContentStart, flowDocument.ContentEnd).Save(stream, DataFormats.Xaml);
                // Rewind after Save; otherwise the reader would start at the end and return an
                // empty string.
                stream.Position = 0;

                // Decoded as UTF-8, the same encoding that SetText uses to encode.
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public void SetText(FlowDocument flowDocument, string dataFormatText)
        {
            var textRange = new TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);

            // Null, empty or whitespace-only input clears the document instead of being parsed.
            if (string.IsNullOrWhiteSpace(dataFormatText))
            {
                textRange.Text = string.Empty;
                return;
            }

            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(dataFormatText)))
            {
                // Replaces everything between ContentStart and ContentEnd with the loaded content.
                textRange.Load(stream, DataFormats.Xaml);
            }
        }

        public FlowDocument GetFlowDocument(string dataFormatText)
        {
            var flowDocument = new FlowDocument();
            SetText(flowDocument, dataFormatText);
            return flowDocument;
        }
        #endregion
    }
}
