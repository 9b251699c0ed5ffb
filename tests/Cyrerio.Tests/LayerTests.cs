/*
 * Checks how layers are added, edited, selected, reordered, removed and cropped on an open memo,
 * and that these changes go through the undo history. Most tests open memo "a" with given layer
 * models and select one by index. They then act through the layer menu, the layer list or a
 * layer's own command, call Undo, and compare values against those from before the change. The
 * layer menu and the layer list follow the canvas selection, so menu commands reach only the
 * selected layer. Image layers take their bytes from a small file written to the temporary
 * directory and chosen through TestHost.SelectedFile.
 */
using System;
using System.IO;
using System.Linq;
using Cyrerio.Common;
using Cyrerio.Common.CommonEnum;
using Cyrerio.Common.Data;
using Cyrerio.Model;
using Cyrerio.ViewModel;
using Cyrerio.ViewModel.Message;
using Xunit;

namespace Cyrerio.Tests
{
    /// <summary>Layers (flipping: EditorTests), undo / redo and zoom.</summary>
    public class LayerTests : AppTest
    {
        private LayerMenuViewModel Menu => Editor.LayerMenuView;

        /// <summary>
        /// Writes a one-byte file named after its byte so each image source can be told apart by
        /// content. For example, ImageFile(5) writes "5.png" holding { 5 }.
        /// </summary>
        private static string ImageFile(byte content)
        {
            var file = Path.Combine(AppSettings.Instance.TemporaryDirectory, content + ".png");
            File.WriteAllBytes(file, new[] { content });
            return file;
        }

        [Fact]
        public void TextLayersAreAddedByClickOrDropAndUndone()
        {
            Open("a");
            AddLayer(LayerType.Text);
            // A dropped layer lands at the drop coordinates, and its name continues the numbering
            // of existing text layers.
            Editor.CanvasContainerView.OnDropCommand.Execute(new Ev { Data = LayerType.Text, X = 3, Y = 4 });
            Assert.Equal(new[] { "Text 1", "Text 2" }, Names);
            Assert.Equal((3.0, 4.0), (Canvas.Layers[1].LayerModel.X, Canvas.Layers[1].LayerModel.Y));

            // One undo removes only the dropped layer, the latest step.
            Undo();
            Assert.Equal(new[] { "Text 1" }, Names);
        }

        [Fact]
        public void AnImageLayerHoldsTheChosenFileAndNoneIsAddedWhenTheUserCancels()
        {
            Open("a");
            // No file has been chosen yet, so adding an image is cancelled and the canvas stays
            // empty.
            AddLayer(LayerType.Image);
            Assert.Empty(Canvas.Layers);

            TestHost.SelectedFile = ImageFile(5);
            AddLayer(LayerType.Image);
            var image = (ImageLayerModel)Canvas.Layers.Single().LayerModel;
            Assert.Equal(new byte[] { 5 }, image.Source);
            Assert.Equal(("Image 1", 10.0, 20.0), (image.Name, image.Width, image.Height));

            // larger than the 576 x 384 label: the smaller ratio fits both sides
            TestHost.ImageSize = (1152, 288);
            AddLayer(LayerType.Image);
            // The width ratio is 576 / 1152 = 0.5 and the height ratio is 384 / 288 ≈ 1.33. The
            // smaller ratio, 0.5, scales the image to 576 x 144.
            Assert.Equal((576.0, 144.0), (Canvas.Layers[1].LayerModel.Width, Canvas.Layers[1].LayerModel.Height));
        }

        [Fact]
        public void BarcodeAndQRCodeLayersStartAsCode128AndQR()
        {
            Open("a");
            AddLayer(LayerType.Barcode);
            AddLayer(LayerType.QRCode);

            // Cast throws unless both layers are barcode containers, so barcode and QR code share
            // one view model type and differ by Type and LayerType.
            var layers = Canvas.Layers.Cast<BarcodeContainerLayerViewModel>().ToArray();
            Assert.Equal(("Barcode 1", BarcodeType.CODE128, LayerType.Barcode), (layers[0].Name, layers[0].Type, layers[0].LayerType));
            Assert.Equal(("QRCode 1", BarcodeType.QR, LayerType.QRCode), (layers[1].Name, layers[1].Type, layers[1].LayerType));
        }

