using Cyrerio.Common.IoC;
using Cyrerio.Model;
using System;
using Cyrerio.Common.Properties;
using Cyrerio.ViewModel.Message;
using GalaSoft.MvvmLight.Messaging;

namespace Cyrerio.ViewModel
{
    /// <summary>
    /// 탭 이벤트 인수
    /// </summary>
    public class TabSelectedEventArgs : EventArgs
    {
        /// <summary>
        /// 선택된 컨텐츠 유형
        /// </summary>
        public MainContentType SelectedContentType { get; }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="selectedContentType"> 메인 컨텐츠 유형 </param>
        public TabSelectedEventArgs(MainContentType selectedContentType)
        {
            // The get-only property is assigned only here, so every handler given this instance
            // reads the same content type.
            SelectedContentType = selectedContentType;
        }
    }
}
