using System.Windows.Documents;

namespace Cyrerio.UiModule
{
    /// <summary>
    /// Converts between FlowDocument and a text form: SetText fills a given document, while
    /// GetFlowDocument builds one from the text alone.
    /// </summary>
    public interface ITextFormatter
    {
        #region Method
        /// <summary>
        /// RichTextBox Text 포맷으로 반환
        /// </summary>
        /// <returns></returns>
        string GetText(FlowDocument flowDocument);

        /// <summary>
        /// RichTextBox Text 값 설정
        /// </summary>
        /// <param name="dataFormatText"></param>
        void SetText(FlowDocument flowDocument, string dataFormatText);

        /// <summary>
        /// RichTextBox FlowDocument Text 포맷으로 반환
        /// </summary>
        /// <param name="dataFormatText"></param>
        /// <returns></returns>
        FlowDocument GetFlowDocument(string dataFormatText);
        #endregion
    }
}
