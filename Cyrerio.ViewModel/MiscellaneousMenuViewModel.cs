/*
 * Keeps a separate undo/redo history for each tab in Management, keyed by the tab's Guid, with
 * Token choosing the active one. Messages add commands, trigger undo or redo, or clear the
 * history. After each change, IsCanUndo and IsCanRedo are raised so bound buttons update. Undo
 * runs UnExecute on the command the manager returns, and Redo runs Execute; both then mark the
 * document unsaved and request a canvas update. A TabSelectedMessage must come first, because
 * every history access indexes Management by Token.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common;
using Cyrerio.ViewModel.Common;
using Cyrerio.ViewModel.Message;
using System;
using System.Collections.Generic;

namespace Cyrerio.ViewModel
{
    /// <summary>
    /// 기타 메뉴 뷰모델
    /// </summary>
    public class MiscellaneousMenuViewModel : BaseManagementViewModel<Cyrerio.Common.Helper.UndoRedoManager<ICommand>>
    {
        public MiscellaneousMenuViewModel(IMessenger messenger) : base(messenger)
        {
            // Commands arrive here already executed by their sender; AddHistory only records them.
            messenger.Register<AddHistoryMessage>(this, (message) => AddHistory(message.Command));
            messenger.Register<UndoRedoMessage>(this, OnUndoRedoMessage);
            messenger.Register<ClearHistoryMessage>(this, OnClearHistoryMessage);
        }

        /// <summary>
        /// Depends on Token having been added to Management by OnTabSelectedMessage.
        /// </summary>
        private Cyrerio.Common.Helper.UndoRedoManager<ICommand> UndoRedoManager => Management[Token];

        /// <summary>
        /// 되돌리기 사용상태
        /// </summary>
        public bool IsCanUndo => UndoRedoManager.IsCanUndo;

        /// <summary>
        /// 재실행 사용 상태
        /// </summary>
        public bool IsCanRedo => UndoRedoManager.IsCanRedo;

        /// <summary>
        /// 되돌리기 명령
        /// </summary>
        public RelayCommand OnUndoCommand => new RelayCommand(Undo);

        /// <summary>
        /// 재실행 명령
        /// </summary>
        public RelayCommand OnRedoCommand => new RelayCommand(Redo);

        /// <summary>
        /// 캔버스 히스토리 추가
        /// </summary>
        /// <param name="command"> 명령 </param>
        private void AddHistory(ICommand command)
        {
            UndoRedoManager.AddHistory(command);
            RaisePropertyChanged(nameof(IsCanUndo));
            RaisePropertyChanged(nameof(IsCanRedo));
        }

        /// <summary>
        /// 실행 취소
        /// </summary>
        private void Undo()
        {
            // With nothing to undo, no command runs, but the flags are still raised.
            if(IsCanUndo)
            {
                // If the manager returns null, nothing is reversed, yet the unsaved and
                // canvas-update messages below are still sent.
                UndoRedoManager.Undo()?.UnExecute();

                RequestChangeSavedStatus();

                MessengerInstance.Send(new RequestCanvasUpdateMessage());
            }

            RaisePropertyChanged(nameof(IsCanUndo));
            RaisePropertyChanged(nameof(IsCanRedo));
        }

        /// <summary>
        /// 재실행
        /// </summary>
        private void Redo()
        {
            if(IsCanRedo)
            {
                UndoRedoManager.Redo()?.Execute();

                RequestChangeSavedStatus();

                MessengerInstance.Send(new RequestCanvasUpdateMessage());
            }

            RaisePropertyChanged(nameof(IsCanUndo));
            RaisePropertyChanged(nameof(IsCanRedo));
        }

        protected void RequestChangeSavedStatus()
        {
            // Any undo or redo marks the document unsaved by sending false.
            MessengerInstance.Send(new IsSavedChangedMessage(false));
        }

        /// <summary>
        /// 되돌리기 또는 재실행 메시지 수신시
        /// </summary>
        /// <param name="message"> 되돌리기 또는 재실행 메시지 </param>
        private void OnUndoRedoMessage(UndoRedoMessage message)
        {
            // Message types other than Undo and Redo are ignored.
            switch (message.Type)
            {
                case HistoryType.Undo:
                    Undo();
                    break;

                case HistoryType.Redo:
                    Redo();
                    break;
            }
        }

        /// <summary>
        /// 히스토리 비우기 메시지 수신시
        /// </summary>
        /// <param name="message"> 히스토리 비우기 메시지 </param>
        private void OnClearHistoryMessage(ClearHistoryMessage message)
        {
            // Clearing history requests a canvas update but does not change the saved status.
            UndoRedoManager.Clear();
            MessengerInstance.Send(new RequestCanvasUpdateMessage());

            RaisePropertyChanged(nameof(IsCanUndo));
            RaisePropertyChanged(nameof(IsCanRedo));
        }

        protected override void OnTabSelectedMessage(TabSelectedMessage message)
        {
            if (!Management.ContainsKey(message.Id))
            {
                // A history is created only the first time a tab is selected, so switching back to
                // a tab keeps its earlier entries.
                Management.Add(message.Id, new Cyrerio.Common.Helper.UndoRedoManager<ICommand>(20));
            }

            // Raising the flags after the switch makes the buttons show the newly selected tab's
            // history.
            Token = message.Id;

            RaisePropertyChanged(nameof(IsCanUndo));
            RaisePropertyChanged(nameof(IsCanRedo));
        }

        protected override void OnTabClosedMessage(Guid id)
        {
            if(Management.ContainsKey(id))
            {
                // The closed tab's history is cleared before its entry is removed.
                Management[id].Clear();
                Management.Remove(id);
            }
        }
    }
}
