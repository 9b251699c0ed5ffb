/*
 * Base for readers tied to one JSON file path, whose ReadValue streams the file for a named value.
 */
using System.IO;
using Newtonsoft.Json;

namespace Cyrerio.ViewModel.Common
{
    public abstract class JsonReader
    {
        public JsonReader(string path)
        {
            Path = path;
        }

        protected string Path { get; }

        protected T ReadValue<T>(string keyWord)
        {
            using (var jReader = new JsonTextReader(new StreamReader(Path)))
            {
                while (jReader.Read())
                {
                    if (jReader.TokenType == Newtonsoft.Json.JsonToken.PropertyName && jReader.Value as string == keyWord)
                    {
                        // Matches at any depth; the value is read as text and converted by T's
                        // TypeDescriptor converter, e.g. "3" to int 3.
                        return (T) System.ComponentModel.TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(jReader.ReadAsString());
                    }
                }
            }

            return default(T);
        }
    }
}
