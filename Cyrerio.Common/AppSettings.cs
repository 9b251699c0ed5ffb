/*
 * Singleton holding the application's folder paths and unit constants. Every path is recomputed on
 * each read, and none of the directories is created here.
 */
using System;
using System.IO;

namespace Cyrerio.Common
{
    public sealed class AppSettings : Singleton<AppSettings>
    {
        private AppSettings()
        {
        }

        public string AppDirectory { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Cyrerio Label"); } }
        public string ConfigDirectory { get { return Path.Combine(AppDirectory, "Config"); } }
        public string MemoDirectory { get { return Path.Combine(AppDirectory, "Memo"); } }
        public string TemporaryDirectory { get { return Path.Combine(AppDirectory, "Temporary"); } }
        public string TemplateDirectory { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Template"); } }
        public string CurrentTime { get { return DateTime.Now.ToString("yyyy_MM_dd_ddd_HH_mm_ss"); } }
        public double DIU { get { return 96.0; } }
        /// <summary>
        /// Converts printer dots to 96-per-inch units: 96 / 203 ≈ 0.473. It reads through both
        /// singletons, so the printer manager is created on first use.
        /// </summary>
        public double Ratio { get { return AppSettings.Instance.DIU / PrinterManager.Instance.PrinterDpi; } }
    }
}
