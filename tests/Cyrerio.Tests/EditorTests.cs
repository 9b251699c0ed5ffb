/*
 * Drives the editor tab through the app's messenger and commands, then checks the canvas layers,
 * the tab's saved flag and the dialogs that were shown. Each test first opens a memo named "a"
 * with the given layers, so the tab and its canvas exist before any message is sent. A layer is
 * selected by sending its model's hash code, and the flip test selects the image this way before
 * the image menu's commands act on it.
 */
using System.Data;
using System.IO;
using System.Linq;
using Cyrerio.Common;
using Cyrerio.Model;
using Cyrerio.ViewModel;
using Cyrerio.ViewModel.Message;
using Xunit;

namespace Cyrerio.Tests
{
    public class EditorTests : AppTest
    {
        /// <summary>
        /// Single throws unless exactly one tab is open, so every use here also checks that opening
        /// the memo made exactly one tab.
        /// </summary>
        private EditorTabViewModel Tab => Tabs.Single();

        [Fact]
        public void OpeningAMemoShowsItsLayers()
        {
            Open("a", new TextLayerModel { Name = "Text 1", Text = "hi" });

            Assert.Equal("Text 1", Canvas.Layers.Single().LayerModel.Name);
            // Loading alone leaves the tab saved. The next test shows that a later edit clears
            // this flag.
            Assert.True(Tab.IsSaved);
        }

        [Fact]
        public void AnEditAfterLoadingMarksTheTabUnsavedAndClosingAsksToSave()
        {
            Open("a", new TextLayerModel { Name = "Text 1" });

            Main.MessengerInstance.Send(new AddLayerMessage(LayerType.Barcode));
            Assert.False(Tab.IsSaved);

            // An unsaved tab does not close at once. The last window shown must be the ask-to-save
            // dialog.
            Tab.OnTabCloseCommand.Execute(new Ev());
            Assert.IsType<AskToSaveWindowViewModel>(TestHost.Shown.Last());
        }

        [Fact]
        public void FlippingTheSelectedImageIsUndoable()
        {
            var image = new ImageLayerModel { Name = "Image 1", Source = new byte[] { 1 } };
            Open("a", image);
            // The layer is selected by its model's hash code before the menu commands run, so the
            // flips reach this image.
            Main.MessengerInstance.Send(new SelectLayerMessage(image.GetHashCode()));
            var layer = (ImageLayerViewModel)Canvas.Layers.Single();
            var menu = Editor.LayerMenuView.LayerMenus.OfType<ImageLayerMenuViewModel>().Single();

            menu.OnChangeVerticalFlipCommand.Execute(null);
            Assert.True(layer.VerticalFlip);
            menu.OnChangeHorizontalFlipCommand.Execute(null);
            Assert.True(layer.HorizontalFlip);

            // Two undo calls, one for each flip, must return both flags to false.
            Undo();
            Undo();
            Assert.False(layer.VerticalFlip || layer.HorizontalFlip);
        }

        [Fact]
        public void DroppedImageFileAndDataFieldBecomeLayersAtTheDropPoint()
        {
            var table = new DataTable();
            table.Columns.Add("Id");
            table.Columns.Add("Name");
            table.Rows.Add("1", "Kim");
            var model = NewModel();
            // The sheet has one row (Id "1", Name "Kim") and selects both columns, so a dropped
            // field index of 1 reaches Name.
            model.ExcelData = new DataSheetModel { DataView = table.DefaultView, SelectedColumnsIndex = new[] { 0, 1 } };
            Main.MessengerInstance.Send(new OpenMemoMessage(new FileInfo(MemoPath("a")), model));
            var file = Path.Combine(AppSettings.Instance.TemporaryDirectory, "dropped.png");
            File.WriteAllBytes(file, new byte[] { 7, 8 });

            // A string payload is a file path and becomes an image layer holding that file's
            // bytes. The integer payload that follows is a column index and becomes a text layer.
            Editor.CanvasContainerView.OnDropCommand.Execute(new Ev { Data = file, X = 3, Y = 4 });
            Editor.CanvasContainerView.OnDropCommand.Execute(new Ev { Data = 1, X = 5, Y = 6 });

            var image = Assert.IsType<ImageLayerModel>(Canvas.Layers[0].LayerModel);
            Assert.Equal((3.0, 4.0), (image.X, image.Y));
            Assert.Equal(new byte[] { 7, 8 }, image.Source);
            var text = Assert.IsType<TextLayerModel>(Canvas.Layers[1].LayerModel);
            // Column 1 is Name, so the dropped field shows the first row's value "Kim" and keeps
            // ColumnIndex 1.
            Assert.Equal((5.0, 6.0, 1, "Kim"), (text.X, text.Y, text.ColumnIndex, text.Text));
        }
    }
}
