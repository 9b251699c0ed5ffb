using System;

namespace Cyrerio.Define
{
    /// <summary>
    /// 프린터 정보
    /// </summary>
    public interface IPrinterInfo
    {
        /// <summary>
        /// 프린터 이름
        /// </summary>
        string PrinterName { get; }

        /// <summary>
        /// 드라이버 모델명
        /// </summary>
        string DriverName { get; }

        /// <summary>
        /// 프린터 종류 <see cref="Cyrerio.Port.Common.Publisher.Enum.PrinterKind"/>
        /// </summary>
        Enum PrinterKind { get; }

        /// <summary>
        /// 모델명 <see cref="Cyrerio.Port.Common.Publisher.Enum.ModelName"/>
        /// </summary>
        Enum ModelName { get; }
    }
}
