using System;
using System.Data;
using System.IO;
using System.Linq;
using Cyrerio.Common;
using Cyrerio.Define.EventArgsFilter;
using Cyrerio.Model;
using Cyrerio.ViewModel;
using Cyrerio.ViewModel.Message;
using Xunit;

namespace Cyrerio.Tests
{
    public class EditorTests
    {
        private MainWindowViewModel _main;
        private EditorContentViewModel _editor;

        private CanvasViewModel Canvas => (CanvasViewModel)_editor.CanvasContainerView.CanvasView;
        private EditorTabViewModel Tab => _main.TopMenuView.Tabs.OfType<EditorTabViewModel>().Single();

        private void Open(BaseCanvasModel model = null, params BaseLayerModel[] layers)
        {
            TestHost.Start();
            _main = new MainWindowViewModel();
            _editor = _main.MainContents.OfType<EditorContentViewModel>().Single();
            model = model ?? new CanvasModel { PaperType = PaperType.P72x48, Orientation = Orientation.Landscape };
            model.Layers = layers;
            _main.MessengerInstance.Send(new OpenMemoMessage(new FileInfo(Path.Combine(AppSettings.Instance.MemoDirectory, "a.nlb")), model));
        }

        [Fact]
        public void OpeningAMemoShowsItsLayers()
        {
            Open(null, new TextLayerModel { Name = "Text 1", Text = "hi" });

            Assert.Equal("Text 1", Canvas.Layers.Single().LayerModel.Name);
            Assert.True(Tab.IsSaved);
        }

        [Fact]
        public void AnEditAfterLoadingMarksTheTabUnsavedAndClosingAsksToSave()
        {
            Open(null, new TextLayerModel { Name = "Text 1" });

            _main.MessengerInstance.Send(new AddLayerMessage(LayerType.Barcode));
            Assert.False(Tab.IsSaved);

            Tab.OnTabCloseCommand.Execute(new Click());
            Assert.IsType<AskToSaveWindowViewModel>(TestHost.Shown.Last());
        }

        [Fact]
        public void FlippingTheSelectedImageIsUndoable()
        {
            var image = new ImageLayerModel { Name = "Image 1", Source = new byte[] { 1 } };
            Open(null, image);
            _main.MessengerInstance.Send(new SelectLayerMessage(image.GetHashCode()));
            var layer = (ImageLayerViewModel)Canvas.Layers.Single();

            _editor.LayerMenuView.LayerMenus.OfType<ImageLayerMenuViewModel>().Single().OnChangeVerticalFlipCommand.Execute(null);
            Assert.True(layer.VerticalFlip);
            _editor.LayerMenuView.LayerMenus.OfType<ImageLayerMenuViewModel>().Single().OnChangeHorizontalFlipCommand.Execute(null);
            Assert.True(layer.HorizontalFlip);

            _editor.LayerMenuView.MiscellaneousMenuView.OnUndoCommand.Execute(null);
            _editor.LayerMenuView.MiscellaneousMenuView.OnUndoCommand.Execute(null);
            Assert.False(layer.VerticalFlip || layer.HorizontalFlip);
        }

        [Fact]
        public void DroppedImageFileAndDataFieldBecomeLayersAtTheDropPoint()
        {
            var table = new DataTable();
            table.Columns.Add("Id");
            table.Columns.Add("Name");
            table.Rows.Add("1", "Kim");
            Open(new CanvasModel { ExcelData = new DataSheetModel { DataView = table.DefaultView, SelectedColumnsIndex = new[] { 0, 1 } } });
            var file = Path.Combine(AppSettings.Instance.TemporaryDirectory, "dropped.png");
            File.WriteAllBytes(file, new byte[] { 7, 8 });

            _editor.CanvasContainerView.OnDropCommand.Execute(new Drop(file, null, 3, 4));
            _editor.CanvasContainerView.OnDropCommand.Execute(new Drop(null, 1, 5, 6));

            var image = Assert.IsType<ImageLayerModel>(Canvas.Layers[0].LayerModel);
            Assert.Equal((3.0, 4.0), (image.X, image.Y));
            Assert.Equal(new byte[] { 7, 8 }, image.Source);
            var text = Assert.IsType<TextLayerModel>(Canvas.Layers[1].LayerModel);
            Assert.Equal((5.0, 6.0, 1, "Kim"), (text.X, text.Y, text.ColumnIndex, text.Text));
        }

        private class Click : IFilterRoutedEventArgs
        {
            public bool Handled { get; set; }
            public void Dispose() { }
        }

        /// <summary>What WPF's drop hands the canvas: an image file or a data field's column index.</summary>
        private class Drop : IFilterDragEventArgs
        {
            private readonly string _file;
            private readonly int? _column;
            private readonly double _x, _y;
            public Drop(string file, int? column, double x, double y) { _file = file; _column = column; _x = x; _y = y; }
            public bool Handled { get; set; }
            public bool IsCopy => true;
            public bool IsApplyEffects { set { } }
            public bool IsImageFileDrop => _file != null;
            public string[] GetImageFilePaths() => new[] { _file };
            public double GetPositionX() => _x;
            public double GetPositionY() => _y;
            public object GetData(string format) => null;
            public object GetData(Type format) => format == typeof(int) ? (object)_column : null;
            public T GetData<T>(string format) => (T)GetData(format);
            public T GetData<T>(Type format) => (T)GetData(format);
            public bool GetDataPresent(string format) => false;
            public bool GetDataPresent(Type format) => GetData(format) != null;
            public void Dispose() { }
        }
    }
}
