/*
 * Message announcing an opened memo with its Guid, the FileInfo of its file and the loaded
 * BaseCanvasModel; it does not derive from BaseMessage.
 */
using Cyrerio.Model;
using System;
using System.IO;

namespace Cyrerio.ViewModel.Message
{
    public class MemoOpenedMessage
    {
        public Guid Id { get; }
        public FileInfo MemoInfo { get; }
        public BaseCanvasModel Model { get; }

        public MemoOpenedMessage(Guid id, FileInfo memoInfo, BaseCanvasModel model)
        {
            Id = id;
            MemoInfo = memoInfo;
            Model = model;
        }
    }
}
