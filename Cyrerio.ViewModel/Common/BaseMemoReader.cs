using Cyrerio.ViewModel.Common;
using Cyrerio.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Cyrerio.ViewModel.Common
{
    /// <summary>
    /// 메모장 파일을 읽기 위한 기능들을 제공하는 abstract 클래스
    /// </summary>
    public abstract class BaseMemoReader : JsonReader, IMemoReader
    {
        /// <summary>
        /// 메모장 파일이 읽을 수 있는 파일인지
        /// </summary>
        public abstract bool IsCanRead { get; }

        /// <summary>
        /// 페이퍼 종류
        /// </summary>
        public abstract PaperType PaperType { get; }

        /// <summary>
        /// 출력방향
        /// </summary>
        public abstract Orientation Orientation { get; }

        /// <summary>
        /// 캔버스 모델
        /// </summary>
        public abstract BaseCanvasModel Model { get; }

        /// <summary>
        /// 엑셀데이터
        /// </summary>
        public abstract DataSheetModel ExcelData { get; }

        /// <summary>
        /// 파일 경로로부터 클래스를 초기화하기 위한 생성자
        /// </summary>
        public BaseMemoReader(string path) : base(path)
        {
        }

        // BaseLayerModel 객체들이 들어간 컬렉션을 반환한다.
        protected abstract IList<BaseLayerModel> GetLayers();

        /// <summary>
        /// Returns the thumbnail of the memo file opened from the constructor's path; each subclass
        /// decides how it is built.
        /// </summary>
        public abstract IMemoThumbnail GetThumbnail();

        /// <summary>
        /// Task-returning form of GetThumbnail, so callers need not block while it is produced.
        /// </summary>
        public abstract Task<IMemoThumbnail> GetThumbnailAsync();
    }
}
