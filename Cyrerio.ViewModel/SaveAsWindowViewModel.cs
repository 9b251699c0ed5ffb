/*
 * Dialog that asks for a memo name, checks it against the folder of an existing memo file, and on
 * success raises Confirm with the trimmed name and then closes. ConfirmEventArgs carries that name
 * to the subscriber.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.IO;

namespace Cyrerio.ViewModel
{
    public class SaveAsWindowViewModel : BaseWindowViewModel
    {
        private string _content;

        public event EventHandler<ConfirmEventArgs> Confirm;

        public SaveAsWindowViewModel(IMessenger messenger, FileInfo memoInfo) : base(messenger)
        {
            MemoInfo = memoInfo;
        }

        public FileInfo MemoInfo { get; }

        /// <summary>
        /// 입력한 메모 이름
        /// </summary>
        public string Content
        {
            get => _content;
            set => Set(ref _content, value);
        }

        /// <summary>
        /// A new RelayCommand is created on every get of this property.
        /// </summary>
        public RelayCommand OnConfirmCommand => new RelayCommand(() =>
        {
            // 홈에서 메모 이름을 바꿀 때와 같은 검사 (빈 이름, 사용할 수 없는 문자, 같은 폴더의 같은 이름)
            if (FileElementViewModel.CheckValidMemoName(this, MemoInfo.Directory, Content?.Trim()))
            {
                // Trimmed again so the event gets the same value that was validated, e.g. "  memo
                // " becomes "memo"; the event is raised before Close.
                Confirm?.Invoke(this, new ConfirmEventArgs(Content.Trim()));
                Close();
            }
        });
    }

    public class ConfirmEventArgs : EventArgs
    {
        public ConfirmEventArgs(string inputContent)
        {
            InputContent = inputContent;
        }

        public string InputContent { get; }
    }
}
