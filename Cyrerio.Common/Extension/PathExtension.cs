/*
 * String extension that compares file system paths after normalising them.
 */
using System;
using System.IO;

namespace Cyrerio.Common.Extension
{
    public static class PathExtension
    {
        /// <summary>
        /// 두 경로가 같은 파일(폴더)를 가리키는지 비교한다
        /// </summary>
        public static bool IsEqualsPath(this string path, string otherPath)
        {
            // Both paths are made absolute and stripped of trailing separators, and case is
            // ignored, so "C:\a\" equals "c:\A".
            return string.Equals(Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
                                 Path.GetFullPath(otherPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
                                 StringComparison.OrdinalIgnoreCase);
        }
    }
}
