using System;

namespace Cyrerio.Define
{
    /// <summary>
    /// 인쇄 컨셉에 쓰이는 PrintView 의 뷰모델
    /// </summary>
    public interface IPrintViewModel : ICloneable, IDisposable
    {
        double StandardSize { get; }

        double Width { get; }

        double Height { get; }

        /// <summary>
        /// Changes the row index the view model uses.
        /// </summary>
        void ChangeRowIndex(int rowIndex);
    }
}
