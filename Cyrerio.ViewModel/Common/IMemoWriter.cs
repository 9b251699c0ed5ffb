using Cyrerio.Model;
using System.IO;

namespace Cyrerio.ViewModel.Common
{
    /// <summary>
    /// 최소한의 메모 저장
    /// </summary>
    public interface IMemoWriter
    {
        /// <summary>
        /// Writes the canvas model to the file described by saveFileInfo.
        /// </summary>
        void Save(FileInfo saveFileInfo, BaseCanvasModel canvasModel);
    }
}
