namespace Cyrerio.Define
{
    /// <summary>
    /// 프린터 정보 및 인쇄 작업 관리
    /// </summary>
    public interface IPrinterManager
    {
        /// <summary>
        /// 현재 설정된 프린터가 온라인 상태인지 여부
        /// </summary>
        bool IsOnline { get; }

        /// <summary>
        /// 프린터 dpi
        /// </summary>
        double PrinterDpi { get; }

        /// <summary>
        /// 프린터 이름
        /// </summary>
        string PrinterName { get; }

        /// <summary>
        /// 온라인 객체 목록
        /// </summary>
        /// <returns>프린터 정보 목록 <see cref="Cyrerio.Port.Common.Publisher.Printer.PrinterInfo"/></returns>
        IPrinterInfo[] GetOnlinePrinterList();

        /// <summary>
        /// 프린터를 설정
        /// </summary>
        /// <param name="printerInfo">프린터 설정</param>
        void SetPrinter(IPrinterInfo printerInfo);
    }
}
