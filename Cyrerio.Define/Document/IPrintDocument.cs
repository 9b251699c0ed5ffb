using System;
using System.Threading.Tasks;

namespace Cyrerio.Define.Document
{
    /// <summary>
    /// 출력 문서
    /// </summary>
    public interface IPrintDocument : IDisposable
    {
        /// <summary>
        ///  출력 매수
        /// </summary>
        int Copies { set; }

        /// <summary>
        /// 출력할 행번호 들
        /// </summary>
        int[] RowIndexToPrints { set; }

        /// <summary>
        /// 문서 출력
        /// </summary>
        void Print();

        /// <summary>
        /// 문서 출력 Async
        /// </summary>
        Task PrintAsync();
    }
}
