using System;

namespace Cyrerio.Define
{
    /// <summary>
    /// OpenFileDialog Abstract Class
    /// </summary>
    public interface IOpenFileDialog : IDisposable
    {
        /// <summary>
        /// 선택된 파일경로
        /// </summary>
        string[] FilePaths { get; }

        /// <summary>
        /// 선택된 파일경로
        /// </summary>
        string FilePath { get; }

        /// <summary>
        /// 파일 설명
        /// </summary>
        string FilterDescription { set; }

        /// <summary>
        /// 파일 확장자
        /// </summary>
        string[] Extensions { set; }

        /// <summary>
        /// 멀티 선택 여부
        /// </summary>
        bool MultiSelect { set; }

        /// <summary>
        /// 선택 여부
        /// </summary>
        bool IsFileSelected { get; }

        /// <summary>
        /// 사용자의 선택이 설정한 확장자인지 판단
        /// </summary>
        bool IsValidateExtensions { get; }

        /// <summary>
        /// 다이어로그 열기
        /// </summary>
        void ShowDialog();
    }
}
