/*
 * Singleton manager for the two consent flags stored in termsOfService.json under the config
 * directory. IsExistsData reports whether the file parses and holds both keys; the EnableAmpv and
 * EnableGoogleAnalytics getters return true unless that holds, in which case they read the stored
 * value. WriteData overwrites the file with both flags and logs them.
 */
using System.IO;
using Cyrerio.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Cyrerio.ViewModel.Common
{
    public class TermsOfServiceManager : BaseManager<TermsOfServiceManager>
    {
        /// <summary>
        /// Initialized once per instance, so the config directory is read when the singleton is
        /// created.
        /// </summary>
        protected override FileInfo ManagementFileInfo { get; } = new FileInfo(Path.Combine(Singleton<AppSettings>.Instance.ConfigDirectory, "termsOfService.json"));

        public override bool IsExistsData
        {
            get
            {
                if (File.Exists(ManagementFileInfo.FullName))
                {
                    try
                    {
                        var jObject = JObject.Parse(File.ReadAllText(ManagementFileInfo.FullName));
                        // Both keys must be present; a file holding only one counts as no data,
                        // and parse errors are logged and count as no data too.
                        return jObject.ContainsKey(nameof(EnableAmpv)) && jObject.ContainsKey(nameof(EnableGoogleAnalytics));
                    }
                    catch (System.Exception ex)
                    {
                        Singleton<LogManager>.Instance.Error($"Failed Read {ManagementFileInfo.Name} File", ex);
                    }
                }

                return false;
            }
        }

        public bool EnableAmpv => GetEnableData(nameof(EnableAmpv));

        public bool EnableGoogleAnalytics => GetEnableData(nameof(EnableGoogleAnalytics));

        public void WriteData(bool enableAmpv, bool enableGoogleAnalytics)
        {
            // StreamWriter replaces any existing content, so the file ends holding only these two
            // properties.
            using (var writer = new JsonTextWriter(new StreamWriter(ManagementFileInfo.FullName)))
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartObject();

                writer.WritePropertyName(nameof(EnableAmpv));
                writer.WriteValue(enableAmpv);

                writer.WritePropertyName(nameof(EnableGoogleAnalytics));
                writer.WriteValue(enableGoogleAnalytics);

                writer.WriteEndObject();
            }

            Singleton<LogManager>.Instance.Info($"{nameof(EnableAmpv)} : {enableAmpv}");
            Singleton<LogManager>.Instance.Info($"{nameof(EnableGoogleAnalytics)} : {enableGoogleAnalytics}");
        }

        protected bool GetEnableData(string key)
        {
            // Missing or incomplete data yields true; e.g. a complete file storing EnableAmpv
            // false makes EnableAmpv false.
            return !IsExistsData || ReadData<bool>(key);
        }

        public override TData ReadData<TData>(string key)
        {
            using (var jReader = new JsonTextReader(ManagementFileInfo.OpenText()))
            {
                while (jReader.Read())
                {
                    if (jReader.TokenType == JsonToken.PropertyName && jReader.Value as string == key)
                    {
                        return (TData) System.ComponentModel.TypeDescriptor.GetConverter(typeof(TData)).ConvertFrom(jReader.ReadAsString());
                    }
                }
            }

            return default(TData);
        }
    }
}
