/*
 * Reads a version 0 memo file, a JSON document holding paper type, orientation, a Layers array and
 * optionally a DataSheetModel section, into canvas and layer models. Model lazily combines
 * PaperType, Orientation and GetLayers, and each of these reads the file again; IsCanRead treats
 * any exception from that build as unreadable. Layers are created by reflection, copying JSON
 * properties onto same-named writable properties, with PropertyInfo arrays cached per type.
 * Thumbnails are rendered from the built model through a view model and a helper resolved from the
 * IoC provider.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Cyrerio.Common;
using Cyrerio.Common.Data;
using Cyrerio.Define;
using Cyrerio.Define.Data;
using Cyrerio.Define.Helper;
using Cyrerio.Model;
using Cyrerio.ViewModel.Message;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Cyrerio.ViewModel.Common
{
    public class MemoReaderV0 : BaseMemoReader
    {
        /// <summary>
        /// Per-instance cache of each layer type's properties, filled on first use by
        /// GetPropertyInfos.
        /// </summary>
        private IDictionary<Type, PropertyInfo[]> _propertyInfos;
        private BaseCanvasModel _model;
        private DataSheetModel _excelData;

        public MemoReaderV0(string path) : base(path)
        {
            _propertyInfos = new Dictionary<Type, PropertyInfo[]>();
        }

        public override bool IsCanRead
        {
            get
            {
                try
                {
                    // Reading Model builds and caches it on first access, so a successful check
                    // also prepares the model for later use.
                    return Model != null;
                }
                catch (Exception ex)
                {
                    Singleton<LogManager>.Instance.Error("Failed Read Memo File", ex);
                    return false;
                }
            }
        }

        public override PaperType PaperType
        {
            get
            {
                var value = ReadValue<string>(nameof(PaperType));
                // Enum.TryParse accepts names and numeric strings; a missing or unparsable value
                // throws, which IsCanRead catches through Model.
                if (Enum.TryParse(value, out PaperType result))
                {
                    return result;
                }

                throw new InvalidCastException($"읽어온 값을 {typeof(PaperType).Name} 으로 변환할 수 없습니다");
            }
        }

        public override Orientation Orientation
        {
            get
            {
                var value = ReadValue<string>(nameof(Orientation));
                if (Enum.TryParse(value, out Orientation result))
                {
                    return result;
                }

                throw new InvalidCastException($"읽어온 값을 {typeof(Orientation).Name} 으로 변환할 수 없습니다");
            }
        }

        public override BaseCanvasModel Model
        {
            get
            {
                // Only a completed build is cached; if building throws, the next access tries
                // again.
                if (_model == null)
                {
                    _model = new CanvasModel()
                    {
                        PaperType = PaperType,
                        Orientation = Orientation,
                        Layers = GetLayers(),
                    };
                }

                return _model;
            }
        }

        public bool IsExistExcelData
        {
            get
            {
                if (File.Exists(Path))
                {
                    // Each call parses the whole file again; ExcelData calls it on every access.
                    var jObject = JObject.Parse(File.ReadAllText(Path));
                    if (jObject != null)
                    {
                        return jObject.ContainsKey(nameof(DataSheetModel));
                    }
                }

                return false;
            }
        }

        public override DataSheetModel ExcelData
        {
            get
            {
                // Loaded at most once while GetModel returns a model; without a DataSheetModel
                // section this stays null.
                if (IsExistExcelData && _excelData == null)
                {
                    _excelData = new DataSheetReader(Path).GetModel();
                }

                return _excelData;
            }
        }

        public override IMemoThumbnail GetThumbnail()
        {
            // The view model and thumbnail helper are disposed after Create has filled Bytes; size
            // and margin come straight from Model.
            using (var viewModel = new CanvasViewModel(Model as CanvasModel))
            using (var helper = Cyrerio.Common.IoC.IoCProvider.GetInstance<IThumbnailHelper>(viewModel))
            {
                return new MemoThumbnailViewModel()
                {
                    Bytes = helper.Create(),
                    PixelWidth = Model.PixelWidth,
                    PixelHeight = Model.PixelHeight,
                    PaperMargin = Model.PaperMargin,
                };
            }
        }

        public override async Task<IMemoThumbnail> GetThumbnailAsync()
        {
            // Runs the synchronous GetThumbnail through the dispatcher service and awaits its
            // result.
            return await Cyrerio.Common.IoC.IoCProvider.GetSingleton<IDispatcherService>().RunAsync(() =>
            {
                return GetThumbnail();
            });
        }

        protected override IList<BaseLayerModel> GetLayers()
        {
            var layers = new List<BaseLayerModel>();

            var jObject = JObject.Parse(File.ReadAllText(Path));
            var jTokens = jObject.Value<JArray>("Layers");
            foreach (var jToken in jTokens)
            {
                var value = jToken.Value<string>("Type");
                // Entries whose Type fails to parse, or names a type other than Text, Image,
                // Barcode or QRCode, add no layer; the rest keep file order.
                if (Enum.TryParse(value, out LayerType result))
                {
                    var jProperties = jToken.Select(t => t.ToObject<JProperty>());
                    if (result == LayerType.Text)
                    {
                        layers.Add(CreateLayer<TextLayerModel>(jProperties));
                    }
                    else if (result == LayerType.Image)
                    {
                        layers.Add(CreateLayer<ImageLayerModel>(jProperties));
                    }
                    else if (result == LayerType.Barcode || result == LayerType.QRCode)
                    {
                        // Barcode and QRCode entries both become a container, whose Dimension then
                        // picks the inner one-dimensional or QR model.
                        var layer = CreateLayer<BarcodeContainerLayerModel>(jProperties);
                        layer.SetBaseBarcodeLayerModel(CreateBaseBarcodeLayer(jProperties, layer.Dimension));
                        layers.Add(layer);
                    }
                }
            }

            return layers;
        }

        private T CreateLayer<T>(IEnumerable<JProperty> jProperties) where T : BaseLayerModel, new()
        {
            var model = new T();
            // Only properties with a public setter are filled; GetSetMethod() without arguments
            // returns null for non-public setters.
            foreach (var propertyInfo in GetPropertyInfos(typeof(T)).Where(info => info.GetSetMethod() != null))
            {
                var jProperty = jProperties.FirstOrDefault(property => property.Name == propertyInfo.Name);
                // Absent or JSON null values leave the property at the default set by the
                // constructor.
                if (jProperty == null || jProperty.Value.Type == JTokenType.Null)
                {
                    continue;
                }

                // IRect values are stored as text and parsed with Rect.Parse; every other type is
                // converted by ToObject.
                propertyInfo.SetValue(model, propertyInfo.PropertyType == typeof(IRect)
                    ? Rect.Parse(jProperty.Value.Value<string>())
                    : jProperty.Value.ToObject(propertyInfo.PropertyType));
            }

            return model;
        }

        private BaseBarcodeLayerModel CreateBaseBarcodeLayer(IEnumerable<JProperty> jProperties, Cyrerio.Common.CommonEnum.BarcodeDimension dimension)
        {
            // OneD selects BarcodeLayerModel; any other dimension selects QRCodeLayerModel.
            var model = Activator.CreateInstance(dimension == Cyrerio.Common.CommonEnum.BarcodeDimension.OneD ? typeof(BarcodeLayerModel) : typeof(QRCodeLayerModel));
            var property = jProperties.FirstOrDefault(jProperty => jProperty.Name == model.GetType().Name);
            if (property != null)
            {
                foreach (var propertyInfo in GetPropertyInfos(model.GetType()))
                {
                    // The section is an array of objects, and each property takes its value from
                    // the first object holding its name, e.g. with [{"A":1},{"B":2}] property A
                    // gets 1 and B gets 2.
                    var jObject = property.Value.Value<JArray>().Children().OfType<JObject>().FirstOrDefault(jObj => jObj.ContainsKey(propertyInfo.Name));
                    if (jObject != null)
                    {
                        propertyInfo.SetValue(model, jObject.GetValue(propertyInfo.Name).ToObject(propertyInfo.PropertyType));
                    }
                }
            }

            return model as BaseBarcodeLayerModel;
        }

        private PropertyInfo[] GetPropertyInfos(Type type)
        {
            if (!_propertyInfos.ContainsKey(type))
            {
                _propertyInfos.Add(type, type.GetProperties());
            }

            return _propertyInfos[type];
        }
    }
}
