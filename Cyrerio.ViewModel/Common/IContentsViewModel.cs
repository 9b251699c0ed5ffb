using Cyrerio.Define;
using Cyrerio.Define.Common;
using System;

namespace Cyrerio.ViewModel.Common
{
    /// <summary>
    /// MainViewModel에서 상단에 표시한 탭이 클릭될 때, 선택된 탭에 대한 이벤트를 실행할 수 있는 객체의 조건
    /// </summary>
    public interface IContentsViewModel : IIdentification, ISelectable, IDisposable
    {
        /// <summary>
        /// Typed as plain Enum, so each implementer may use its own enum.
        /// </summary>
        Enum ContentType { get; }
    }
}
