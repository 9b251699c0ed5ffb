using Cyrerio.Define.Data;

namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// Drag and drop arguments. GetData and GetDataPresent take a format name or a type, and the
    /// generic overloads return the data as T.
    /// </summary>
    public interface IFilterDragEventArgs : IBaseFilterEventArgs, System.IDisposable
    {
        /// <summary>
        /// Copy 여부
        /// </summary>
        bool IsCopy { get; }

        /// <summary>
        /// Image Effect 적용의 마지막 Drag Event 여부 설정
        /// </summary>
        bool IsApplyEffects { set; }

        /// <summary>
        /// 이미지 파일 여부
        /// </summary>
        bool IsImageFileDrop { get; }

        /// <summary>
        /// GetImageFilePath
        /// </summary>
        string[] GetImageFilePaths();

        /// <summary>
        /// Get Position X
        /// </summary>
        double GetPositionX();

        /// <summary>
        /// Get Position Y
        /// </summary>
        double GetPositionY();

        /// <summary>
        /// Get Data
        /// </summary>
        object GetData(string format);

        /// <summary>
        /// Get Data
        /// </summary>
        object GetData(System.Type format);

        /// <summary>
        /// Get Data
        /// </summary>
        T GetData<T>(string format);

        /// <summary>
        /// Get Data
        /// </summary>
        T GetData<T>(System.Type format);

        /// <summary>
        /// Whether data in the given format is present; check it before calling GetData.
        /// </summary>
        bool GetDataPresent(string format);

        bool GetDataPresent(System.Type format);
    }
}
