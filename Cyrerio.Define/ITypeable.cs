using System;

namespace Cyrerio.Define
{
    /// <summary>
    /// 데이터 유형
    /// </summary>
    public interface ITypeable
    {
        /// <summary>
        /// Runtime type of the data this object represents.
        /// </summary>
        Type Type { get; }
    }
}
