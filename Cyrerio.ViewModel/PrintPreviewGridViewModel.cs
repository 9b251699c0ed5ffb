using System;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.ObjectModel;
using Cyrerio.Common;
using Cyrerio.Common.IoC;
using Cyrerio.ViewModel.Message;

namespace Cyrerio.ViewModel
{
    /// <summary>
    /// 출력 미리보기 기본 뷰모델
    /// </summary>
    public abstract class BasePrintPreviewViewModel : BaseMenuViewModel<PreviewType>
    {
        /// <summary>
        /// 출력 미리보기 썸네일 리스트
        /// </summary>
        public BasePrintPreviewViewModel(IMessenger messenger, PreviewType menuType, ObservableCollection<MemoThumbnailViewModel> memoThumbnails) : base(messenger, menuType)
        {
            // The collection is stored by reference, so every preview built from the same
            // collection shares the same thumbnail objects.
            MemoThumbnails = memoThumbnails;
        }

        /// <summary>
        /// 메모 썸네일 목록
        /// </summary>
        public ObservableCollection<MemoThumbnailViewModel> MemoThumbnails { get; }

        /// <summary>
        /// 썸네일 새로고침
        /// </summary>
        /// <param name="isRotated">회전 여부</param>
        public abstract void Update(bool isRotated, byte[] bytes);
    }

    /// <summary>
    /// 출력 미리보기 썸네일 오른쪽 뷰모델
    /// </summary>
    public class PrintPreviewGridViewModel : BasePrintPreviewViewModel
    {
        /// <summary>
        /// 출력 미리보기 썸네일 리스트
        /// </summary>
        public PrintPreviewGridViewModel(IMessenger messenger, ObservableCollection<MemoThumbnailViewModel> memoThumbnails) : base(messenger, PreviewType.Grid, memoThumbnails)
        {
            // The info menu is created through IoCProvider with this view model passed in.
            InitializePrintPreviewInfoMenu();
        }

        /// <summary>
        /// 출력 미리보기 썸네일 정보 메뉴
        /// </summary>
        public PrintPreviewInfoMenuViewModel PrintPreviewInfoMenuView { get; private set; }

        /// <summary>
        /// 인덱스 정보 뷰모델 초기화
        /// </summary>
        private void InitializePrintPreviewInfoMenu()
        {
            PrintPreviewInfoMenuView = IoCProvider.Construct<PrintPreviewInfoMenuViewModel>(this);
        }

        /// <summary>
        /// 썸네일 새로고침
        /// </summary>
        /// <param name="isRotated">회전 여부</param>
        public override void Update(bool isRotated, byte[] bytes)
        {
            // First() throws InvalidOperationException on an empty collection, so at least one
            // thumbnail must exist before Update is called.
            var thumbnail = MemoThumbnails.First();

            thumbnail.IsRotated = isRotated;
            thumbnail.Bytes = bytes;
        }
    }

    /// <summary>
    /// 출력 미리보기 썸네일 정보 뷰모델
    /// </summary>
    public class PrintPreviewInfoMenuViewModel : BaseManagementViewModel<Cyrerio.Model.PrintPreviewInfoMenuModel>
    {
        public PrintPreviewInfoMenuViewModel(IMessenger messenger) : base(messenger)
        {
            // The handler reads and writes Model, so a tab must have been selected before this
            // message arrives.
            messenger.Register<DataSheetInitializedMessage>(this, OnDataSheetInitializedMessage);
        }

        /// <summary>
        /// 현재 탭의 썸네일 정보 모델
        /// </summary>
        public Cyrerio.Model.PrintPreviewInfoMenuModel Model => Management[Token];

        /// <summary>
        /// Deduct 값
        /// </summary>
        private int DeductValue { get; set; }

        /// <summary>
        /// 이전 버튼 사용 상태
        /// </summary>
        public bool IsCanPrevious => RowIndex > 1;

        /// <summary>
        /// 다음 버튼 사용 상태
        /// </summary>
        public bool IsCanNext => RowIndex < Model.EndRangeIndex;

        /// <summary>
        /// 행 인덱스
        /// </summary>
        public int RowIndex
        {
            // RowIndex is 1-based and is stored per tab in the model for the current Token.
            get => Model.RowIndex;
            set
            {
                // Unchanged values are ignored, so typing the current number again neither raises
                // events nor resends the row message.
                if(Model.RowIndex != value)
                {
                    Model.RowIndex = value;

                    RaisePropertyChanged(nameof(RowIndex));
                    // The button states depend on RowIndex, so they are raised together with it.
                    RaisePropertyChanged(nameof(IsCanNext));
                    RaisePropertyChanged(nameof(IsCanPrevious));

                    OnSendRowIndexChangedMessage();
                }
            }
        }

