using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common;

namespace Cyrerio.ViewModel
{
    public class ProgramInfoWindowViewModel : BaseWindowViewModel
    {
        public ProgramInfoWindowViewModel(IMessenger messenger) : base(messenger)
        {
        }

        public override string Title => "프로그램 정보";

        public string AppTitle => CopyrightManager.Instance.AppTitle;

        public string Version => CopyrightManager.Instance.Version;

        public string Copyright => CopyrightManager.Instance.Copyright;

        public string SupportLink => CopyrightManager.Instance.SupportLink;
    }
}
