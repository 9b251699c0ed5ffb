/*
 * Checks for and fetches application updates from an S3 bucket, as a singleton. A lazily built S3
 * client feeds ServerVersion, which reads a version text file once and caches it; CheckUpdateExist
 * compares that with the running AppVersion, and UpdateDescription formats both for a prompt.
 * InstallerFileDownload saves a language-specific installer into the temporary directory and sets
 * IsReadyToUpdate, after which RunInstallerFile launches that same file. SaveLastCheckUpdate and
 * CheckLastUpdateInterval keep a last-check date in user settings so checks can be spaced more
 * than seven days apart. Network and download failures are logged through LogManager and turned
 * into empty or false results.
 */
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using Cyrerio.Common;
using Cyrerio.ViewModel.Properties;

using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Cyrerio.ViewModel.Module
{
    /// <summary>
    /// S3를 이용해 라벨 어플리케이션의 최신 버전을 체크하고 업데이트를 진행하는 클래스
    /// </summary>
    public class UpdateManager : Singleton<UpdateManager>
    {
        #region : Member Variables :
        /// <summary>
        /// Top-level key prefix: the version file sits directly under it, and installers sit one
        /// level deeper under a language folder.
        /// </summary>
        private readonly string serverFolder = "cyrerio_label_windows";
        private readonly string installerFileName = "cyrerioLabelInstaller.msi";
        private readonly string versionFile = "version.txt";
        /// <summary>
        /// Cache for the fetched version; empty means it has not been fetched yet or the fetch
        /// failed, so ServerVersion tries again.
        /// </summary>
        private string serverVersion = string.Empty;
        #endregion : Member Variables :

        #region : Properties :
        /// <summary>
        /// AWS S3 인스턴스
        /// </summary>
        private IAmazonS3 awsClient;
        private IAmazonS3 AWSClient
        {
            get
            {
                // Built once on first use; if construction throws, the exception is logged, the
                // field stays null and the next access retries.
                if (awsClient == null)
                {
                    try
                    {
                        // One-second timeouts with two retries keep a check from stalling long
                        // when the server can't be reached.
                        var config = new AmazonS3Config
                        {
                            Timeout = TimeSpan.FromSeconds(1),
                            ReadWriteTimeout = TimeSpan.FromSeconds(1),
                            MaxErrorRetry = 2,
                            RegionEndpoint = RegionEndpoint.APNortheast1
                        };

                        awsClient = new AmazonS3Client("YOUR_AWS_ACCESS_KEY_ID", "YOUR_AWS_SECRET_ACCESS_KEY", config);
                    }
                    catch (AmazonServiceException ase)
                    {
                        Singleton<LogManager>.Instance.Error("Failed to connect AWS.", ase);
                    }
                    catch (Exception ex)
                    {
                        Singleton<LogManager>.Instance.Error("Unexpected fail to connect AWS", ex);
                    }
                }
                return awsClient;
            }
        }

        /// <summary>
        /// 업데이트 내용을 설명하는 문자열
        /// </summary>
        public string UpdateDescription
        {
            get
            {
                // Reading ServerVersion below can trigger the network fetch if no version is
                // cached yet.
                StringBuilder stringBuilder = new StringBuilder("업데이트가 존재합니다. 업데이트 하시겠습니까?");
                stringBuilder.AppendLine();
                stringBuilder.AppendLine();
                stringBuilder.Append("현재 버전 : " + AppVersion);
                stringBuilder.AppendLine();
                stringBuilder.Append("최신 버전 : " + ServerVersion);

                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// 최신 버전 정보
        /// </summary>
        public string ServerVersion
        {
            get
            {
                // Only a non-blank result is cached, so a failed or empty fetch is retried on the
                // next read.
                if (string.IsNullOrWhiteSpace(serverVersion))
                {
                    // With no client, the fetch is skipped and the empty cached value is returned.
                    if (AWSClient is null == false)
                    {
                        // Gives the key cyrerio_label_windows/version.txt in the bucket named
                        // below.
                        string objectKey = UrlCombine(serverFolder, versionFile);
                        try
                        {
                            using (GetObjectResponse response = AWSClient.GetObject(CreateObjectRequest("cyrerio", objectKey)))
                            using (Stream stream = response.ResponseStream)
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                // Trim drops surrounding whitespace and a trailing newline so
                                // Version.TryParse can accept the text.
                                serverVersion = reader.ReadToEnd().Trim();
                            }
                        }
                        catch (AmazonServiceException ase)
                        {
                            Singleton<LogManager>.Instance.Error("Failed to connect AWS.", ase);
                        }
                        catch (Exception ex)
                        {
                            Singleton<LogManager>.Instance.Error("Unexpected fail to connect AWS", ex);
                        }
                    }
                }
                return serverVersion;
            }
        }

        /// <summary>
        /// 최신 버전으로 업데이트가 준비되었는지를 판단하는 여부
        /// </summary>
        public bool IsReadyToUpdate { get; private set; }
        #endregion : Properties :

        #region : Public Methods :
        /// <summary>
        /// 현재 애플리케이션의 버전을 반환합니다.
        /// </summary>
        public string AppVersion => Singleton<CopyrightManager>.Instance.Version;

        /// <summary>
        /// 최신 버전이 존재하는지를 판단합니다.
        /// </summary>
        /// <returns>최신 버전의 존재하는지를 반환</returns>
        public bool CheckUpdateExist()
        {
            // False whenever either version fails to parse, including an empty ServerVersion after
            // a failed fetch.
            return VersionCompared(ServerVersion);
        }

        /// <summary>
        /// 최신 버전이 존재하는지를 판단합니다.
        /// </summary>
        /// <returns>최신 버전의 존재하는지를 반환</returns>
        public async Task<bool> CheckUpdateExistAsync()
        {
            // Wraps the blocking check, including any network fetch, in a task so callers can
            // await it.
            return await Task.Factory.StartNew(() =>
            {
                return CheckUpdateExist();
            });
        }

        /// <summary>
        /// 업데이트가 필요한 경우, 인스톨러 파일을 다운로드 합니다.
        /// </summary>
        public bool InstallerFileDownload(CancellationToken cancellationToken = default)
        {
            Singleton<LogManager>.Instance.Trace("Start Updating Application");

            // Example: with a Korean UI culture the key is
            // cyrerio_label_windows/ko/cyrerioLabelInstaller.msi; cultures GetLanguage doesn't
            // match use en.
            string objectKey = UrlCombine(UrlCombine(serverFolder, GetLanguage()), installerFileName);

            // RunInstallerFile builds this same path, so both must keep using installerFileName
            // and the temporary directory.
            string tempTargetPath = Path.Combine(Singleton<AppSettings>.Instance.TemporaryDirectory, installerFileName);
            try
            {
                // Blocks on the async calls; a cancellation or S3 error surfaces as an exception
                // that the catch below handles.
                using (GetObjectResponse response = AWSClient.GetObjectAsync(CreateObjectRequest("cyrerio", objectKey), cancellationToken).Result)
                {
                    // Passing false for append overwrites any installer left from an earlier
                    // download.
                    response.WriteResponseStreamToFileAsync(tempTargetPath, false, cancellationToken).Wait();
                }

                // Set only after the file has been fully written.
                IsReadyToUpdate = true;
                Singleton<LogManager>.Instance.Trace("Finish Updating Application");
            }
            catch (Exception ex)
            {
                // Any failure, including cancellation through the token, returns false instead of
                // throwing.
                IsReadyToUpdate = false;
                Singleton<LogManager>.Instance.Error("Failed to Updating Application", ex);
            }

            return IsReadyToUpdate;
        }

        /// <summary>
        /// 업데이트가 필요한 경우, 인스톨러 파일을 다운로드 합니다.
        /// </summary>
        public async Task<bool> InstallerFileDownloadAsync(int timeOutMillisecondsDelay = 5000)
        {
            // The token source cancels itself after the delay, 5000 ms by default, which bounds
            // the whole download.
            using (var cancellationTokenSource = new CancellationTokenSource(timeOutMillisecondsDelay))
            {
                try
                {
                    // The same token keeps the task from starting once it has expired, and it is
                    // also passed into the download itself.
                    return await Task.Factory.StartNew(() =>
                    {
                        return InstallerFileDownload(cancellationTokenSource.Token);
                    }, cancellationTokenSource.Token);

                }
                catch (TaskCanceledException ex)
                {
                    // Reached when the token expires before the task starts; cancellation during
                    // the download is already turned into false by InstallerFileDownload.
                    Singleton<LogManager>.Instance.Error("Failed Installer File Download", ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// 업데이트 파일을 실행합니다.
        /// </summary>
        public void RunInstallerFile()
        {
            string temporaryTargetPath = Path.Combine(Singleton<AppSettings>.Instance.TemporaryDirectory, installerFileName);
            if (File.Exists(temporaryTargetPath))
            {
                // Starts the downloaded installer and returns without waiting for it to finish.
                Process.Start(new ProcessStartInfo(temporaryTargetPath));
                return;
            }

            // Thrown when no download has left the file in place, so InstallerFileDownload has to
            // succeed first.
            throw new FileNotFoundException($"{temporaryTargetPath} 경로가 존재하지 않습니다");
        }

        public void SaveLastCheckUpdate()
        {
            // Stored in user settings and read back by CheckLastUpdateInterval.
            Settings.Default.LastCheckDate = DateTime.Now;
            Settings.Default.Save();
        }
        #endregion : Public Methods :

        #region : Private Methods :
        /// <summary>
        /// 현재 버전과 비교하여 최신 버전이 존재하는지를 확인합니다.
        /// </summary>
        /// <param name="serverVersion"></param>
        /// <returns>최신버전이 존재하면 true, 존재하지 않으면 false 를 반환</returns>
        private bool VersionCompared(string serverVersion)
        {
            // Versions compare numerically by component: app 1.2.0 against server 1.10.0 gives
            // true, since 2 < 10; an equal or older server version gives false.
            return Version.TryParse(serverVersion, out Version serverVer) &&
                   Version.TryParse(AppVersion, out Version appVer) &&
                   appVer.CompareTo(serverVer) < 0;
        }

        public bool CheckLastUpdateInterval()
        {
            DateTime dateTime = DateTime.MinValue;
            try
            {
                // If the setting can't be read, it is reset to DateTime.MinValue and saved, which
                // makes the interval count as elapsed.
                dateTime = Settings.Default.LastCheckDate;
            }
            catch
            {
                Settings.Default.LastCheckDate = dateTime;
                Settings.Default.Save();
            }
            // True once more than seven days have passed: a last check on the 1st makes this true
            // from just after the same time on the 8th.
            return dateTime.AddDays(7) < DateTime.Now;
        }

        private GetObjectRequest CreateObjectRequest(string bucketName, string key)
        {
            return new GetObjectRequest
            {
                BucketName = bucketName,
                Key = key
            };
        }

        private string GetLanguage()
        {
            string language = "en";
            // Matches the lowercased English culture name; for example, "Korean (Korea)" contains
            // "korean" and gives the two-letter code "ko", and any other culture falls back to
            // "en".
            foreach (string lang in new string[] { "korean", "japan" })
            {
                if (CultureInfo.InstalledUICulture.EnglishName.ToLower().Contains(lang))
                {
                    language = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;
                    break;
                }
            }
            return language;
        }

        private string UrlCombine(string url1, string url2)
        {
            // Joins with a single slash and trims nothing, so "a/" and "b" give "a//b"; callers
            // pass parts without slashes.
            return new StringBuilder(url1).Append("/").Append(url2).ToString();
        }
        #endregion : Private Methods :
    }
}
