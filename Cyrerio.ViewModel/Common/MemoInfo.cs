/*
 * Immutable description of a memo: its folder plus paper type and orientation held as untyped Enum
 * values, with Title derived from the memo file found in that folder.
 */
using System;
using System.IO;
using Cyrerio.Common;
using Cyrerio.Common.Extension;

namespace Cyrerio.ViewModel.Common
{
    public struct MemoInfo
    {
        public MemoInfo(DirectoryInfo directoryInfo, Enum paperType, Enum orientation)
        {
            DirectoryInfo = directoryInfo;
            PaperType = paperType;
            Orientation = orientation;
        }

        public MemoInfo(string directoryPath, Enum paperType, Enum orientation)
        {
            DirectoryInfo = new DirectoryInfo(directoryPath);
            PaperType = paperType;
            Orientation = orientation;
        }

        public string Title
        {
            get
            {
                if (DirectoryInfo != null)
                {
                    var jMemoInfoPath = Singleton<MemoManager>.Instance.GetJsonFilePath(DirectoryInfo);
                    var name = Path.GetFileNameWithoutExtension(jMemoInfoPath);
                    // For a folder holding "Shop.nlb" the title is "Shop"; if no memo file is
                    // found the path is empty and the folder name is used.
                    return !string.IsNullOrEmpty(name) ? name : DirectoryInfo.Name;
                }

                return string.Empty;
            }
        }

        public DirectoryInfo DirectoryInfo { get; }

        public Enum PaperType { get; }

        public Enum Orientation { get; }

        /// <summary>
        /// MemoInfoの初期化できるもの
        /// </summary>
        public static MemoInfo Empty
        {
            // The cast selects the DirectoryInfo constructor, since a bare null would match both
            // overloads; the null folder makes Title return empty.
            get { return new MemoInfo((DirectoryInfo)null, null, null); }
        }
    }
}
