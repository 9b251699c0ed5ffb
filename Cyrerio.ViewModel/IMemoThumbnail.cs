/*
 * A thumbnail context that also reports a paper margin.
 */
using Cyrerio.Define.Helper;

namespace Cyrerio.ViewModel
{
    public interface IMemoThumbnail : IThumbnailContext
    {
        double PaperMargin { get; }
    }
}
