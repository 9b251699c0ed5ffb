/*
 * Singleton that locates memo files by the ".nlb" extension, reads the Version property from a
 * memo file and hands out a reader matching that version. GetMemoReader and IsCanRead both rest on
 * GetMemoVersion, which treats a missing file, a missing Version or a read error as version 0.
 */
using System;
using System.IO;
using Cyrerio.Common;
using Cyrerio.Common.Extension;
using Newtonsoft.Json;

namespace Cyrerio.ViewModel.Common
{
    public sealed class MemoManager : Singleton<MemoManager>
    {
        private int version;

        public int Version
        {
            set => version = value;
        }

        public string Extension => ".nlb";

        public IMemoWriter GetMemoWriter()
        {
            return Singleton<MemoWriter>.Instance;
        }

        public IMemoReader GetMemoReader(FileInfo fileInfo)
        {
            IMemoReader reader = null;
            // Only version 0 has a reader; any other version yields null, which IsCanRead turns
            // into false.
            if (GetMemoVersion(fileInfo) == 0)
            {
                reader = new MemoReaderV0(fileInfo.FullName);
            }

            return reader;
        }

        public bool IsCanRead(FileInfo fileInfo)
        {
            return GetMemoReader(fileInfo)?.IsCanRead ?? false;
        }

        public string GetMemoName(string name)
        {
            // E.g. "report" becomes "report.nlb"; the comparison is case-sensitive, so
            // "report.NLB" also gets ".nlb" appended.
            if (Path.GetExtension(name) != Extension)
            {
                name += Extension;
            }

            return name;
        }

        public bool IsTemplate(FileInfo fileInfo)
        {
            var directoryInfo = fileInfo.Directory;
            // Climbs parent folders until one equals the memo directory; reaching the root means
            // the file lies outside it and counts as a template.
            while (directoryInfo != null && !directoryInfo.FullName.IsEqualsPath(Singleton<AppSettings>.Instance.MemoDirectory))
            {
                directoryInfo = directoryInfo.Parent;
            }

            return directoryInfo == null;
        }

        public int GetMemoVersion(FileInfo fileInfo)
        {
            if (fileInfo.Exists)
            {
                try
                {
                    using (var jReader = new JsonTextReader(fileInfo.OpenText()))
                    {
                        // Scanning stops at the first closing brace, so Version must appear before
                        // any object, nested or top-level, ends.
                        while (jReader.Read())
                        {
                            if (jReader.TokenType == JsonToken.PropertyName)
                            {
                                if (jReader.Value as string == "Version")
                                {
                                    return Convert.ToInt32(jReader.ReadAsString());
                                }
                            }
                            else if (jReader.TokenType == JsonToken.EndObject)
                            {
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Singleton<LogManager>.Instance.Error("Failed Read Memo Version", ex);
                }
            }

            return 0;
        }

        public string GetJsonFilePath(DirectoryInfo directoryInfo)
        {
            if (Directory.Exists(directoryInfo.FullName))
            {
                foreach (var fileInfo in directoryInfo.GetFiles())
                {
                    // Returns the first file with the extension in any letter case; when several
                    // exist, which one comes first depends on GetFiles.
                    if (string.Equals(fileInfo.Extension, Extension, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return fileInfo.FullName;
                    }
                }
            }

            return string.Empty;
        }
    }
}
