/*
 * Terms-of-use dialog with two opt-in switches, both on by default. Agreeing stores both choices
 * through TermsOfServiceManager and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.ViewModel.Common;

namespace Cyrerio.ViewModel
{
    public class TermsOfUseWindowViewModel : BaseWindowViewModel
    {
        /// <summary>
        /// Both options stay enabled unless the user clears them before agreeing.
        /// </summary>
        private bool _enableAmpv = true;
        private bool _enableGoogleAnalytics = true;

        public TermsOfUseWindowViewModel(IMessenger messenger) : base(messenger)
        {
        }

        public override string Title => "이용 약관";

        public bool EnableAmpv
        {
            get => _enableAmpv;
            set => Set(ref _enableAmpv, value);
        }

        public bool EnableGoogleAnalytics
        {
            get => _enableGoogleAnalytics;
            set => Set(ref _enableGoogleAnalytics, value);
        }

        /// <summary>
        /// 약관 동의 : 동의 내용을 저장하고 닫는다 (닫기만 하면 프로그램이 종료된다)
        /// </summary>
        public RelayCommand OnAgreeCommand => new RelayCommand(() =>
        {
            // Written before Close, so the stored choices are the ones shown when the user agreed.
            TermsOfServiceManager.Instance.WriteData(EnableAmpv, EnableGoogleAnalytics);
            Close();
        });
    }
}
