using Cyrerio.Model;
using System.Threading.Tasks;

namespace Cyrerio.ViewModel.Common
{
    /// <summary>
    /// 최소한의 메모 조회
    /// ex) 썸네일(일정 시간 후에 표출됨), 메모타입, 엑셀 데이터 등
    /// </summary>
    public interface IMemoReader
    {
        bool IsCanRead { get; }
        PaperType PaperType { get; }
        Orientation Orientation { get; }
        BaseCanvasModel Model { get; }
        DataSheetModel ExcelData { get; }
        IMemoThumbnail GetThumbnail();
        /// <summary>
        /// Async counterpart of GetThumbnail, for callers that must not block.
        /// </summary>
        Task<IMemoThumbnail> GetThumbnailAsync();
    }
}