        [Fact]
        public void EditedTextIsKeptAndUndoable()
        {
            Open("a", new TextLayerModel { Name = "T", Text = "old", Xaml = "<old/>" });
            var text = (TextLayerViewModel)Canvas.Layers.Single();
            // Losing focus writes the edited text and Xaml to the layer, and a single undo
            // restores both.
            text.OnTextLayerLostFocusCommand.Execute(new Ev { Text = "new", Xaml = "<new/>" });
            Assert.Equal(("new", "<new/>"), (text.Text, text.Xaml));

            Undo();
            Assert.Equal(("old", "<old/>"), (text.Text, text.Xaml));
        }

        [Fact]
        public void TheTextMenuFormatsOnlyTheSelectedTextLayer()
        {
            Open("a", new TextLayerModel { Name = "T1" }, new TextLayerModel { Name = "T2" });
            Select(0);
            var menu = Menu.LayerMenus.OfType<TextLayerMenuViewModel>().Single();
            // The size list the text menu offers, in ascending order.
            Assert.Equal(new double[] { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 28, 32, 36, 48, 60, 72 }, menu.FontSizes);
            menu.OnTypefaceSelectionChangedCommand.Execute("Gulim");
            menu.OnFontSizeSelectionChangedCommand.Execute(20.0);
            menu.OnChangeBoldCommand.Execute(null);
            menu.OnChangeItalicCommand.Execute(null);
            menu.OnChangeUnderlineCommand.Execute(null);
            menu.OnChangeHorizontalTextAlignmentCommand.Execute("Center");
            menu.OnChangeVerticalTextAlignmentCommand.Execute("Bottom");

            var text = (TextLayerViewModel)Canvas.Layers[0];
            // Every change made through the menu lands on T1, the selected layer.
            Assert.Equal(("Gulim", 20.0, true, true, true), (text.Typeface, text.FontSize, text.IsBold, text.IsItalic, text.IsUnderline));
            Assert.Equal((HorizontalTextAlignment.Center, VerticalTextAlignment.Bottom), (text.HorizontalTextAlignment, text.VerticalTextAlignment));
            // T2 keeps a null typeface, so the formatting did not spread to the unselected layer.
            Assert.Null(((TextLayerViewModel)Canvas.Layers[1]).Typeface);
        }

        [Fact]
        public void TheLayerMenuFollowsTheSelectionAndAPanelClickClearsIt()
        {
            Open("a", new TextLayerModel { Name = "T" }, new ImageLayerModel { Name = "I" });
            ((ImageLayerViewModel)Canvas.Layers[1]).OnLayerSelectionChangedCommand.Execute(true);
            Assert.Equal("I", Menu.LayerName);
            // Exactly one menu is selected, and its type matches the selected image layer.
            Assert.IsType<ImageLayerMenuViewModel>(Menu.LayerMenus.Single(menu => menu.IsSelected));
            Assert.Equal("I", LayerList.SelectedLayerListItem.Title);

            Select(0);
            Assert.Equal("T", Menu.LayerName);
            Assert.IsType<TextLayerMenuViewModel>(Menu.LayerMenus.Single(menu => menu.IsSelected));
            // Selecting T clears I, so only one layer is selected at a time.
            Assert.False(Canvas.Layers[1].IsSelected);

            // A click on the empty panel clears both the layer selection and the menu selection.
            Editor.CanvasContainerView.OnPanelClickedCommand.Execute(null);
            Assert.DoesNotContain(Menu.LayerMenus, menu => menu.IsSelected);
            Assert.DoesNotContain(Canvas.Layers, layer => layer.IsSelected);
        }

