/*
 * An identified print preview item with a settable row index and a thumbnail.
 */
using Cyrerio.Define;

namespace Cyrerio.ViewModel
{
    public interface IPrintPreview : IIdentification
    {
        int RowIndex { get; set; }
        IMemoThumbnail MemoThumbnail { get; }
    }
}
