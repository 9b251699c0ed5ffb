/*
 * Rebuilds a DataSheetModel from the JSON file at Path by matching JSON property names to the
 * model's public properties through reflection. GetModel parses the whole file and copies the
 * entries of the array stored under the model's type name onto one model, converting DataView and
 * int[] properties specially; GetStep instead streams the file through the inherited ReadValue.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Cyrerio.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Cyrerio.ViewModel.Common
{
    public class DataSheetReader : JsonReader
    {
        private PropertyInfo[] _propertyInfos;

        public DataSheetReader(string path) : base(path)
        {
            _propertyInfos = typeof(IReadOnlyExcelData).GetProperties();
        }

        public DataSheetModel GetModel()
        {
            var jObject = JObject.Parse(File.ReadAllText(Path));
            if (jObject != null)
            {
                var model = new DataSheetModel();

                // The array key is the model's class name, so renaming DataSheetModel changes
                // which key is read.
                var tokens = jObject.Value<JArray>(model.GetType().Name);
                // Every entry writes onto the same model, so a property present in several entries
                // keeps the last value.
                foreach (var token in tokens)
                {
                    var jProperties = token.Select(t => t.ToObject<JProperty>());
                    foreach (var propertyInfo in model.GetType().GetProperties())
                    {
                        var jProperty = jProperties.FirstOrDefault(property => property.Name == propertyInfo.Name);
                        if (jProperty != null)
                        {
                            if (propertyInfo.PropertyType == typeof(DataView))
                            {
                                propertyInfo.SetValue(model, JsonConvert.DeserializeObject<DataTable>(jProperty.Value.ToString()).DefaultView);
                            }
                            else if (propertyInfo.PropertyType == typeof(int[]))
                            {
                                // Arrays are stored as one comma-separated string, e.g. "0,2,5"
                                // becomes [0, 2, 5].
                                propertyInfo.SetValue(model, jProperty.Value.ToString().Split(',').Select(value => Convert.ToInt32(value)).ToArray());
                            }
                            else
                            {
                                propertyInfo.SetValue(model, jProperty.Value.ToObject(propertyInfo.PropertyType));
                            }
                        }
                    }
                }

                return model;
            }

            return null;
        }

        private ImportDataStep GetStep()
        {
            return ReadValue<ImportDataStep>("Step");
        }
    }
}