        [Fact]
        public void MovingResizingAndRotatingIsUndoable()
        {
            Open("a", new TextLayerModel { Name = "T", X = 1, Y = 2, Width = 30, Height = 40 });
            Select(0);
            ((TextLayerViewModel)Canvas.Layers[0]).OnTransformChangedCommand.Execute(new Ev { X = 5, Y = 6, Width = 50, Height = 60, Angle = 90 });
            var layer = Canvas.Layers[0].LayerModel;
            Assert.Equal((5.0, 6.0, 50.0, 60.0, 90.0), (layer.X, layer.Y, layer.Width, layer.Height, layer.Angle));

            // A single undo restores position, size and angle together, so the transform was
            // recorded as one step.
            Undo();
            Assert.Equal((1.0, 2.0, 30.0, 40.0, 0.0), (layer.X, layer.Y, layer.Width, layer.Height, layer.Angle));
        }

        [Fact]
        public void TheSelectedLayerTakesANewNameButNotABlankOne()
        {
            Open("a", new TextLayerModel { Name = "Text 1" });
            Select(0);
            Menu.OnChangeLayerNameCommand.Execute("Title");
            // The blank name is refused, leaving "Title" in both the model and the layer list.
            Menu.OnChangeLayerNameCommand.Execute(" ");

            Assert.Equal(new[] { "Title" }, Names);
            Assert.Equal("Title", LayerList.LayerListItems.Single().Title);

            // a canvas drawn for a thumbnail, once disposed, leaves its layers answering no rename
            var model = NewModel(new TextLayerModel { Name = "Text 1" });
            var thumbnail = new CanvasViewModel(model);
            ((TextLayerViewModel)thumbnail.Layers.Single()).OnLayerSelectionChangedCommand.Execute(true);
            thumbnail.Dispose();
            Main.MessengerInstance.Send(new ChangeNameMessage("Other"));
            Assert.Equal("Text 1", model.Layers.Single().Name);
        }

        [Fact]
        public void LockedFromTheMenuUnlockedFromTheListAndUndone()
        {
            Open("a", new TextLayerModel { Name = "T" });
            var layer = Canvas.Layers[0].LayerModel;
            Select(0);
            Menu.OnChangeLockedCommand.Execute(null);
            // A lock from the menu shows on the model and on the layer's list entry alike.
            Assert.True(layer.IsLocked && LayerList.LayerListItems.Single().IsLocked);

            LayerList.LayerListItems.Single().OnUnlockCommand.Execute(null);
            Assert.False(layer.IsLocked);
            // Undo reverses the unlock, the latest step, not the earlier lock.
            Undo();
            Assert.True(layer.IsLocked);
        }

        [Fact]
        public void DeletingTheSelectedLayerIsUndoable()
        {
            new Action(() => // a frame of its own: no stale stack slot keeps the removed model
            {
                Open("a", new TextLayerModel { Name = "T1" }, new TextLayerModel { Name = "T2" });
                Select(1);
                Menu.OnRemoveLayerCommand.Execute(null);
            })();
            Assert.Equal(new[] { "T1" }, Names);

            // the removed layer comes back after a garbage collection too
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // Undo still restores T2 after the collection, so the history keeps the removed model
            // reachable by itself.
            Undo();
            Assert.Equal(new[] { "T1", "T2" }, Names);
        }

        [Fact]
        public void TheLayerListMovesTheSelectedLayerWithinTheStack()
        {
            Open("a", new TextLayerModel { Name = "A" }, new TextLayerModel { Name = "B" });
            Editor.RibbonMenuView.OnClickLayerListCommand.Execute(null);
            Assert.True(Editor.RibbonMenuView.IsLayerListSelected);
            // The list shows the top layer first, the reverse of the canvas order.
            Assert.Equal(new[] { "B", "A" }, LayerList.LayerListItems.Select(item => item.Title));

            Select(0);
            LayerList.OnForwardLayerCommand.Execute(null);
            LayerList.OnForwardLayerCommand.Execute(null); // already on top
            Assert.Equal(new[] { "B", "A" }, Names);
            Assert.Equal(new[] { "A", "B" }, LayerList.LayerListItems.Select(item => item.Title));

            // One undo returns the order to A, B, so the second forward on an already-top layer
            // recorded no step.
            Undo();
            Assert.Equal(new[] { "A", "B" }, Names);
        }

