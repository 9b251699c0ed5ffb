/*
 * Response naming its target type, the memo file and whether that memo is open, all fixed at
 * construction.
 */
using System;
using System.IO;

namespace Cyrerio.ViewModel.Message
{
    public class ResponseMemoOpenedMessage : ResponseMessage
    {
        public ResponseMemoOpenedMessage(Type targetType, FileInfo fileInfo, bool isMemoOpened) : base(targetType)
        {
            FileInfo = fileInfo;
            IsMemoOpened = isMemoOpened;
        }

        public bool IsMemoOpened { get; }

        public FileInfo FileInfo { get; }
    }
}
