/*
 * Keeps an observable list of layer view models in step with a canvas model, turns messenger
 * messages into undoable layer commands, and asks for print-preview refreshes. UpdateCanvas
 * rebuilds Layers from a model on the UI dispatcher. Every change to Layers writes the layer
 * models back to Model.Layers and broadcasts a LayerInfo list. Layer view models are built by
 * reflection over factory methods whose parameter type is one concrete layer model type. Each edit
 * runs a command, sends it as history, marks the document unsaved and refreshes the preview.
 * Outgoing messages are dropped until ChangeToken sets a non-empty Token.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Define;
using Cyrerio.Define.Helper;
using Cyrerio.Define.Document;
using Cyrerio.Common.IoC;
using Cyrerio.Model;
using Cyrerio.ViewModel.Common;
using Cyrerio.ViewModel.Command;
using Cyrerio.ViewModel.Message;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.ViewModel
{
    /// <summary>
    /// Generic over the concrete canvas model; Model is cast to TCanvasModel in UpdateCanvas, so a
    /// model of another type leaves Model null.
    /// </summary>
    public abstract class BaseCanvasViewModel<TCanvasModel> : BaseViewModel, ICanvasViewModel<TCanvasModel>, IDocument where TCanvasModel : BaseCanvasModel
    {
        #region Properties

        /// <summary>
        /// Order in this collection is the layer stacking order that Swap moves through and that is
        /// copied into Model.Layers.
        /// </summary>
        public ObservableCollection<ILayerViewModel<BaseLayerModel>> Layers { get; } = new ObservableCollection<ILayerViewModel<BaseLayerModel>>();
        public abstract LabelType LabelType { get; }
        protected TCanvasModel Model { get; private set; }
        /// <summary>
        /// Data-sheet row used to fill linked layers; set only through ChangeRowIndex.
        /// </summary>
        protected int RowIndex { get; private set; }
        /// <summary>
        /// False while UpdateCanvas rebuilds the layers, which keeps RequestChangeSavedStatus from
        /// marking a freshly loaded canvas as unsaved.
        /// </summary>
        public bool IsInitializeLayer { get; protected set; }

        public FileInfo MemoInfo
        {
            get; set;
        }

        public PaperType PaperType => Model.PaperType;
        public Orientation Orientation => Model.Orientation;
        public double PixelWidth => Model.PixelWidth;
        public double PixelHeight => Model.PixelHeight;
        public double PaperMargin => Model.PaperMargin;

        #region Calculated Properties

        /// <summary>
        /// Selection is held by each layer's IsSelected flag, not in a separate field.
        /// </summary>
        protected bool IsAnySelectedLayer => Layers.Any(layer => layer.IsSelected);
        /// <summary>
        /// Returns the first selected layer only, so the message handlers below act on one layer
        /// even if several were flagged.
        /// </summary>
        protected ILayerViewModel<BaseLayerModel> SelectedLayer => Layers.FirstOrDefault(layer => layer.IsSelected);

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves Model null until UpdateCanvas runs, and OnLayersChanged reads Model, so Layers
        /// must not change before a model is set.
        /// </summary>
        public BaseCanvasViewModel(IMessenger messenger)
            : base(messenger)
        {
            Layers.CollectionChanged += OnLayersChanged;
        }

        public BaseCanvasViewModel(IMessenger messenger, TCanvasModel model)
            : base(messenger)
        {
            Model = model;
            // The handler is attached before UpdateCanvas so the initial fill also updates
            // Model.Layers.
            Layers.CollectionChanged += OnLayersChanged;
            UpdateCanvas(model);
        }

        private void OnLayersChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Replaces Model.Layers with a fresh array on every add, remove, move or reset, so the
            // model always mirrors the view-model order.
            Model.Layers = Layers.Select(layer => layer.LayerModel).ToArray();
            RequestChangeSavedStatus();

            // Layers are identified to listeners by the hash code of their model, the same key
            // used by FindLayer, IndexOf and Select.
            SendMessage(new LayersChangedMessage(Layers.Select(layer => new LayerInfo(layer.LayerModel.GetHashCode(), layer.LayerModel.Name, layer.LayerModel.IsLocked)).ToArray()));
        }

        /// <summary>
        /// The swap of Model and the rebuild run through the dispatcher, so they may happen after
        /// this call returns when it is made off the UI thread.
        /// </summary>
        public void UpdateCanvas(BaseCanvasModel model) => IoCProvider.GetSingleton<IDispatcherService>().CheckBeginInvokeOnUI(() =>
        {
            Model = model as TCanvasModel;
            // Suppresses the unsaved flag during the rebuild; it is set back before the preview
            // request so later edits count as changes.
            IsInitializeLayer = false;
            UpdateLayers(model.Layers);
            IsInitializeLayer = true;
            RequestUpdatePrintPreview();
        });

        /// <summary>
        /// layerModels is taken as a parameter before clearing because each RemoveAt raises
        /// CollectionChanged, and OnLayersChanged then assigns a new array to Model.Layers.
        /// </summary>
        private void UpdateLayers(IList<BaseLayerModel> layerModels)
        {
            // Walks backwards so RemoveAt never shifts an index that is still to be visited; each
            // layer is disposed before it leaves the list.
            for (int i = Layers.Count - 1; i >= 0; i--)
            {
                Layers[i].Dispose();
                Layers.RemoveAt(i);
            }

            // A null list just leaves the canvas empty.
            if (layerModels != null)
            {
                foreach (BaseLayerModel layerModel in layerModels)
                {
                    Layers.Add(CreateLayer(layerModel));
                }
            }
        }

        #endregion

        #region CreateLayers

        /// <summary>
        /// New text layers take half the canvas size; a columnIndex of 0 or more links the layer to
        /// that data-sheet column.
        /// </summary>
        protected void CreateTextLayer(double x, double y, int columnIndex = -1)
        {
            TextLayerModel layerModel = new TextLayerModel
            {
                Name = GetLayerName(LayerType.Text),
                X = x,
                Y = y,
                Width = PixelWidth / 2,
                Height = PixelHeight / 2,
                ColumnIndex = columnIndex,
                Text = Model.ExcelData != null && columnIndex >= 0 ? Model.ExcelData.GetData(RowIndex, columnIndex) : null
            };

            Add(layerModel);
        }

        /// <summary>
        /// Measures the image and shrinks it to fit the canvas while keeping its aspect ratio, then
        /// stores the bytes at the fitted size.
        /// </summary>
        protected ImageLayerModel CreateImageLayerModel(string filePath)
        {
            IImageHelper imageHelper = IoCProvider.GetSingleton<IImageHelper>();
            double width = imageHelper.GetPixelWidth(filePath);
            double height = imageHelper.GetPixelHeight(filePath);

            if (width > PixelWidth || height > PixelHeight)
            {
                // Math.Max keeps each ratio at 1 or below, so only an overflowing side drives the
                // scale; for a 400x300 canvas and an 800x300 image, scale = min(400/800, 300/300)
                // = 0.5, giving 400x150.
                double scale = Math.Min(PixelWidth / Math.Max(PixelWidth, width), PixelHeight / Math.Max(PixelHeight, height));
                width *= scale;
                height *= scale;
            }

            return new ImageLayerModel
            {
                Width = width,
                Height = height,
                Name = GetLayerName(LayerType.Image),
                Source = imageHelper.GetBytesFromImage(filePath, width, height)
            };
        }

        /// <summary>
        /// Asks the user for a file first; a cancelled dialog yields a path that fails File.Exists
        /// and nothing is added.
        /// </summary>
        protected void CreateImageLayer(double x = 0, double y = 0)
        {
            string filePath = ImportImageLayer();
            if (File.Exists(filePath))
            {
                CreateImageLayer(filePath, x, y);
            }
        }

        protected void CreateImageLayer(string filePath, double x = 0, double y = 0)
        {
            ImageLayerModel layerModel = CreateImageLayerModel(filePath);
            layerModel.X = x;
            layerModel.Y = y;

            Add(layerModel);
        }

        protected string ImportImageLayer()
        {
            // The dialog object is disposed once its path has been read.
            using (IOpenFileDialog openFileDialog = IoCProvider.GetInstance<IOpenFileDialog>())
            {
                openFileDialog.Extensions = new string[] { ".jpg", ".jpeg", ".png" };
                openFileDialog.FilterDescription = "Image";
                openFileDialog.ShowDialog();
                return openFileDialog.FilePath;
            }
        }

        /// <summary>
        /// 바코드 레이어를 만듭니다.
        /// </summary>
        protected void CreateBarcodeLayer(LayerType layerType)
        {
            BarcodeContainerLayerModel layerModel = new BarcodeContainerLayerModel
            {
                Width = PixelWidth,
                Height = PixelHeight,
                Name = GetLayerName(layerType),
                Dimension = layerType == LayerType.Barcode ? BarcodeDimension.OneD : BarcodeDimension.TwoD,
                BarcodeType = layerType == LayerType.Barcode ? BarcodeType.CODE128 : BarcodeType.QR
            };
            Add(layerModel);
        }
        #endregion

        #region CreateCorrespondingLayerViewModel

        /// <summary>
        /// Lazily built cache of layer factories, filled on first use and reused for the life of
        /// this instance.
        /// </summary>
        private IReadOnlyDictionary<MethodInfo, ParameterInfo> _createLayerMethods = null;
        private IReadOnlyDictionary<MethodInfo, ParameterInfo> GetCreateLayerMethods()
        {
            if (_createLayerMethods == null)
            {
                Dictionary<MethodInfo, ParameterInfo> createMethods = new Dictionary<MethodInfo, ParameterInfo>();

                // Scans the non-public instance methods of the runtime type's direct base type,
                // where the private factories further down are declared.
                MethodInfo[] methodInfos = GetType().BaseType.GetMethods(BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (MethodInfo methodInfo in methodInfos)
                {
                    // Keeps only methods whose return type can be assigned to
                    // ILayerViewModel<BaseLayerModel>.
                    if (!typeof(ILayerViewModel<BaseLayerModel>).IsAssignableFrom(methodInfo.ReturnType))
                    {
                        continue;
                    }

                    ParameterInfo[] parameterInfos = methodInfo.GetParameters();
                    // A factory must take exactly one parameter whose type derives from
                    // BaseLayerModel; that parameter type becomes the lookup key.
                    if (parameterInfos.Length != 1 || !typeof(BaseLayerModel).IsAssignableFrom(parameterInfos.First().ParameterType))
                    {
                        continue;
                    }

                    createMethods.Add(methodInfo, parameterInfos.First());
                }

                _createLayerMethods = createMethods;
            }

            return _createLayerMethods;            
        }

        /// <summary>
        /// Picks the factory whose parameter type equals the model's exact runtime type, so a model
        /// whose type derives from a supported one is not matched.
        /// </summary>
        protected ILayerViewModel<BaseLayerModel> CreateLayer(BaseLayerModel baseLayer)
        {
            foreach(KeyValuePair<MethodInfo, ParameterInfo> createMethod in GetCreateLayerMethods())
            {
                if(createMethod.Value.ParameterType == baseLayer.GetType())
                {
                    return createMethod.Key.Invoke(this, new object[] { baseLayer }) as ILayerViewModel<BaseLayerModel>;
                }
            }

            // Reached when no factory takes this model type; UpdateLayers lets the exception pass
            // out of the rebuild.
            throw new ArgumentException($"Unknown LayerModel Type : {baseLayer.GetType()}");
        }

        /// <summary>
        /// Each factory builds the matching view model through the IoC container, passing this
        /// canvas and the model.
        /// </summary>
        private ILayerViewModel<TextLayerModel> CreateTextLayer(TextLayerModel model) => IoCProvider.Construct<TextLayerViewModel>(this, model);

        private ILayerViewModel<ImageLayerModel> CreateImageLayer(ImageLayerModel model) => IoCProvider.Construct<ImageLayerViewModel>(this, model);

        private ILayerViewModel<BarcodeContainerLayerModel> CreateBarcodeContainerLayer(BarcodeContainerLayerModel model) => IoCProvider.Construct<BarcodeContainerLayerViewModel>(this, model);

        #endregion

        #region LayerMethods

        /// <summary>
        /// 새 레이어의 이름을 반환합니다
        /// </summary>
        protected string GetLayerName(LayerType layerType)
        {
            int i = 1;
            string layerName = $"{layerType} {i}";
            while (Layers.Any(layer => layer.LayerModel.Name == layerName))
            {
                layerName = $"{layerType} {++i}";
            }

            return layerName;
        }

        /// <summary>
        /// Returns null when no layer's model has that hash code.
        /// </summary>
        protected BaseLayerModel FindLayer(int hashCode) => Layers.FirstOrDefault(layer => layer.LayerModel.GetHashCode() == hashCode)?.LayerModel;

        /// <summary>
        /// Matches by hash code rather than by reference and returns -1 when the model is not in
        /// Layers.
        /// </summary>
        protected int IndexOf(BaseLayerModel layerModel)
        {
            for (int i = 0; i < Layers.Count; i++)
            {
                if (Layers[i].LayerModel.GetHashCode() == layerModel.GetHashCode())
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Adds through an AddLayerCommand only when a factory exists for the model's exact type,
        /// so an unsupported model is silently skipped; the new model is then selected in either
        /// case.
        /// </summary>
        protected void Add(BaseLayerModel layerModel)
        {
            foreach (KeyValuePair<MethodInfo, ParameterInfo> createMethod in GetCreateLayerMethods())
            {
                if (createMethod.Value.ParameterType == layerModel.GetType())
                {
                    // The command gets the Layers list and the CreateLayer factory, so it can
                    // build the view model again when it is replayed from history.
                    AddLayerCommand command = new AddLayerCommand(Layers, CreateLayer, layerModel);

                    command.Execute();
                    RequestAddHistory(command);
                    RequestUpdatePrintPreview();
                }
            }

            Select(layerModel);
        }

        /// <summary>
        /// A null model is ignored; nothing is selected after removal.
        /// </summary>
        protected void Remove(BaseLayerModel layerModel)
        {
            if (layerModel != null)
            {
                RemoveLayerCommand command = new RemoveLayerCommand(Layers, CreateLayer, layerModel);

                command.Execute();
                RequestAddHistory(command);
                RequestUpdatePrintPreview();
            }
        }

        protected void Swap(BaseLayerModel layerModel, SwapType swapType)
        {
            // Forward moves one index up and any other SwapType one index down; with three layers,
            // moving the layer at index 2 forward gives 3, which is out of range, so nothing
            // happens.
            int value = swapType == SwapType.Forward ? 1 : -1;
            int targetIndex = IndexOf(layerModel) + value;

            if (targetIndex >= 0 && targetIndex < Layers.Count)
            {
                SwapLayerCommand command = new SwapLayerCommand(Layers, layerModel, value);

                command.Execute();
                RequestAddHistory(command);
                RequestUpdatePrintPreview();
                // The moved layer is reselected so the selection message reflects it after the
                // move.
                Select(layerModel);
            }
        }

        /// <summary>
        /// Sets IsSelected on every layer, so all non-matching layers are cleared, and sends a
        /// LayerSelectedMessage for each layer that matches.
        /// </summary>
        protected void Select(int layerHashCode)
        {
            foreach (ILayerViewModel<BaseLayerModel> layerViewModel in Layers)
            {
                layerViewModel.IsSelected = layerViewModel.LayerModel.GetHashCode() == layerHashCode;

                if (layerViewModel.IsSelected)
                {
                    SendMessage(new LayerSelectedMessage(layerViewModel.LayerType, layerViewModel.LayerModel.Name, layerViewModel.LayerModel.IsLocked, layerHashCode));
                }
            }
        }

        /// <summary>
        /// A null model maps to 0, which clears the selection unless a layer's model has hash code
        /// 0.
        /// </summary>
        protected void Select(BaseLayerModel layerModel) => Select(layerModel?.GetHashCode() ?? 0);

        public virtual void UnselectAll()
        {
            foreach (ILayerViewModel<BaseLayerModel> layerViewModel in (Layers))
            {
                // Crop mode on image layers is switched off as part of clearing the selection.
                if (layerViewModel is ImageLayerViewModel imageLayerViewModel)
                {
                    imageLayerViewModel.IsCropModeEnabled = false;
                }

                layerViewModel.IsSelected = false;
            }

            // An argument-free LayerSelectedMessage is sent even when no layer had been selected.
            SendMessage(new LayerSelectedMessage());
        }

        #endregion

        #region Messages

        protected override void OnRegisterMessage(IMessenger messenger)
        {
            messenger.Register<AddLayerMessage>(this, OnAddLayerMessage);
            messenger.Register<AddLayerMessage<int>>(this, OnAddLayerMessage);
            messenger.Register<AddLayerMessage<string>>(this, OnAddLayerMessage);
            messenger.Register<RemoveLayerMessage>(this, OnRemoveLayerMessage);
            messenger.Register<SwapLayerMessage>(this, OnSwapLayerMessage);
            messenger.Register<ChangeIsLockedMessage>(this, OnChangeIsLockedMessage);
            messenger.Register<ChangeFlipMessage>(this, OnChangeFlipMessage);
            // An unknown hash code makes FindLayer return null, so the selection is cleared.
            messenger.Register<SelectLayerMessage>(this, message => Select(FindLayer(message.HashCode)));
            messenger.Register<TransformChangedMessage>(this, OnTransformChangedMessage);
            messenger.Register<DataSheetInitializedMessage>(this, OnDataSheetInitializedMessage);
            messenger.Register<DataSheetUnloadedMessage>(this, OnDataSheetUnloadedMessage);
            messenger.Register<DragAndDropExcelDataMessage>(this, OnDragAndDropExcelDataMessage);
            messenger.Register<TextEditedMessage>(this, OnTextEditedMessage);
            messenger.Register<CroppedMessage>(this, OnCroppedMessage);
            messenger.Register<ReplaceImageMessage>(this, OnReplaceImageMessage);
            messenger.Register<ApplyBarcodeDataMessage>(this, OnApplyBarcodeDataMessage);
            messenger.Register<ApplyQRCodeDataMessage>(this, OnApplyQRCodeDataMessage);
            messenger.Register<PrintMessage>(this, OnPrintMessage);
            messenger.Register<RequestCanvasUpdateMessage>(this, message => RequestUpdatePrintPreview());
            messenger.Register<RowIndexChangedMessage>(this, message => ChangeRowIndex(message.RowIndex));
            // Only stores the memo file; nothing else here reads it.
            messenger.Register<MemoOpenedMessage>(this, message => MemoInfo = message.MemoInfo);
        }

        /// <summary>
        /// Untyped add requests are ignored here; the virtual lets derived canvases handle them.
        /// </summary>
        protected virtual void OnAddLayerMessage(AddLayerMessage message)
        {
        }

        /// <summary>
        /// A string payload is treated as an image path and an int payload as a data-sheet column
        /// for a new text layer; any other payload does nothing.
        /// </summary>
        protected virtual void OnAddLayerMessage<TData>(AddLayerMessage<TData> message)
        {
            if (message.Data is string filePath)
            {
                CreateImageLayer(filePath, message.X, message.Y);
            }
            else if (message.Data is int columnIndex)
            {
                CreateTextLayer(message.X, message.Y, columnIndex);
            }
        }

        /// <summary>
        /// Removal, swapping, locking and transforms below all act on the first selected layer and
        /// do nothing when none is selected.
        /// </summary>
        protected virtual void OnRemoveLayerMessage(RemoveLayerMessage message)
        {
            if (IsAnySelectedLayer)
            {
                Remove(SelectedLayer.LayerModel);
            }
        }

        protected virtual void OnSwapLayerMessage(SwapLayerMessage message)
        {
            if (IsAnySelectedLayer)
            {
                Swap(SelectedLayer.LayerModel, message.SwapType);
            }
        }

        protected virtual void OnChangeIsLockedMessage(ChangeIsLockedMessage message)
        {
            if (IsAnySelectedLayer)
            {
                ChangeIsLockedCommand command = new ChangeIsLockedCommand(Layers, SelectedLayer.LayerModel);

                command.Execute();
                RequestAddHistory(command);
            }
        }

        protected virtual void OnChangeFlipMessage(ChangeFlipMessage message)
        {
            // Flipping applies only to image layers; ChangeVerticalFlip true picks the vertical
            // flip command, false the horizontal one.
            if (IsAnySelectedLayer && SelectedLayer is ImageLayerViewModel)
            {
                int hashCode = SelectedLayer.LayerModel.GetHashCode();
                BaseLayerCommand command = message.ChangeVerticalFlip
                    ? new ChangeVerticalFlipCommand(Layers, hashCode)
                    : new ChangeHorizontalFlipCommand(Layers, hashCode);

                command.Execute();
                RequestAddHistory(command);
                RequestUpdatePrintPreview();
            }
        }

        protected virtual void OnTransformChangedMessage(TransformChangedMessage message)
        {
            if (IsAnySelectedLayer)
            {
                TransformChangedCommand command = new TransformChangedCommand(Layers, SelectedLayer.LayerModel, message.EventArgs);

                command.Execute();
                RequestAddHistory(command);
                RequestUpdatePrintPreview();
            }
        }

        /// <summary>
        /// Keeps the new sheet, unlinks every linked layer whose column is not among the sheet's
        /// columns by setting ColumnIndex to -1 and clearing its data, then reloads the remaining
        /// linked layers for the current row.
        /// </summary>
        private void OnDataSheetInitializedMessage(DataSheetInitializedMessage message)
        {
            Model.ExcelData = message.ExcelData;

            foreach (ILinkedDataLayer layer in Layers.Where(layer => layer is ILinkedDataLayer).OfType<ILinkedDataLayer>().Where(layer => layer.IsLinkedData))
            {
                if (!message.ColumnsIndex.Contains(layer.ColumnIndex))
                {
                    layer.ColumnIndex = -1;
                    layer.ChangeData(null);
                }
            }

            ChangeRowIndex(RowIndex);
        }

        /// <summary>
        /// Unlinks every linked layer, since without a sheet no column can be resolved, and then
        /// refreshes the preview.
        /// </summary>
        private void OnDataSheetUnloadedMessage(DataSheetUnloadedMessage message)
        {
            Model.ExcelData = null;

            foreach (ILinkedDataLayer layer in Layers.Where(layer => layer is ILinkedDataLayer).OfType<ILinkedDataLayer>().Where(layer => layer.IsLinkedData))
            {
                layer.ColumnIndex = -1;
                layer.ChangeData(null);
            }

            RequestUpdatePrintPreview();
        }

        protected virtual void OnDragAndDropExcelDataMessage(DragAndDropExcelDataMessage message)
        {
        }

        protected virtual void OnTextEditedMessage(TextEditedMessage message)
        {
        }

        protected virtual void OnCroppedMessage(CroppedMessage message)
        {
        }

        /// <summary>
        /// Does nothing when the dialog is cancelled or the hash code does not belong to an image
        /// layer.
        /// </summary>
        protected virtual void OnReplaceImageMessage(ReplaceImageMessage message)
        {
            string filePath = ImportImageLayer();

            if(File.Exists(filePath) && FindLayer(message.LayerHashCode) is ImageLayerModel targetLayer)
            {
                // The replacement is built through CreateImageLayerModel, so it is fitted to the
                // canvas the same way a new image layer is.
                ImageLayerModel newLayer = CreateImageLayerModel(filePath);
                ReplaceImageCommand command = new ReplaceImageCommand(Layers, targetLayer, newLayer);

                command.Execute();
                RequestAddHistory(command);
                RequestUpdatePrintPreview();
            }
        }

        protected virtual void OnApplyBarcodeDataMessage(ApplyBarcodeDataMessage message)
        {
        }

        protected virtual void OnApplyQRCodeDataMessage(ApplyQRCodeDataMessage message)
        {
        }

        /// <summary>
        /// Printing runs on the UI dispatcher and works on the object returned by Clone(), not on
        /// this instance.
        /// </summary>
        private void OnPrintMessage(PrintMessage message) => IoCProvider.GetSingleton<IDispatcherService>().CheckBeginInvokeOnUI(async () =>
        {
            using (IPrintDocument printDocument = IoCProvider.GetInstance<IPrintDocument>(Clone()))
            {
                printDocument.Copies = message.Copies;
                // An empty selection of rows is replaced by a single -1 entry rather than passed
                // on empty.
                printDocument.RowIndexToPrints = message.PrintableIndex.Length > 0 ? message.PrintableIndex : new int[] { -1 };
                try
                {
                    await printDocument.PrintAsync();
                }
                catch (Exception)
                {
                    using (MessageWindowViewModel messageWindow = IoCProvider.Construct<MessageWindowViewModel>(this))
                    {
                        messageWindow.Title = Cyrerio.Common.Properties.Languages.Menu_Error;
                        messageWindow.Message = "인쇄하지 못했습니다";
                        messageWindow.ShowDialog();
                    }
                }
            }
        });

        #endregion

        #region Request ViewModel Method

        /// <summary>
        /// Messages are dropped while Token is Guid.Empty, which keeps a canvas without a token
        /// from broadcasting; ChangeToken sets it.
        /// </summary>
        protected void SendMessage<TMessage>(TMessage message)
        {
            if (Token != Guid.Empty)
            {
                MessengerInstance.Send(message);
            }
        }

        /// <summary>
        /// Renders a thumbnail of this canvas on the UI dispatcher and sends it with a flag that is
        /// true when the paper width differs from Model.StandardSize.
        /// </summary>
        protected void RequestUpdatePrintPreview()
        {
            if (Token != Guid.Empty)
            {
                IoCProvider.GetSingleton<IDispatcherService>().CheckBeginInvokeOnUI(async () =>
                {
                    using (IThumbnailHelper thumbnailHelper = IoCProvider.GetInstance<IThumbnailHelper>(this))
                    {
                        bool visibleIndicator = Model.PaperWidth != Model.StandardSize;
                        byte[] buffer = await thumbnailHelper.CreateAsync();

                        SendMessage(new UpdatePrintPreviewMessage(visibleIndicator, buffer));
                    }
                });
            }
        }

        /// <summary>
        /// Every recorded command also marks the document unsaved, as long as the layers have
        /// finished loading.
        /// </summary>
        protected void RequestAddHistory(ICommand command)
        {
            SendMessage(new AddHistoryMessage(command));
            RequestChangeSavedStatus();
        }

        protected void RequestChangeSavedStatus()
        {
            if (IsInitializeLayer)
            {
                SendMessage(new IsSavedChangedMessage(false));
            }
        }

        #endregion

        /// <summary>
        /// The row is stored even with no sheet loaded; when a sheet is present each linked layer
        /// gets the cell at that row and its own column, and the preview is refreshed.
        /// </summary>
        public void ChangeRowIndex(int rowIndex)
        {
            RowIndex = rowIndex;

            if (Model.ExcelData != null)
            {
                IEnumerable<ILinkedDataLayer> linkedDataLayers = Layers.Where(layer => layer is ILinkedDataLayer).OfType<ILinkedDataLayer>().Where(layer => layer.IsLinkedData);
                if (linkedDataLayers != null)
                {
                    foreach (ILinkedDataLayer layer in linkedDataLayers)
                    {
                        layer.ChangeData(Model.ExcelData.GetData(rowIndex, layer.ColumnIndex));
                    }

                    RequestUpdatePrintPreview();
                }
            }
        }

        public void ChangeToken(Guid token) => Token = token;

        #region IDisposable

        /// <summary>
        /// Disposes the layer view models, drops the model and removes every message registration
        /// of this instance before Cleanup; the disposed layers stay in Layers.
        /// </summary>
        public virtual void Dispose()
        {
            foreach (ILayerViewModel<BaseLayerModel> layer in Layers)
            {
                layer.Dispose();
            }

            Model = null;
            MessengerInstance.Unregister(this);
            Cleanup();
        }

        #endregion

        #region ICloneable

        public abstract object Clone();

        #endregion
    }
}