        [Fact]
        public void CroppingAnImageIsUndoable()
        {
            Open("a", new ImageLayerModel { Name = "I", Source = new byte[] { 1 }, Width = 100, Height = 80 });
            Select(0);
            var image = (ImageLayerViewModel)Canvas.Layers[0];
            Menu.LayerMenus.OfType<ImageLayerMenuViewModel>().Single().OnChangeCropModeEnabledCommand.Execute(null);
            Assert.True(image.IsCropModeEnabled);
            // While crop mode is on, the layer menu is disabled.
            Assert.False(Menu.IsEnabled);

            image.OnCroppedCommand.Execute(new Ev { CropArea = new Rect(10, 10, 50, 40), X = 10, Y = 10, Width = 100, Height = 80 });
            // The cropped layer takes the event's X and the crop area's 50 x 40 size, and keeps
            // the crop rectangle.
            Assert.Equal((10.0, 50.0, 40.0, 10.0), (image.X, image.Width, image.Height, image.CropArea.X));
            Undo();
            // One undo restores the original 100 x 80 placement at X 0 and clears the crop area.
            Assert.Equal((0.0, 100.0, 80.0), (image.X, image.Width, image.Height));
            Assert.Null(image.CropArea);
        }

        [Fact]
        public void DoubleClickReplacesTheImageUndoably()
        {
            Open("a", new ImageLayerModel { Name = "I", Source = new byte[] { 1 } });
            TestHost.SelectedFile = ImageFile(9);
            var image = (ImageLayerViewModel)Canvas.Layers[0];
            // The double click replaces the source with the chosen file's bytes, { 9 }.
            image.OnMouseDoubleClickCommand.Execute(new Ev());
            Assert.Equal(new byte[] { 9 }, image.Source);

            Undo();
            Assert.Equal(new byte[] { 1 }, image.Source);

            // a select, replace or crop for a layer no longer on the canvas changes nothing
            int removed = image.LayerModel.GetHashCode();
            Select(0);
            Menu.OnRemoveLayerCommand.Execute(null);
            Main.MessengerInstance.Send(new SelectLayerMessage(removed));
            Main.MessengerInstance.Send(new ReplaceImageMessage(removed, null));
            Main.MessengerInstance.Send(new CroppedMessage(removed, new Ev { CropArea = new Rect(0, 0, 1, 1) }));
            // None of the three messages brings the removed layer back or adds another.
            Assert.Empty(Canvas.Layers);
        }

        [Fact]
        public void CtrlZUndoesTheLast20StepsAndCtrlYRedoes()
        {
            Open("a");
            // 21 additions make 21 undoable steps, one more than Ctrl+Z can reach here.
            for (int i = 0; i < 21; i++)
            {
                AddLayer(LayerType.Text);
            }

            for (int i = 0; i < 21; i++)
            {
                Editor.OnKeyDownCommand.Execute(new Ev { IsPressCtrl = true, Key = ConsoleKey.Z });
            }

            // Only 20 steps are undone, so "Text 1" stays and no further undo is possible.
            Assert.Equal(new[] { "Text 1" }, Names);
            Assert.False(History.IsCanUndo);
            // Ctrl+Y redoes the latest undone step, bringing back "Text 2".
            Editor.OnKeyDownCommand.Execute(new Ev { IsPressCtrl = true, Key = ConsoleKey.Y });
            Assert.Equal(new[] { "Text 1", "Text 2" }, Names);
        }

        [Fact]
        public void ZoomShowsItsPercentage()
        {
            Open("a");
            // A scale of 1.25 is shown as "125%".
            Editor.CanvasContainerView.OnZoomScaleChanged.Execute(1.25);
            Assert.Equal("125%", Editor.CanvasContainerView.ScaleInfo);
        }
    }
}
