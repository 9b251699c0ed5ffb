/*
 * Canvas view model that is also a thumbnail. It holds the memo file info and can clear the
 * selection, reload from a canvas model and change its token.
 */
using Cyrerio.Define.Helper;
using Cyrerio.Model;
using System;
using System.IO;

namespace Cyrerio.ViewModel
{
    public interface ICanvasViewModel<out TCanvasModel> : IMemoThumbnail, IThumbnailContext
        where TCanvasModel : BaseCanvasModel
    {
        FileInfo MemoInfo { get; set; }
        void UnselectAll();
        void UpdateCanvas(BaseCanvasModel model);
        void ChangeToken(Guid token);
    }
}
