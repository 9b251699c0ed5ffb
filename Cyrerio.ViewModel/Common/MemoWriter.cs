/*
 * Serializes a canvas to an indented JSON file in one pass with a JsonTextWriter. Save opens a
 * single top-level object and fills it in a fixed order: the version, the paper settings and pixel
 * size, the optional Excel data, then a Layers array. Layer and inner barcode settings are written
 * by reflection over public properties with public setters. The property lists are cached per
 * runtime type in a dictionary kept by the single instance. Each layer also gets a Type entry
 * derived from its class name.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Cyrerio.Model;
using Cyrerio.ViewModel.Common;

namespace Cyrerio.ViewModel.Common
{
    public class MemoWriter : Cyrerio.Common.Singleton<MemoWriter>, IMemoWriter
    {
        private readonly int _memoVersion; // 메모장 버전
        private IDictionary<Type, PropertyInfo[]> _propertyInfos;

        private MemoWriter()
        {
            _propertyInfos = new Dictionary<Type, PropertyInfo[]>();
        }



        /// <summary>
        /// 메모장의 정보를 저장한다.
        /// </summary>
        public void Save(FileInfo saveFileInfo, BaseCanvasModel canvasModel)
        {
            // The StreamWriter opened on the path replaces any existing file, and disposing the
            // JSON writer closes it, which flushes the output.
            using (JsonTextWriter jsonTextWriter = new JsonTextWriter(new StreamWriter(saveFileInfo.FullName)))
            {
                jsonTextWriter.Formatting = Formatting.Indented;
                jsonTextWriter.WriteStartObject();

                WriteFileInfo(jsonTextWriter);
                WriteCanvasInfo(jsonTextWriter, canvasModel);
                WriteExcelData(jsonTextWriter, canvasModel.ExcelData);
                WriteLayers(jsonTextWriter, canvasModel.Layers);

                jsonTextWriter.WriteEndObject();
            }
        }

        private void WriteFileInfo(JsonTextWriter jsonTextWriter)
        {
            jsonTextWriter.WritePropertyName("Version");
            jsonTextWriter.WriteValue(_memoVersion);
        }

        private void WriteCanvasInfo(JsonTextWriter jsonTextWriter, BaseCanvasModel model)
        {
            jsonTextWriter.WritePropertyName(nameof(model.PaperType));
            jsonTextWriter.WriteValue(model.PaperType.ToString());

            jsonTextWriter.WritePropertyName(nameof(model.Orientation));
            jsonTextWriter.WriteValue(model.Orientation.ToString());

            jsonTextWriter.WritePropertyName(nameof(model.PixelWidth));
            jsonTextWriter.WriteValue(model.PixelWidth);

            jsonTextWriter.WritePropertyName(nameof(model.PixelHeight));
            jsonTextWriter.WriteValue(model.PixelHeight);
        }

        private void WriteExcelData(JsonTextWriter jsonTextWriter, IReadOnlyExcelData excelData)
        {
            if (excelData != null)
            {
                // The Excel data goes under its runtime type name as a one-element array holding
                // one object of its public properties; a null excelData leaves the entry out.
                jsonTextWriter.WritePropertyName(excelData.GetType().Name);
                jsonTextWriter.WriteStartArray();

                jsonTextWriter.WriteStartObject();
                foreach (PropertyInfo propertyInfo in GetPropertyInfos(excelData.GetType()))
                {
                    jsonTextWriter.WritePropertyName(propertyInfo.Name);
                    if (propertyInfo.GetValue(excelData) is DataView dataView)
                    {
                        // A DataView is stored as its table serialized to a JSON string, so the
                        // table ends up as an escaped string value rather than as nested JSON.
                        jsonTextWriter.WriteValue(JsonConvert.SerializeObject(dataView.Table, Formatting.Indented));
                    }
                    else if (propertyInfo.GetValue(excelData) is int[] integers)
                    {
                        // Integer arrays become one comma-separated string; for example {1, 4, 7}
                        // is written as "1,4,7".
                        jsonTextWriter.WriteValue(string.Join(",", integers));

                    }
                    else
                    {
                        jsonTextWriter.WriteValue(propertyInfo.GetValue(excelData));
                    }
                }
                jsonTextWriter.WriteEndObject();

                jsonTextWriter.WriteEndArray();
            }
        }

        private void WriteLayers(JsonTextWriter jsonTextWriter, IEnumerable<BaseLayerModel> baseLayers)
        {
            // Layers is always written, and a null sequence gives an empty array.
            jsonTextWriter.WritePropertyName("Layers");

            jsonTextWriter.WriteStartArray();

            if (baseLayers != null)
            {
                foreach (BaseLayerModel baseLayer in baseLayers)
                {
                    jsonTextWriter.WriteStartObject();

                    jsonTextWriter.WritePropertyName("Type");
                    jsonTextWriter.WriteValue(GetLayerType(baseLayer).ToString());
                    foreach (PropertyInfo item in GetPropertyInfos(baseLayer.GetType()))
                    {
                        // Only properties with a public setter are written; read-only ones are
                        // skipped.
                        if (item.GetSetMethod() != null)
                        {
                            jsonTextWriter.WritePropertyName(item.Name);
                            var value = item.GetValue(baseLayer, null);
                            try
                            {
                                // Enums are written as their member names. Other values go to
                                // WriteValue(object), and if that throws, the catch writes the
                                // value's string form under the property name already emitted.
                                jsonTextWriter.WriteValue((value is Enum) ? Convert.ToString(value) : value);
                            }
                            catch (Exception)
                            {
                                jsonTextWriter.WriteValue(Convert.ToString(value));
                            }
                        }
                    }

                    if (baseLayer is BarcodeContainerLayerModel barcodeContainerLayer)
                    {
                        // A barcode container also carries its inner barcode layer as a nested
                        // entry.
                        WriteBaseBarcodeLayer(jsonTextWriter, barcodeContainerLayer.BaseBarcodeLayer);
                    }

                    jsonTextWriter.WriteEndObject();
                }
            }

            jsonTextWriter.WriteEndArray();
        }

        private void WriteBaseBarcodeLayer(JsonTextWriter jsonTextWriter, BaseBarcodeLayerModel baseBarcodeLayer)
        {
            // The nested entry sits under the inner layer's runtime type name as a one-element
            // array with one object, the same shape as the Excel data.
            jsonTextWriter.WritePropertyName(baseBarcodeLayer.GetType().Name);

            jsonTextWriter.WriteStartArray();
            jsonTextWriter.WriteStartObject();
            foreach (PropertyInfo propertyInfo in GetPropertyInfos(baseBarcodeLayer.GetType()))
            {
                if (propertyInfo.GetSetMethod() != null)
                {
                    object value = propertyInfo.GetValue(baseBarcodeLayer, null);
                    jsonTextWriter.WritePropertyName(propertyInfo.Name);
                    jsonTextWriter.WriteValue((value is Enum)
                        ? Convert.ToString(value)
                        : value);
                }
            }
            jsonTextWriter.WriteEndObject();
            jsonTextWriter.WriteEndArray();
        }

        private PropertyInfo[] GetPropertyInfos(Type layerType)
        {
            // Reflection runs once per type, and later calls reuse the cached array.
            if (!_propertyInfos.ContainsKey(layerType))
            {
                _propertyInfos.Add(layerType, layerType.GetProperties());
            }

            return _propertyInfos[layerType];
        }

        private LayerType GetLayerType(BaseLayerModel layerModel)
        {
            // The class name minus "LayerModel" is parsed as a LayerType member; for example, a
            // class named FooLayerModel is tried as Foo. The match is case-sensitive.
            if (Enum.TryParse(layerModel.GetType().Name.Replace("LayerModel", string.Empty), out LayerType result))
            {
                return result;
            }

            // Reached only when the stripped name is not a LayerType member. A barcode container
            // then maps to Barcode for OneD and to QRCode for any other dimension; anything else
            // gives None.
            if (layerModel is BarcodeContainerLayerModel barcodeLayerModel)
            {
                if (barcodeLayerModel.Dimension != Cyrerio.Common.CommonEnum.BarcodeDimension.OneD)
                {
                    return LayerType.QRCode;
                }
                else
                {
                    return LayerType.Barcode;
                }
            }

            return LayerType.None;
        }
    }
}
