using Amazon.S3;
using Amazon.S3.Model;
using Cyrerio.Common;
using Cyrerio.ViewModel.Module;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Cyrerio.Tests
{
    /// <summary>
    /// The update check of MainWindowViewModel.CheckUpdate, run through UpdateManager against the
    /// stand-in update server (stubs/UpdateServer/update_server.py), which this test starts on a free loopback port.
    /// The AWS SDK is pointed at it by the AWS_ENDPOINT_URL_S3 environment variable alone.
    /// </summary>
    public class UpdateManagerTests : IDisposable
    {
        /// <summary>
        /// The server versions are compared with this one: 99.0.0 is newer, 1.2.3 is equal and
        /// 1.1.9 is lower.
        /// </summary>
        private const string AppVersion = "1.2.3";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test serves its own directory tree.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "cyrerio-update-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Deleted before and after each test, so its presence or content reflects only the current
        /// test's download.
        /// </summary>
        private readonly string installer = Path.Combine(AppSettings.Instance.TemporaryDirectory, "cyrerioLabelInstaller.msi");
        /// <summary>
        /// Lines arrive on another thread through ErrorDataReceived, hence the lock when adding.
        /// </summary>
        private readonly List<string> requests = new List<string>();
        private Process server;
        private string endpoint;

        public UpdateManagerTests()
        {
            // Under the test runner the entry assembly is the test host (or null), so the program's version is set here.
            typeof(CopyrightManager).GetField("_version", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(CopyrightManager.Instance, AppVersion);
            Directory.CreateDirectory(AppSettings.Instance.TemporaryDirectory);
            File.Delete(installer);
            foreach (string lang in new[] { "en", "ko", "ja" })
            {
                Directory.CreateDirectory(Path.Combine(root, "cyrerio", "cyrerio_label_windows", lang));
                // Each file holds MSI followed by its language. The download test checks only the
                // MSI prefix, so whichever language the manager picks passes.
                File.WriteAllText(Path.Combine(root, "cyrerio", "cyrerio_label_windows", lang, "cyrerioLabelInstaller.msi"), "MSI " + lang);
            }
        }

        public void Dispose()
        {
            StopServer();
            // Cleared so a later test does not reach a server that has stopped.
            Environment.SetEnvironmentVariable("AWS_ENDPOINT_URL_S3", null);
            File.Delete(installer);
            Directory.Delete(root, true);
        }

        [Fact]
        public async Task NewerVersionOnServerIsFoundAndDownloaded()
        {
            StartServer("99.0.0");
            // The earliest date makes the interval check pass however long the interval is.
            SetLastCheckDate(DateTime.MinValue);
            UpdateManager manager = NewManager();

            Assert.True(manager.CheckLastUpdateInterval());
            Assert.True(await manager.CheckUpdateExistAsync());
            Assert.Equal("99.0.0", manager.ServerVersion);
            Assert.True(await manager.InstallerFileDownloadAsync(5000));
            Assert.True(manager.IsReadyToUpdate);
            Assert.StartsWith("MSI ", File.ReadAllText(installer));
            // The leading quote and trailing space pin the exact request line for version.txt as
            // the server logs it.
            Assert.Contains(requests, r => r.Contains("\"GET /cyrerio/cyrerio_label_windows/version.txt "));

            manager.SaveLastCheckUpdate();
            // Reload reads the stored settings again, so the check below works on the saved value
            // rather than on memory alone.
            SettingsType.GetMethod("Reload").Invoke(Settings, null);
            Assert.False(manager.CheckLastUpdateInterval());
            Assert.InRange((DateTime)SettingsType.GetProperty("LastCheckDate").GetValue(Settings), DateTime.Now.AddMinutes(-1), DateTime.Now);
        }

        [Theory]
        [InlineData("1.2.3")]
        [InlineData("1.1.9")]
        public async Task SameOrLowerVersionOnServerIsNoUpdate(string version)
        {
            StartServer(version);
            UpdateManager manager = NewManager();

            Assert.False(await manager.CheckUpdateExistAsync());
            Assert.Equal(version, manager.ServerVersion);
        }

        [Fact]
        public async Task StoppedServerIsNoUpdateAndNoCrash()
        {
            StartServer("99.0.0");
            // Stopping right after starting leaves the endpoint variable pointing at a port where
            // nothing listens.
            StopServer();
            UpdateManager manager = NewManager();

            Assert.False(await manager.CheckUpdateExistAsync());
            // After a failed check the version is the empty string, not null.
            Assert.Equal(string.Empty, manager.ServerVersion);
            Assert.False(await manager.InstallerFileDownloadAsync(5000));
            Assert.False(manager.IsReadyToUpdate);
            Assert.False(File.Exists(installer));
        }

        [Fact]
        public async Task ADownloadStillRunningAtTheTimeoutIsCancelled()
        {
            // a server that sends the installer a byte every 300 ms, 6 s in all
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            endpoint = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            Environment.SetEnvironmentVariable("AWS_ENDPOINT_URL_S3", endpoint);
            Task slowServer = Task.Run(async () =>
            {
                using (TcpClient client = await listener.AcceptTcpClientAsync())
                using (NetworkStream stream = client.GetStream())
                {
                    // A single read is taken as the whole request before the reply starts.
                    await stream.ReadAsync(new byte[4096], 0, 4096);
                    // The header promises 20 bytes, so the client keeps waiting for the body
                    // instead of seeing it end early.
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 20\r\n\r\n");
                    await stream.WriteAsync(head, 0, head.Length);
                    for (int i = 0; i < 20; i++)
                    {
                        await Task.Delay(300);
                        await stream.WriteAsync(new[] { (byte)'M' }, 0, 1);
                    }
                }
            });
            UpdateManager manager = NewManager();

            var watch = Stopwatch.StartNew();
            Assert.False(await manager.InstallerFileDownloadAsync(1000));
            // The full body takes 6 s, so finishing within 4 s shows the download was cut off at
            // the timeout rather than completed.
            Assert.InRange(watch.Elapsed.TotalSeconds, 0, 4);
            Assert.False(manager.IsReadyToUpdate);
            listener.Stop();
        }

        /// <summary>A fresh UpdateManager (the singleton caches the server version); fails unless its S3 client goes to the stand-in.</summary>
        private UpdateManager NewManager()
        {
            var manager = new UpdateManager();
            // Reads the manager's non-public AWSClient property.
            var client = (IAmazonS3)typeof(UpdateManager).GetProperty("AWSClient", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
            // Resolves the URL of a sample GetObject without sending anything. The URL must begin
            // with the endpoint and a slash, or the manager would be talking to some other host.
            string url = client.DetermineServiceOperationEndpoint(new GetObjectRequest { BucketName = "cyrerio", Key = "k" }).URL;
            Assert.StartsWith(endpoint + "/", url);
            return manager;
        }

        private void StartServer(string version)
        {
            // Writes, say, 99.0.0 with a newline. ServerVersion still equals 99.0.0, so the
            // trailing newline does not appear in the version the manager reports.
            File.WriteAllText(Path.Combine(root, "cyrerio", "cyrerio_label_windows", "version.txt"), version + "\n");
            // Starts python3 from the PATH with the script, the served root and port 0.
            server = Process.Start(new ProcessStartInfo("python3")
            {
                Arguments = $"\"{Path.Combine(RepoRoot(), "stubs", "UpdateServer", "update_server.py")}\" \"{root}\" 0",
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            server.ErrorDataReceived += (s, e) => { lock (requests) if (e.Data != null) requests.Add(e.Data); };
            server.BeginErrorReadLine();
            string line = server.StandardOutput.ReadLine();
            Assert.StartsWith("PORT ", line);
            endpoint = "http://127.0.0.1:" + line.Substring(5);
            // Removed so the endpoint variable set next is not ignored by the SDK.
            Environment.SetEnvironmentVariable("AWS_IGNORE_CONFIGURED_ENDPOINT_URLS", null);
            Environment.SetEnvironmentVariable("AWS_ENDPOINT_URL_S3", endpoint);
        }

        private void StopServer()
        {
            // Does nothing when the server never started or has already exited, so Dispose after a
            // StopServer call is harmless.
            if (server == null || server.HasExited) return;
            server.Kill();
            server.WaitForExit();
        }

        /// <summary>
        /// CallerFilePath supplies this source file's path at compile time. Two levels up from its
        /// folder is the repository root.
        /// </summary>
        private static string RepoRoot([CallerFilePath] string path = null) => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(path), "..", ".."));

        /// <summary>
        /// The Settings type is found by name through reflection in UpdateManager's assembly.
        /// </summary>
        private static readonly Type SettingsType = typeof(UpdateManager).Assembly.GetType("Cyrerio.ViewModel.Properties.Settings");
        private static object Settings => SettingsType.GetProperty("Default").GetValue(null);

        private static void SetLastCheckDate(DateTime date)
        {
            SettingsType.GetProperty("LastCheckDate").SetValue(Settings, date);
            // Saved so the value is stored before the manager reads it.
            SettingsType.GetMethod("Save").Invoke(Settings, null);
        }
    }
}