        /// <summary>
        /// 끝 행 인덱스
        /// </summary>
        public int EndRangeIndex => Model.EndRangeIndex;

        /// <summary>
        /// 이전 버튼 클릭 커맨드
        /// </summary>
        public RelayCommand OnPreviousCommand => new RelayCommand(() => { if (IsCanPrevious) RowIndex -= 1; });

        /// <summary>
        /// 다음 버튼 클릭 커맨드
        /// </summary>
        public RelayCommand OnNextCommand => new RelayCommand(() => { if (IsCanNext) RowIndex += 1; });

        /// <summary>
        /// 텍스트 변경 커맨드
        /// </summary>
        public RelayCommand<string> OnTextChangedCommand => new RelayCommand<string>((newRowIndex) =>
        {
            // Blank text is ignored. Other non-numeric text makes Convert.ToInt32 throw, and the
            // parsed number is assigned without checking the range.
            if (!string.IsNullOrWhiteSpace(newRowIndex))
            {
                RowIndex = Convert.ToInt32(newRowIndex);
            }
        });

        /// <summary>
        /// 행 인덱스 변경 메시지 전송
        /// </summary>
        private void OnSendRowIndexChangedMessage()
        {
            // Converts the 1-based row in the range to an absolute row. For example,
            // StartRangeIndex 5 with RowIndex 3 sends 5 - 1 + 3 = 7.
            MessengerInstance.Send(new RowIndexChangedMessage(Model.RowIndex - 1 + Model.StartRangeIndex));
        }

        /// <summary>
        /// 엑셀 데이터 초기화 메시지 수신시
        /// </summary>
        /// <param name="message"> 엑셀 데이터 초기화 메시지 </param>
        private void OnDataSheetInitializedMessage(DataSheetInitializedMessage message)
        {
            Model.StartRangeIndex = message.StartRangeIndex;
            // EndRangeIndex holds the count, so valid rows run from 1 to RangeCount.
            Model.EndRangeIndex = message.RangeCount;

            // Pulls the row back inside a shorter range. For example, RowIndex 10 with RangeCount
            // 4 becomes 4.
            if (RowIndex > message.RangeCount)
            {
                RowIndex = message.RangeCount;
            }

            // Sent even when RowIndex did not change, because StartRangeIndex may have changed and
            // the absolute row with it.
            OnSendRowIndexChangedMessage();
            // EndRangeIndex has no setter of its own, so its change is only announced here.
            UpdateProperties();
        }

        /// <summary>
        /// 프로퍼티 업데이트
        /// </summary>
        private void UpdateProperties()
        {
            RaisePropertyChanged(nameof(IsCanPrevious));
            RaisePropertyChanged(nameof(IsCanNext));

            RaisePropertyChanged(nameof(RowIndex));

            RaisePropertyChanged(nameof(EndRangeIndex));
        }

        protected override void OnTabSelectedMessage(TabSelectedMessage message)
        {
            // Each tab gets its own model the first time it is selected.
            if (!Management.ContainsKey(message.Id))
            {
                Management.Add(message.Id, new Cyrerio.Model.PrintPreviewInfoMenuModel());
            }

            if (Token != message.Id)
            {
                // Switching Token swaps the model behind every property, so all bindings are
                // refreshed.
                Token = message.Id;

                UpdateProperties();
            }
        }

        protected override void OnTabClosedMessage(Guid id)
        {
            // Drops the closed tab's model so the dictionary does not keep it.
            if (Management.ContainsKey(id))
            {
                Management.Remove(id);
            }
        }
    }

    /// <summary>
    /// 출력 미리보기 뷰모델
    /// </summary>
    public class PrintPreviewListViewModel : BasePrintPreviewViewModel
    {
        /// <summary>
        /// 출력 미리보기 썸네일 리스트
        /// </summary>
        public PrintPreviewListViewModel(IMessenger messenger, ObservableCollection<MemoThumbnailViewModel> memoThumbnails) : base(messenger, PreviewType.List, memoThumbnails)
        {
        }

        /// <summary>
        /// 썸네일 새로고침
        /// </summary>
        /// <param name="isRotated">회전 여부</param>
        public override void Update(bool isRotated, byte[] bytes)
        {
            // Same rule as the grid preview: MemoThumbnails must not be empty.
            var thumbnail = MemoThumbnails.First();

            thumbnail.IsRotated = isRotated;
            thumbnail.Bytes = bytes;
        }
    }
}
