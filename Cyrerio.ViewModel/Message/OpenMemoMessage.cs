/*
 * Message pairing a memo's file with its canvas model; both are stored as given, without checks.
 */
using System.IO;
using Cyrerio.Model;

namespace Cyrerio.ViewModel.Message
{
    public class OpenMemoMessage : BaseMessage
    {
        public OpenMemoMessage(FileInfo memoInfo, BaseCanvasModel model)
        {
            MemoInfo = memoInfo;
            Model = model;
        }

        public FileInfo MemoInfo { get; }

        public BaseCanvasModel Model { get; }
    }
}
