/*
 * Request message carrying a memo file and, through RequestMessage, the type of its sender.
 */
using System;
using System.IO;

namespace Cyrerio.ViewModel.Message
{
    public class RequestMemoOpenedMessage : RequestMessage
    {
        public RequestMemoOpenedMessage(Type senderType, FileInfo fileInfo) : base(senderType)
        {
            FileInfo = fileInfo;
        }

        public FileInfo FileInfo { get; }
    }
}
